// Stand-in for the game's server: the asset bundles of part menu. The gacha machine's models
// (Model/Gacha/GachaModel.unity3d, read by CGachaModelAssetBundleLoader): one placeholder prefab
// for each of its files (the barrels and the cannons), zlib data as the other model bundles.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameServer
{
	public static class MenuBundles
	{
		/// <summary>The bundle at a path under the asset-bundle URL, or null when it is not one of part menu's.</summary>
		public static byte[] Serve(string path)
		{
			if (path != "Model/Gacha/GachaModel.unity3d") return null;
			byte[] bundle = AssetBundle.Build(CGachaModelAssetBundleLoader.arrayFileName
				.Select(name => new KeyValuePair<string, Object>(name, new Object())).ToArray());
			return Ionic.Zlib.ZlibStream.CompressBuffer(bundle);
		}
	}
}
