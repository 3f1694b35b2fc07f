// Stand-in for the game's server: the asset bundles of part quest's scene.
//   Map/MapData<nnn>.unity3d      ten maps a bundle (CMapDataAssetBundleLoader): TextAssets
//                                 "MapData<id>", each a CFixedMapData encoded as the master data
//                                 is (AssetBundles.Encode), built from the layouts in
//                                 MasterData/QuestMaps.json (one character a cell, its legend
//                                 naming the CFixedMapData.MAP_PART_TYPE);
//   QuestGround/Ground<nnnn>      the ground, road and object textures (art: an empty bundle);
//   SOL/SOL<nnnn>                 a ground's scenery (CFastSingleAssetBundleLoader: one
//                                 zlib-compressed prefab placeholder, with no scenery in it);
//   MoveCard/MoveCard<nnnn>       a character's six move-card faces (art: an empty bundle).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Ionic.Zlib;
using LitJson;
using UnityEngine;

namespace GameServer
{
	public static class QuestBundles
	{
		const int MapsABundle = 10;
		const int MapSize = 20;

		static readonly Regex MapBundle = new Regex(@"^Map/MapData(?<offset>\d+)\.unity3d$");
		static readonly Regex Empty = new Regex(@"^(QuestGround/Ground\d+|MoveCard/MoveCard\d+)\.unity3d$");
		static readonly Regex Scenery = new Regex(@"^SOL/(?<name>SOL\d+)\.unity3d$");

		/// <summary>The bundle at a path under the asset-bundle URL, or null when it is not one of part quest's.</summary>
		public static byte[] Serve(string path)
		{
			int query = path.IndexOf('?');
			if (query >= 0) path = path.Substring(0, query);
			path = path.TrimStart('/');
			if (Empty.IsMatch(path)) return AssetBundle.Build();
			Match match = MapBundle.Match(path);
			if (match.Success) return Maps(int.Parse(match.Groups["offset"].Value));
			match = Scenery.Match(path);
			if (!match.Success) return null;
			byte[] bundle = AssetBundle.Build(new KeyValuePair<string, UnityEngine.Object>(match.Groups["name"].Value, null));
			using (var compressed = new MemoryStream())
			{
				using (var zlib = new ZlibStream(compressed, CompressionMode.Compress)) zlib.Write(bundle, 0, bundle.Length);
				return compressed.ToArray();
			}
		}

		/// <summary>The maps offset*10 to offset*10+9 that have a layout.</summary>
		static byte[] Maps(int offset)
		{
			JsonData document = MasterData.Document("QuestMaps");
			var contents = new List<KeyValuePair<string, UnityEngine.Object>>();
			for (int id = offset * MapsABundle; id < (offset + 1) * MapsABundle; id++)
			{
				object map = document == null ? null : Map(document, id);
				if (map != null) contents.Add(new KeyValuePair<string, UnityEngine.Object>(string.Format("MapData{0:000}", id), new TextAsset(AssetBundles.Encode(map))));
			}
			return AssetBundle.Build(contents.ToArray());
		}

		/// <summary>A map's CFixedMapData: its cells [x, y] from the layout's line y, character x.</summary>
		static object Map(JsonData document, int id)
		{
			JsonData maps = document["maps"], legend = document["legend"];
			Type mapType = MasterData.GameType("CFixedMapData");
			if (mapType == null || !maps.Keys.Contains(id.ToString())) return null;
			JsonData lines = maps[id.ToString()];
			Type partType = MasterData.GameType("CFixedMapData+MAP_PART_TYPE");
			Array parts = Array.CreateInstance(partType, MapSize, MapSize);
			for (int y = 0; y < MapSize && y < lines.Count; y++)
			{
				string line = (string)lines[y];
				for (int x = 0; x < MapSize && x < line.Length; x++)
					parts.SetValue(Enum.Parse(partType, (string)legend[line[x].ToString()]), x, y);
			}
			object map = Activator.CreateInstance(mapType);
			mapType.GetField("arrayMapParts", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(map, parts);
			return map;
		}
	}
}
