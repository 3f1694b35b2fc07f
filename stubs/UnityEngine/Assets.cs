// Stand-in for the Unity engine (UnityEngine.dll): assets. Textures, materials, shaders, audio,
// meshes and fonts are blank placeholders that keep the values set on them; a TextAsset holds
// real bytes. Resources.Load reads the host's resources folder; a prefab path with no file
// gives a blank placeholder GameObject (one per path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes { get { return data; } }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public partial class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.CallPlain(so, "Awake");
			Messages.CallPlain(so, "OnEnable");
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(string className) { return CreateInstance(Engine.FindType(className)); }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public partial class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
		public float mipMapBias { get; set; }
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
	}

	public partial class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		/// <summary>
		/// Always 1 here, where Unity counts the texture's mip levels, which is more than one for a
		/// texture made with mipmaps.
		/// </summary>
		public int mipmapCount { get { return 1; } }
		public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[Math.Max(0, w * h)]; return true; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public Color32[] GetPixels32() { return pixels.Select(p => (Color32)p).ToArray(); }
		public void SetPixels32(Color32[] colors) { SetPixels(colors.Select(c => (Color)c).ToArray()); }
		/// <summary>
		/// Does nothing here, while Unity's Apply uploads the pixels that were set to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
		/// <summary>Image decoding is the renderer's: the bytes are kept, the picture stays blank.</summary>
		public bool LoadImage(byte[] data) { encoded = data; return data != null && data.Length > 0; }
		byte[] encoded;
		/// <summary>
		/// Gives back the bytes last passed to LoadImage, or an empty array, where Unity encodes
		/// the texture's current pixels as PNG.
		/// </summary>
		public byte[] EncodeToPNG() { return encoded ?? new byte[0]; }
		/// <summary>
		/// Leaves the texture unchanged here, where Unity copies pixels from the active render
		/// target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public partial class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which gives null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
		public int renderQueue { get; set; } = 3000;
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (var p in source.properties) properties[p.Key] = p.Value;
		}
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 3000;
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		T Get<T>(string name, T fallback) { return properties.TryGetValue(name, out object v) && v is T t ? t : fallback; }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetVector(string name, Vector4 value) { properties[name] = value; }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		/// <summary>
		/// Stored apart from mainTextureOffset and mainTextureScale, so setting "_MainTex" here
		/// does not change them as it does in Unity.
		/// </summary>
		public void SetTextureOffset(string name, Vector2 offset) { properties[name + "_ST_offset"] = offset; }
		public void SetTextureScale(string name, Vector2 scale) { properties[name + "_ST_scale"] = scale; }
		/// <summary>
		/// True only for a name already set on this material, where Unity answers from the
		/// properties the shader declares.
		/// </summary>
		public bool HasProperty(string name) { return properties.ContainsKey(name); }
		public void CopyPropertiesFromMaterial(Material m) { foreach (var p in m.properties) properties[p.Key] = p.Value; }
	}

	public enum AudioType { UNKNOWN, ACC, AIFF, MOD = 12, MPEG, OGGVORBIS, S3M = 17, WAV = 20, XM }

	public partial class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 2;
		public int frequency { get; set; } = 44100;
		public bool isReadyToPlay { get { return true; } }
	}

	public partial class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public partial class Font : Object
	{
		public Material material { get; set; }
		public bool dynamic { get { return true; } }
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal static bool creatingAsset;
		static readonly string[] textExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>Text and bytes come from the host's resources folder; a texture, sound or
		/// material is blank; anything else asked for (a prefab) is a placeholder GameObject.</summary>
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			if (loaded.TryGetValue(key, out Object found) && found) return found;
			Object asset = Read(path, type);
			if (asset != null) { asset.name = Path.GetFileName(path); loaded[key] = asset; }
			return asset;
		}

		static Object Read(string path, Type type)
		{
			string file = textExtensions.Select(ext => Path.Combine(Application.ResourcesFolder, path + ext)).FirstOrDefault(File.Exists);
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file));
			if (type == typeof(TextAsset)) return null;
			// A texture, sound, material, font, mesh or sprite is made blank whether or not the
			// path names one, where Unity's Resources.Load gives null when nothing is at the path.
			if (typeof(Texture).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type) || typeof(Material).IsAssignableFrom(type)
				|| typeof(Font).IsAssignableFrom(type) || typeof(Mesh).IsAssignableFrom(type) || typeof(Sprite).IsAssignableFrom(type))
				return type.IsAbstract ? new Texture2D() : (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
			if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) return ScriptableObject.CreateInstance(type);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = CreatePrefab(Path.GetFileName(path));
				return typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : prefab;
			}
			return null;
		}

		/// <summary>A blank prefab: a placeholder asset outside the scene.</summary>
		public static GameObject CreatePrefab(string name)
		{
			creatingAsset = true;
			try { return GameObject.CreatePlaceholder(name); }
			finally { creatingAsset = false; }
		}

		/// <summary>The host's word that the prefab at the path holds these children and no other:
		/// a Find for another gives null, as on the prefab (children and their components as before).</summary>
		public static void Holds(string path, params string[] children)
		{
			var prefab = (GameObject)Load(path);
			foreach (string child in children) prefab.transform.Find(child);
			prefab.placeholder = false;
		}

		/// <summary>
		/// Always empty here, where Unity gives every asset under the path.
		/// </summary>
		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static Object[] LoadAll(string path, Type type) { return new Object[0]; }
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
	}
}
