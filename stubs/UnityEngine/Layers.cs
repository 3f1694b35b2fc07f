// Stand-in for the Unity engine (UnityEngine.dll): layers and font metrics. The project's own
// layer names (its tag manager settings were not written) get the user layers 8..31 in the order
// they are first asked for; a font measures a half-width character as half its size and any other
// as its full size (the renderer's font atlas is not built).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
		public static int NameToLayer(string layerName)
		{
			int index = names.IndexOf(layerName);
			if (index >= 0 && layerName.Length > 0) return index;
			while (names.Count < 8) names.Add("");
			if (names.Count >= 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
	}

	public struct CharacterInfo
	{
		public int index;
		public float width;
		public int size;
		public FontStyle style;
	}

	public partial class Font
	{
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			info = new CharacterInfo { index = ch, size = size, style = style, width = ch < 0x80 || (ch >= 0xFF61 && ch <= 0xFF9F) ? size / 2f : size };
			return true;
		}
		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
	}

	public partial class Mesh
	{
		public Color32[] colors32 { get { return System.Array.ConvertAll(colors, c => (Color32)c); } set { colors = System.Array.ConvertAll(value, c => (Color)c); } }
	}
}
