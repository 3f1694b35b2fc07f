/*===============================================*/
/**	@file		CProfiler.cs.
 *	@date   	2013/01/15	新規作成
 *	@version	v3.0.0
 */
/*===============================================*/

using UnityEngine;

using Model;


/*!	@class	CProfiler
 *	@brief	Profiler. */
public class CProfiler : MonoBehaviour
{
	// State.
	private STATE state;
	/// <summary>
	/// Loading runs LOAD_START, LOADING_C, LOADING_W, CREATE and back to INPUT, advancing at most
	/// one step per Update.
	/// </summary>
	private enum STATE
	{
		NONE,
		LOAD_START,
		LOADING_C,
		LOADING_W,
		CREATE,
		INPUT,
	}
	
	// Character.
	private CModel model;
	/// <summary>
	/// Holds the character being shown or loaded; -1 until the first selection, and the number keys
	/// only produce 1 to 7.
	/// </summary>
	private int characterID	= -1;

	// Model.
	private float			degModel	= 0.0f;		// 回転角度.
	/// <summary>
	/// Distance between the two touches on the previous pinch frame.
	/// </summary>
	private float 			distModel	= 0.0f;		// Touch distance.
	private Vector3			posModel	= new Vector3( 0.0f, -0.7f, 0.0f );
	
	// Update state.
	private int				targetID	= -1;		// 更新状態。キャラクターの切り替え中に、次のキャラクターを記憶しておく.

	void Awake()
	{
	}

	void Start()
	{
		CSystem.Initialize();
		CGameData.Initialize();
		CMessageManager.Load( MSG_DATA_TYPE.SYSTEM );
		CAssetBundleURLManager.Initialize();

		// Starting in INPUT means nothing loads until a number key is pressed.
		this.state	= STATE.INPUT;
	}

	void Update()
	{
		CUILoadingController loading = CUIRoot2DTop.Instance.GetUILoading();

		if( state == STATE.LOAD_START )
		{
			loading.SetType( CUILoadingController.TYPE.LOADING );

			CCharacterModelLoader.Initialize();
			CWeaponModelLoader.Initialize();

			// Both loaders are reset, then queued with the selected character's default body and
			// weapon models.
			CCharacterModelLoader.Add( CGameData.GetDefaultCharaModelID( characterID ) );
			CWeaponModelLoader.Add( characterID, CGameData.GetDefaultWeaponModelID( characterID ) );
			state	= STATE.LOADING_C;
		}
		
		else if( state == STATE.LOADING_C )
		{
			// キャラクターモデルのロード終了待ち.
			if( !CCharacterModelLoader.Load() )	state = STATE.LOADING_W;
		}

		else if( state == STATE.LOADING_W )
		{
			// 武器モデルのロード終了待ち.
			if( !CWeaponModelLoader.Load() )
			{
				// Each loading state moves on once its loader's Load returns false.
				state	= STATE.CREATE;
			}
		}

		else if( state == STATE.CREATE )
		{
			// Model create.
			this.CreateModel();

			// The loaders are terminated only after CreateModel has run.
			CWeaponModelLoader.Terminate();
			CCharacterModelLoader.Terminate();

			loading.SetType( CUILoadingController.TYPE.NONE );

			this.state	= STATE.INPUT;
		}

		else if( state == STATE.INPUT && targetID > 0 )
		{
			// A selection is taken only in INPUT, so keys pressed during a load keep just the last
			// one, which starts once loading finishes.
			characterID	= targetID;
			targetID	= -1;
			state		= STATE.LOAD_START;
		}


		// Change.
		for( int i = 1; i <= 7; i++ )
		{
			// characterID changes when a load begins, so pressing the key of the character being
			// loaded or shown does nothing.
			if( characterID != i && Input.GetKeyDown(i.ToString()) )	targetID = i;
		}

		
		// Touch.
		if( Input.touchCount >= 2 )
		{
			Vector2	v0		= Input.GetTouch(0).position;
			Vector2	v1		= Input.GetTouch(1).position;

			float	dist	= Vector2.Distance( v0, v1 );
			// Spreading the touches shrinks the orthographic size and so zooms in: going from 200
			// to 250 apart takes 0.5 off, kept within 1 to 2.
			this.camera.orthographicSize	+= ( this.distModel - dist ) * 0.01f;
			this.camera.orthographicSize	= Mathf.Clamp( this.camera.orthographicSize, 1.0f, 2.0f );
			
			this.distModel	= dist;
		}
		
		// 変化（Debug）.
		{
			if( this.model != null )
			{
				// Position and drag angle are applied again every frame.
				this.model.transform.localPosition = posModel;
				this.model.transform.SetLocalRotY( degModel );
			}
		}
	}

	// Create model.
	private void CreateModel()
	{
		// モデルの破棄.
		{
			// Any earlier model is destroyed before its replacement is created.
			if( this.model != null )
			{
				this.model.Destroy();
				this.model	= null;
			}
		}

		this.model = CSingleton<CModelManager>.Instance.CreateCharacterModel( CGameData.GetDefaultCharaModelID( characterID ), CGameData.GetDefaultWeaponModelID( characterID ), false );
		// Each new model starts facing angle 0.
		degModel	= 0.0f;
	}


	// Drag.
	private void OnDrag( Vector2 delta )
	{
		// A horizontal drag of 10 takes 5 off the angle.
		this.degModel	-= delta.x * 0.5f;
	}
}
