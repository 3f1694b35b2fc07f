// Stand-in for the Unity engine (UnityEngine.dll): Animator's integer parameters by id (the hash
// of StringToHash), as CModel sets its motion parameter (added for part "ui").
namespace UnityEngine
{
	public partial class Animator
	{
		public void SetInteger(int id, int value) { parameters[id] = value; }
		public int GetInteger(int id) { return parameters.TryGetValue(id, out object v) && v is int i ? i : 0; }
	}
}
