using UnityEngine;
using System.Collections;

public class CBackReadTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region パブリック関数
	/// <summary>
	/// ロード開始
	/// </summary>
	public void Loading()
	{
		// Spawns list items over several frames through a coroutine rather than all at once.
		StartCoroutine( LoadingAsync() );
	}
	#endregion	// パブリック関数
	
	#region プライベート関数
	/// <summary>
	/// 非同期ロード
	/// </summary>
	/// <returns>The async.</returns>
	IEnumerator LoadingAsync()
	{
		// リソース取得
		GameObject	prefabItem = Resources.Load( "UI/Common/ItemListItem" ) as GameObject;
		
		yield return null;
		
		// 9 columns by 13 rows by 5 layers gives 585 items; x is the position within a layer and z
		// is the layer.
		int		max = 9 * 13 * 5;
		for( int i = 0; i < max; ++i )
		{
			int	x = i % (9 * 13);
			int	z = i / (9 * 13);
			
			GameObject	baseObject = GameObject.Instantiate( prefabItem ) as GameObject;
			
			// 親を更新
			CUIUtl.SetChildUIRoot2D( baseObject );
			
			// 位置更新
			baseObject.transform.localPosition = new Vector3( -8 * 40 + 80 * (x % 9), 12 * 40 - 80 * (x / 9), z * 100);
			
			// 10個ずつ処理する
			if( i % 10 == 0 )
			{
				yield return null;
			}
		}
	}
	
	#endregion	// プライベート関数
}
