/*
 * Loads a prefab from Resources by path and returns its UIAtlas component.
 */
using UnityEngine;

public class CUIAtlasManager : CSingleton<CUIAtlasManager>
{
	/// コンストラクタ
	public CUIAtlasManager()
	{
	}
	


	/// 指定されたパスのアトラスを返す.
	public UIAtlas GetAtlas(string str)
	{
		GameObject go = Resources.Load(str, typeof(GameObject)) as GameObject;
		Global.Assert(go != null);
		return go.GetComponent<UIAtlas>();
	}

}
