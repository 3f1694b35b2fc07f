/*
 * Sets up a debug component that initializes the system and game data when they are not already
 * initialized, and on the first "a" key press runs a coroutine that exercises the character still
 * loader. The coroutine puts a face texture directly on goCharaStill and initializes the loader
 * for FACE_256x256. It then queues one id per second, calls Load every frame until it returns
 * false, and finally asks CUICharaStlManager to set up goCharaStill's texture for id 6.
 */
using UnityEngine;
using System.Collections;


public class CDebugPelleto : MonoBehaviour {
	
	private	bool	isLoad;
	public GameObject	goCharaStill;
	
	// Use this for initialization
	void Start () {
		// The guard skips initialization when something else has already done it.
		if( !CSystem.IsInitialized() )
		{
			CSystem.Initialize();
			CGameData.Initialize();
		}
		Debug.Log( "CDebugPelleto::Start" );
	}
		
	#region ボタン

	/// <summary>
	/// The button handlers only log their own names.
	/// </summary>
	void FuncBtn0() {
		Debug.Log( "FuncBtn0" );
	}
			
	void FuncBtn1() {
		Debug.Log( "FuncBtn1" );	
	}
		
	void FuncBtn2() {
		Debug.Log( "FuncBtn2" );
	}
	#endregion
	
	#region プライベート関数
	//	メモリ使用量シュミレーション
	private	IEnumerator LoadAsset() 
	{

		goCharaStill.GetComponent<UITexture>().mainTexture	= Resources.Load( "UI/Texture/Still/Chara/256x256/stl_face_256x256_01" ) as Texture2D;
		CUICharacterStlLoader.Initialize( CUICharaStlManager.TYPE.FACE_256x256 );
		
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 2 );
		
		yield return new WaitForSeconds(1.0f);
			
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 3 );
		
		yield return new WaitForSeconds(1.0f);
		
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 4 );
		
		yield return new WaitForSeconds(1.0f);
		
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 5 );
		
		yield return new WaitForSeconds(1.0f);
		
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 6 );
		
		yield return new WaitForSeconds(1.0f);
		
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 7 );
		
		yield return new WaitForSeconds(1.0f);
		
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 8 );
		
		yield return new WaitForSeconds(1.0f);
		
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, 10 );
		
		yield return new WaitForSeconds(1.0f);
		
		// Load is called once per frame for as long as it returns true.
		while( CUICharacterStlLoader.Load() == true )
		{
			
			yield return null;
		}
	
		yield return null;
		// Id 6 is among the ids queued above.
		CSingleton<CUICharaStlManager>.Instance.SetupTexture( goCharaStill.GetComponent<UITexture>(), CUICharaStlManager.CALL_TYPE.FACE_440x540, 6 );
		
		yield return null;
	}
	
	#endregion
	
	// Update is called once per frame
	void Update () {
	
		if( Input.GetKeyDown( "a" ) )
		{
				if( !isLoad )
				{
					// isLoad is never cleared, so later presses of "a" start nothing.
					StartCoroutine( LoadAsset() );
					
					isLoad	= true;
				}
				
		}
	}
}
