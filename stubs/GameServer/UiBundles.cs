// Stand-in for the game's server: the asset bundles that part ui's loaders fetch. Sound
// (Sound/SE.unity3d for CSEAssetBundleLoader, Sound/VOICE_<nn>.unity3d for
// CVoiceAssetBundleLoader) and art (character, item, skill, costume, banner, monster and world
// stills, skill cards) are served as empty bundles: the engine stand-in's bundles hold no clips or
// textures, so the loaders' contents stay empty (silent sound, blank textures). The models
// (Model/Character, Model/Weapon, Model/Monster) hold one prefab placeholder named after the file,
// zlib-compressed as CFastSingleAssetBundleLoader stores and reads them, and so do the medium and
// large banner stills that loader fetches.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ionic.Zlib;
using UnityEngine;

namespace GameServer
{
	public static class UiBundles
	{
		static readonly Regex Empty = new Regex(@"^(Sound/(SE|VOICE_\d+)|CharacterStill\d+|ItemStill|SkillThumbnail|CostumeStill|BannerStill|Still/(ItemL|MonsterS|MonsterL|CostumeL|BannerS|ItemBackEffect)/\w+|SkillCard/\w+|World/\d+/(BGStill|NameStill)\d+)\.unity3d$");
		static readonly Regex Compressed = new Regex(@"^(Model/(Character|Weapon|Monster)|Still/(BannerM|BannerL))/(?<name>\w+)\.unity3d$");

		/// <summary>The bundle at a path under the asset-bundle URL, or null when it is not one of part ui's.</summary>
		public static byte[] Serve(string path)
		{
			int query = path.IndexOf('?');
			if (query >= 0) path = path.Substring(0, query);
			path = path.TrimStart('/');
			if (Empty.IsMatch(path)) return AssetBundle.Build();
			Match match = Compressed.Match(path);
			if (!match.Success) return null;
			// A prefab entry: the stand-in's bundle writes it as a placeholder prefab of that name
			// (no object is made here, on the server's thread).
			byte[] bundle = AssetBundle.Build(new KeyValuePair<string, Object>(match.Groups["name"].Value, null));
			using (var compressed = new MemoryStream())
			{
				using (var zlib = new ZlibStream(compressed, CompressionMode.Compress)) zlib.Write(bundle, 0, bundle.Length);
				return compressed.ToArray();
			}
		}
	}
}
