// Stand-in for the Unity engine (UnityEngine.dll): the engine's built-in components. Drawing,
// physics, animation curves, particles and sound output are the renderer's and the device's:
// these keep their settings and report their state (a blank clip plays for its length, zero
// by default), and Camera does its projection maths for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		Material[] materialList = new Material[0];
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Material sharedMaterial { get { return materialList.FirstOrDefault(); } set { materialList = new[] { value }; } }
		public Material material
		{
			get { if (materialList.Length == 0 || materialList[0] == null) materialList = new[] { new Material() }; return materialList[0]; }
			set { materialList = new[] { value }; }
		}
		public Material[] sharedMaterials { get { return materialList; } set { materialList = value ?? new Material[0]; } }
		public Material[] materials { get { return materialList; } set { materialList = value ?? new Material[0]; } }
		/// <summary>
		/// A zero-size box at the transform's position, unlike Unity, whose renderer bounds enclose
		/// the drawn mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
	}
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
	public partial class ParticleRenderer : Renderer { }
	public partial class LineRenderer : Renderer
	{
		/// <summary>
		/// These four do nothing and keep nothing, unlike Unity, which updates the line it draws.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { }
		public void SetVertexCount(int count) { }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}
	public partial class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>
		/// A zero-size box at the transform's position, unlike Unity, where the bounds enclose the
		/// collider's shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}
	public partial class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
	}
	public partial class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
	}

	public static class Physics
	{
		/// <summary>No physics scene: a ray hits only the collider the host put under the last
		/// touch (Player's `touch PATH`), while it is active. The art that would place it on its
		/// layer is not there, so the layer mask is not read.</summary>
		public static Collider UnderTouch { get; set; }
		static bool Hit(out RaycastHit hit)
		{
			hit = new RaycastHit();
			Collider c = UnderTouch;
			if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) return false;
			// The hit point is the collider's own position and the other hit fields stay default,
			// unlike Unity, which reports where the ray meets the collider's surface.
			hit = new RaycastHit { collider = c, point = c.transform.position };
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Hit(out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Hit(out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { return Hit(out hit); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity) { return Hit(out RaycastHit hit); }
		/// <summary>
		/// Gives at most one hit, the collider under the touch, while Unity returns every collider
		/// along the ray.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -1) { return Hit(out RaycastHit hit) ? new[] { hit } : new RaycastHit[0]; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public partial class Camera : Behaviour
	{
		public static Camera current { get; internal set; }
		public static Camera main
		{
			get
			{
				Camera found = allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
				if (found != null) return found;
				// With no camera tagged MainCamera this builds one, unlike Unity, where
				// Camera.main is then null.
				var go = Engine.CreateSceneObject("Main Camera", typeof(Camera));
				go.tag = "MainCamera";
				return go.GetComponent<Camera>();
			}
		}
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 1f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = Color.black;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }
		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelRect.height == 0f ? 1f : pixelRect.width / pixelRect.height; } }
		public void Render() { }

		// Viewport coordinates: (0,0) bottom left, (1,1) top right, z = distance along the view.
		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 local = transform.InverseTransformPoint(world);
			Vector3 scale = transform.lossyScale;
			local = new Vector3(local.x * scale.x, local.y * scale.y, local.z * scale.z);
			float halfH = HalfHeightAt(local.z), halfW = halfH * aspect;
			return new Vector3(0.5f + local.x / (2f * halfW), 0.5f + local.y / (2f * halfH), local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			float halfH = HalfHeightAt(viewport.z), halfW = halfH * aspect;
			var local = new Vector3((viewport.x - 0.5f) * 2f * halfW, (viewport.y - 0.5f) * 2f * halfH, viewport.z);
			Vector3 scale = transform.lossyScale;
			local = new Vector3(Div(local.x, scale.x), Div(local.y, scale.y), Div(local.z, scale.z));
			return transform.TransformPoint(local);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }
		float HalfHeightAt(float distance)
		{
			return orthographic ? orthographicSize : Mathf.Max(1e-4f, Mathf.Abs(distance)) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}
		public Vector3 WorldToScreenPoint(Vector3 world) { return ViewportToScreenPoint(WorldToViewportPoint(world)); }
		public Vector3 ScreenToWorldPoint(Vector3 screen) { return ViewportToWorldPoint(ScreenToViewportPoint(screen)); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(screen.x, screen.y, farClipPlane));
			return new Ray(near, far - near);
		}
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public partial class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public float frameRate { get; set; } = 30f;
	}

	public partial class AnimationState
	{
		internal float startTime;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float normalizedTime { get { return length <= 0f ? 1f : time / length; } set { time = value * length; } }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public float length { get { return clip == null ? 0f : clip.length; } }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
	}

	/// <summary>Legacy animation: a clip plays for its length (blank clips are over at once).</summary>
	public partial class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			if (!states.TryGetValue(name ?? "", out AnimationState s))
				states[name ?? ""] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
			return s;
		}
		public void AddClip(AnimationClip c, string name) { State(name).clip = c; }
		public void RemoveClip(string name) { states.Remove(name); }
		public int GetClipCount() { return states.Count; }
		public AnimationClip GetClip(string name) { return states.TryGetValue(name, out AnimationState s) ? s.clip : null; }
		public bool Play() { return Play(clip != null ? clip.name : ""); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			playing = State(name);
			playing.startTime = Time.time;
			playing.time = 0f;
			playing.enabled = true;
			return true;
		}
		/// <summary>
		/// Plays at once with no blend, unlike Unity, which fades over fadeLength.
		/// </summary>
		public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(name); }
		/// <summary>
		/// Starts the clip now rather than queuing it behind the playing one as Unity does.
		/// </summary>
		public AnimationState PlayQueued(string name, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { Play(name); return playing; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing != null && playing.name == name) playing = null; }
		public void Sample() { }
		public bool IsPlaying(string name) { return isPlaying && playing.name == name; }
		public bool isPlaying
		{
			get
			{
				if (playing == null) return false;
				WrapMode mode = playing.wrapMode != WrapMode.Default ? playing.wrapMode : wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
				return (Time.time - playing.startTime) * Mathf.Abs(playing.speed) < playing.length;
			}
		}
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
	}

	public partial class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		internal int hash;
		internal float time;
		public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
		public int nameHash { get { return hash; } }
		public float normalizedTime { get { return time; } }
		public float length { get { return 0f; } }
	}

	/// <summary>Mecanim: keeps its parameters and the state it was told to play (states have no length).</summary>
	public partial class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		int state;
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		/// <summary>
		/// A plain multiply-and-add hash that differs from Unity's StringToHash, so a hash number
		/// taken from Unity will not match names hashed here.
		/// </summary>
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
		public void Play(string name, int layer = -1, float normalizedTime = 0f) { state = StringToHash(name); }
		public void Play(int hash, int layer = -1, float normalizedTime = 0f) { state = hash; }
		public void CrossFade(string name, float duration, int layer = -1, float normalizedTime = 0f) { Play(name); }
		/// <summary>
		/// normalizedTime is always 1 and length 0, whereas in Unity both follow the state's
		/// playback.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { hash = state, time = 1f }; }
		/// <summary>
		/// The trigger stays set until ResetTrigger, while in Unity a transition that uses it
		/// clears it.
		/// </summary>
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { parameters.Remove(StringToHash(name)); }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(StringToHash(name), out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(StringToHash(name), out object v) && v is float f ? f : 0f; }
	}

	/// <summary>Particles: no particles are made; play state and settings are kept.</summary>
	public partial class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing && (loop || Time.time - startTime < duration); } }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPaused { get; private set; }
		public bool loop { get; set; }
		public float duration { get; set; }
		public float startDelay { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public float startSpeed { get; set; }
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; }
		public Color startColor { get; set; } = Color.white;
		public bool playOnAwake { get; set; } = true;
		public int particleCount { get { return 0; } }
		public float time { get; set; }
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; }
		float startTime;
		public void Play(bool withChildren = true) { playing = true; isPaused = false; startTime = Time.time; }
		public void Stop(bool withChildren = true) { playing = false; }
		public void Pause(bool withChildren = true) { isPaused = true; }
		public void Clear(bool withChildren = true) { }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { }
		public void Emit(int count) { }
		public bool IsAlive(bool withChildren = true) { return isPlaying; }
	}

	/// <summary>Sound: nothing is heard; a clip plays for its length unless it loops.</summary>
	public partial class AudioSource : Behaviour
	{
		float startedAt = float.NegativeInfinity;
		bool paused;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return isPlaying ? (Time.time - startedAt) * pitch : 0f; } set { startedAt = Time.time - value / Mathf.Max(pitch, 1e-4f); } }
		public int priority { get; set; } = 128;
		public bool isPlaying
		{
			get
			{
				if (paused || clip == null || float.IsNegativeInfinity(startedAt)) return false;
				return loop || (Time.time - startedAt) * Mathf.Abs(pitch) < clip.length;
			}
		}
		public void Play() { startedAt = Time.time; paused = false; }
		/// <summary>
		/// The delay is ignored and the clip starts now; Unity waits that many samples first.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		/// <summary>
		/// Does nothing and leaves isPlaying as it was, whereas Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }
		public void Stop() { startedAt = float.NegativeInfinity; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
	}
	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public partial class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
