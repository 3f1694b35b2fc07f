// Stand-in for the Unity engine (UnityEngine.dll): the one-argument forms of Destroy and
// DestroyImmediate that Unity has beside the ones with a delay / asset flag (the game passes them
// as Action<Object>).
namespace UnityEngine
{
	public partial class Object
	{
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
	}
}
