/*
 * Provides two singleton bases: a plain one whose instance is built with new T() when the type is
 * initialized, and a MonoBehaviour one that finds its scene instance on first access and lets
 * extra copies remove themselves through CheckInstance.
 */
using UnityEngine;

/**
 * @class	CSingleton
 * @brief	シングルトンクラス
 * @attention スレッドセーフでない！
 */
public class CSingleton<T> where T : class, new()
{
	public CSingleton(){
		Debug.Log("インスタンスを生成しました :: "+typeof(T));
	}	
	
	public static readonly T Instance = new T();
};

/**
 * @class    CSingletonMonoBehaviour
 * @brief    シングルトン的なクラス(高速化を捨ててでも参照しやすさを重視しました)
 * @note     初回参照時にFindObjectOfTypeで探すため、ロード終了後に呼んで欲しい
 * @attention スレッドセーフでない！
 */
public class CSingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance;
	
	/**
	 * @brief   インスタンスを取得
	 * @return  自身のインスタンス
	 */
	public static T Instance
	{
		get
		{
			if (m_Instance == null) 
			{
				m_Instance = (T)FindObjectOfType(typeof(T));
				if (m_Instance == null) 
				{
					// Returns null in this case, and the next access searches again.
					Debug.LogError(typeof(T) + " is nothing");
				}
			}
			return m_Instance;
		}
	}
	
	protected void Awake () 
	{
	}
	
	protected bool CheckInstance()
	{
		if(m_Instance == null)
		{
			m_Instance = this as T;
		}
		if(this == m_Instance)
		{
			return true;
		}
		
		//多重生成禁止
		Destroy(this);
		// Only this component is destroyed, not its GameObject.
		return false;
	}
	
	protected void Update()
	{

	}
}
