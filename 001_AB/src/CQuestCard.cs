/*
 * Three types cooperate here. CSkillCardLoader and CSkillBGLoader are static queues of IDs whose
 * Load methods are called repeatedly: each call resumes one asset bundle download, stores the
 * finished textures in a dictionary keyed by ID, and returns true until the whole batch is done.
 * CQuestCard builds one NGUI card from the "Quest/Card" prefab under a per-type parent. Its
 * Replenish methods fill the card as a move, skill or item card. Per-frame update methods step its
 * counters for the slide in/out and the flip-style texture change.
 */
using UnityEngine;

//=============================================================================
// CSkillCardLoader
//=============================================================================
public static class CSkillCardLoader
{
	////////////////////////////////
	// public
	////////////////////////////////
	public static void Initialize()
	{
		// Initialize must run before Add, Cache, GetTexture or Terminate, since they use
		// listQueue, loader or dictionaryTexture without a null check; Terminate nulls the
		// collections, so Initialize is needed again before reuse.
		loader         = new CSkillCardAssetBundleLoader();
		loading        = false;
		loadingIndex   = 0;
		listQueue      = new System.Collections.Generic.List< int >();
		dictionaryTexture = new System.Collections.Generic.Dictionary<int, Texture2D[]>();
	}

	public static void Terminate()
	{
		// generic list
		if (listQueue != null)
		{
			listQueue.Clear();
			listQueue = null;
		}

		// The result of Global.Assert gates Dispose, so a null loader skips disposal instead of
		// throwing.
		if (Global.Assert( loader != null ))
		{
			loader.Dispose();
		}

		foreach (var pair in dictionaryTexture)
		{
			Texture2D[] textureArray = pair.Value;
			if (textureArray == null)
				continue;

			for (int i = 0; i < textureArray.Length; i++)
			{
				// Each stored texture is handed to Resources.UnloadAsset before the dictionary
				// itself is dropped.
				Resources.UnloadAsset( textureArray[i] );
			}
		}
		dictionaryTexture.Clear();
		dictionaryTexture = null;
	}

	public static void Add( int skillID )
	{
		// Invalid IDs are warned about and ignored; the order of Add calls is the order in which
		// Load fetches bundles.
		if ( CGameData.IsSkillIDValid( skillID ) == false )
		{
			Global.Warn();
			return;
		}
		// Contains only checks the pending queue, not dictionaryTexture, so a skill already loaded
		// in an earlier batch must not be queued again: Dictionary.Add in Load throws on a
		// repeated key.
		if ( listQueue.Contains( skillID ) )
		{
			return;
		}
		listQueue.Add( skillID );
	}

	/// <summary>
	/// Resumable loader meant to be polled each frame: loading and loadingIndex remember where the
	/// previous call stopped. With queue [10, 20], the first call starts bundle 10 and returns true
	/// while it is pending. A later call skips the start, stores 10's textures, moves to index 1
	/// and starts 20. Once all are stored, it resets and returns false. False is also returned when
	/// fixed data is missing, in which case the queue and index are left as they were.
	/// </summary>
	public static bool Load()
	{
		// loading
		if ( listQueue == null )
		{
			return false;
		}

		while ( loadingIndex < listQueue.Count )
		{
			int skillID = listQueue[ loadingIndex ];
			
			// 必要ならば開始
			if ( loading == false )
			{
				CFixedSkillData dataFixedSkill = CGameData.GetFixedSkillData( skillID );
				if ( dataFixedSkill == null )
				{
					Global.Warn();
					return false;
				}
				loader.StartLoading( dataFixedSkill.stillNo , dataFixedSkill.cardAssetBundleVersion );
				loading = true;
			}

			// WaitLoading returning true is treated as still in progress, so the method yields
			// here and keeps loading set for the next call.
			if ( loader.WaitLoading() )
			{
				return true;
			}

			// The ID is checked again after the bundle arrives, before its textures are stored.
			if ( CGameData.IsSkillIDValid( skillID ) == false )
			{
				Global.Warn();
				return false;
			}

			// One slot per SKILL_CARD_TEXTURE value below NUM; content i goes into slot i, and
			// content that is not a Texture2D becomes null through the as cast.
			Texture2D[] textureArray = new Texture2D[ (int)SKILL_CARD_TEXTURE.NUM ];
			for ( int i = 0; i < (int)SKILL_CARD_TEXTURE.NUM; i++ )
			{
				textureArray[ i ] = loader.GetContent( i ) as Texture2D;
			}
			dictionaryTexture.Add( skillID , textureArray );
			
			// Clearing loading makes the next loop pass start the following queued bundle instead
			// of waiting again.
			loading = false;
			loadingIndex++;
		}
		// Every queued ID is now stored; resetting index and queue lets a new batch be added from
		// scratch.
		loadingIndex = 0;
		listQueue.Clear();

		return false;
	}

	public static Texture2D GetTexture( int skillID , SKILL_CARD_TEXTURE index )
	{
		// Both checks warn and return null. The index must be within 0..NUM-1 inclusive. A valid
		// ID that was never loaded is not caught here: the dictionary indexer throws
		// KeyNotFoundException.
		if ( CGameData.IsSkillIDValid( skillID ) == false )
		{
			Global.Warn();
			return null;
		}

		if ( Global.IsInRange( (int)index , 0 , (int)SKILL_CARD_TEXTURE.NUM-1 ) == false )
		{
			Global.Warn();
			return null;
		}

		return dictionaryTexture[ skillID ][ (int)index ];
	}

	/// <summary>
	/// SkillCard のアセットバンドルのキャッシュを行う
	/// </summary>
	/// <returns>false：キャッシュ完了。true：キャッシュ中 </returns>
	public static bool Cache()
	{
		// Runs the same start/wait loop as Load and shares its queue and index, but never reads
		// GetContent or fills dictionaryTexture, so GetTexture cannot serve IDs processed only
		// here.
		while ( loadingIndex < listQueue.Count )
		{
			int skillID = listQueue[ loadingIndex ];

			// 必要ならば開始
			if ( loading == false )
			{
				CFixedSkillData dataFixedSkill = CGameData.GetFixedSkillData( skillID );
				if ( dataFixedSkill == null )
				{
					Global.Warn();
					return false;
				}
				loader.StartLoading( dataFixedSkill.stillNo , dataFixedSkill.cardAssetBundleVersion );
				loading = true;
			}

			if ( loader.WaitLoading() )
			{
				return true;
			}

			loading = false;
			loadingIndex++;
		}
		loadingIndex = 0;
		listQueue.Clear();

		return false;
	}

    /// <summary>
    /// Overall fraction of the batch: finished bundles plus the current bundle's progress over the
    /// queue length. For example, 4 queued, index 1 and loader progress 0.5 give (1 + 0.5) / 4 =
    /// 0.375. Since Load clears the queue when done, an idle or finished loader reports 1.
    /// </summary>
    public static float GetProgress()
	{
		//ロードに使用されるバンドルはあるか
		if( listQueue == null )
		{
			return 1f;
		}
		if( listQueue.Count <= 0 )
		{
			return 1f;
		}
		return ( loadingIndex + loader.GetProgress() ) / listQueue.Count;
	}

	////////////////////////////////
	// private
	////////////////////////////////
	private static CSkillCardAssetBundleLoader	loader;
	/// <summary>
	/// True from StartLoading until the current bundle's result has been handled; it stops Load and
	/// Cache from restarting a pending download.
	/// </summary>
	private static bool							loading;
	/// <summary>
	/// Position in listQueue of the bundle being loaded; Load and Cache both advance it, so they
	/// share one batch position.
	/// </summary>
	private static int							loadingIndex;
	private static System.Collections.Generic.List< int >					listQueue;
	private static System.Collections.Generic.Dictionary< int , Texture2D[] > dictionaryTexture;
}

//=============================================================================
// CSkillBGLoader
//=============================================================================
public static class CSkillBGLoader
{
	////////////////////////////////
	// public
	////////////////////////////////
	public static void Initialize()
	{
		// Same polling lifecycle as CSkillCardLoader, but each character ID yields a single
		// texture from CSingleAssetBundleLoader.
		loader         = new CSingleAssetBundleLoader();
		loading        = false;
		loadingIndex   = 0;
		listQueue      = new System.Collections.Generic.List< int >();
		dictionaryTexture = new System.Collections.Generic.Dictionary< int , Texture2D >();
	}

	public static void Terminate()
	{
		// generic list
		if (listQueue != null)
		{
			listQueue.Clear();
			listQueue = null;
		}

		if (Global.Assert( loader != null ))
		{
			loader.Dispose();
		}

		foreach (var pair in dictionaryTexture)
		{
			var texture = pair.Value;
			if (texture == null)
				continue;

			UnityEngine.Resources.UnloadAsset(texture);
			// This only clears the loop variable; the dictionary entries are dropped by the Clear
			// call below.
			texture = null;
		}
		dictionaryTexture.Clear();
		dictionaryTexture = null;
	}

	public static void Add( int characterID )
	{
		// Unlike the skill loader, there is no validity check here; only duplicates in the pending
		// queue are ignored.
		if ( listQueue.Contains( characterID ) )
		{
			return;
		}
		listQueue.Add( characterID );
	}

	public static bool Load()
	{
		while ( loadingIndex < listQueue.Count )
		{
			int characterID = listQueue[ loadingIndex ];
			
			// 必要ならば開始
			if ( loading == false )
			{
				CFixedCharacterData dataFixedCharacter = CGameData.GetFixedCharacterData( characterID );
				if ( dataFixedCharacter == null )
				{
					Global.Warn();
					return false;
				}

				// The bundle path is the base URL plus the ID padded to four digits. For example,
				// ID 12 gives "SkillBG/SkillBG0012.unity3d". The version comes from the
				// character's fixed data.
				loader.StartLoading( CAssetBundleURLManager.GetURL() + string.Format( "SkillBG/SkillBG{0:0000}.unity3d" , characterID ) , dataFixedCharacter.skillBGAssetBundleVersion );
				loading = true;
			}

			if ( loader.WaitLoading() )
			{
				return true;
			}

			Texture2D textureSkillBG = loader.GetContent() as Texture2D;
			dictionaryTexture.Add( characterID , textureSkillBG );
			
			loading = false;
			loadingIndex++;
		}
		loadingIndex = 0;
		listQueue.Clear();

		return false;
	}

	public static Texture2D GetTexture( int characterID )
	{
		// No checks: an ID that Load has not stored makes the dictionary indexer throw
		// KeyNotFoundException.
		return dictionaryTexture[ characterID ];
	}

	////////////////////////////////
	// private
	////////////////////////////////
	private static CSingleAssetBundleLoader		loader;
	private static bool							loading;
	private static int							loadingIndex;
	private static System.Collections.Generic.List< int >					listQueue;
	private static System.Collections.Generic.Dictionary< int , Texture2D > dictionaryTexture;
}

/// <summary>
/// クエストで使われるカード
/// </summary>
public partial class CQuestCard
{
	////////////////////////////////
	// public
	////////////////////////////////
	//-----------------------------------------
	// 定数
	//-----------------------------------------
	public const int WIDTH  = 196;
	/// <summary>
	/// HALF_MINIMUM_HEIGHT is 272 / 2 = 136, so a shown card rests at local Y 136 and a hidden one
	/// at -136.
	/// </summary>
	public const int HEIGHT = 272;
	// カードの高さの半分（手札の表示位置）
	private const int HALF_MINIMUM_HEIGHT = HEIGHT / 2;
	public const int SELECTED_OFFSET = 20;
	/// <summary>
	/// Used as the uv width in ReplenishSkillCard, so only the left part of the base texture, about
	/// 72% of its width, is drawn.
	/// </summary>
	public const float SKILL_WIDTH_HEIGHT_RATE = 0.7207031f;
	/// <summary>
	/// 出現・消失アニメーションの時間（フレーム）
	/// </summary>
	private const int APPEAR_ANIMATION_TERM = 10;
	/// <summary>
	/// 変更アニメーションの時間 (フレーム)
	/// </summary>
	private const int CHANGE_ANIMATION_TERM = 20;
	private static readonly int APPEAR_CARD_POS_Y    = HALF_MINIMUM_HEIGHT;
	private static readonly int DISAPPEAR_CARD_POS_Y = -HALF_MINIMUM_HEIGHT;
	/// <summary>
	/// Relies on enum order: MOVE through ITEM are valid, and NUM is only a count.
	/// </summary>
	public static bool IsTypeValid( TYPE type )
	{
		return type >= 0 && type < TYPE.NUM;
	}
	//-----------------------------------------
	// 描画順（奥からの順番）
	//-----------------------------------------
	public enum DEPTH
	{
		CURSOR = 0 , // カーソル
		BASE , // 土台
		CONTENT , // 追加コンテンツ
		SP_BASE, // セットポイントの土台
		SP , // セットポイント
		NUM ,
	}
	//-----------------------------------------
	// 状態
	//-----------------------------------------
	public enum TYPE
	{
		MOVE = 0 ,
		WEAPON_SKILL ,
		ACCESSORY_SKILL ,
		PARTNER_CHARA_SKILL ,
		ITEM ,
		NUM ,
	}
	public enum UNAVAILABLE_REASON
	{
		NONE = 0 , // 操作中のキャラが存在しない・セットポイントが足りない・足りないのに使ってしまった状態など
		NO_USER , // 移動 ： 未使用
		ONLY_ONCE , // スキル ： 一回きりのスキル
		LESS_SP , // スキル ： SPが足りない
		NO_DEAD_MEMBER , // スキル ： 死んでいるキャラが存在しない
		NO_ALIVE_MEMBER , // スキル ： 生きているキャラが存在しない
		NO_OTHER_MEMBER , // スキル ： パーティーに自分以外のキャラが存在しない
		NO_TARGET , // スキル ： 現在位置に使用対象がいない
		ERROR , // 対応していないもの( エラー )
	}
	//-----------------------------------------
	// コンストラクタ・デストラクタ
	//-----------------------------------------
	public CQuestCard( TYPE type , int cardIndex )
	{
		// メンバ
		if ( IsTypeValid( type ) == false )
		{
			// An invalid type is asserted and replaced by MOVE so the card is still built.
			Global.Assert( false );
			type = TYPE.MOVE;
		}
		memberIndex = 0;
		movePower   = 0;
		containerData = null;
		fixItemID   = 0;
		unavailableReason = UNAVAILABLE_REASON.NONE;
		
		// The parent path ends in the enum name, e.g. "CardUIITEM", so each card type lives under
		// its own container; the clone is named like "CardMOVE0".
		GameObject parent       = GameObject.Find( "/UI Root (2D)/Camera/Anchor/Panel/CardUI" + type );
		rootObject = NGUITools.AddChild( parent , Resources.Load( "Quest/Card" , typeof( GameObject ) ) as GameObject );
		rootObject.name = "Card" + type + cardIndex;

		//-----------------------------------------
		// 親
		//-----------------------------------------
		int baseDepth = 7 + (int)DEPTH.NUM * (int)type;

		//-----------------------------------------
		// カーソル
		//-----------------------------------------
		cursorObject = CUIUtl.GetChildTransform( rootObject.transform , "CursorSprite" ).gameObject;
		cursorObject.SetActive( false );
		cursorUISprite = cursorObject.GetComponent<UISprite>();
		// baseDepth is 7 + 5 × type, so each type gets its own band of five depths. MOVE uses
		// 7..11, and ITEM (4) uses 27..31. This keeps cards of different types from interleaving.
		cursorUISprite.depth = baseDepth + (int)DEPTH.CURSOR;

		//-----------------------------------------
		// 土台
		//-----------------------------------------
		var baseObject = CUIUtl.GetChildTransform( rootObject.transform , "BaseTexture" ).gameObject;
		baseUITexture = baseObject.GetComponent<UITexture>();
		baseUITexture.depth = baseDepth + (int)DEPTH.BASE;

		//-----------------------------------------
		// 追加コンテンツ
		//-----------------------------------------
		var contentObject = CUIUtl.GetChildTransform( rootObject.transform , "ContentTexture" ).gameObject;
		// The content texture stays visible only on ITEM cards.
		if ( type != TYPE.ITEM )
		{
			contentObject.SetActive( false );
		}
		contentUITexture = contentObject.GetComponent<UITexture>();
		contentUITexture.depth = baseDepth + (int)DEPTH.CONTENT;

		//-----------------------------------------
		// セットポイント
		//-----------------------------------------
		var spBaseObject = CUIUtl.GetChildTransform( rootObject.transform , "SPBaseSprite" ).gameObject;
		spBaseUISprite = spBaseObject.GetComponent<UISprite>();
		spBaseUISprite.depth = baseDepth + (int)DEPTH.SP_BASE;

		// セットポイント
		arraySPUISprite = new UISprite[ 5 ];
		// The prefab must contain children SPSprite0 to SPSprite4; all five share one depth above
		// the SP base.
		for ( int i = 0; i < arraySPUISprite.Length; i++ )
		{
			var spObject = CUIUtl.GetChildTransform( rootObject.transform , "SPSprite" + i ).gameObject;
			arraySPUISprite[ i ] = spObject.GetComponent<UISprite>();
			arraySPUISprite[ i ].depth = baseDepth + (int)DEPTH.SP;
		}

		//-----------------------------------------
		// 状態
		//-----------------------------------------
		isActive   = false;
		isSelected = false;

		//-----------------------------------------
		// アニメーション
		//-----------------------------------------
		appearAnimationCounter = 0;
		changeAnimationCounter  = 0;

		//-----------------------------------------
		// 初期化
		//-----------------------------------------
		SetActive( false );
		
		// 右から左に動かすなどに使う為、変数に設定する
		SetPositionY( DISAPPEAR_CARD_POS_Y );

		// newCard is public and set outside this constructor; UpdateAppearAnimation consumes it.
		newCard = false;
	}
	//-----------------------------------------
	// カード補充
	//-----------------------------------------
	/// <summary>
	/// 移動カードを補充する
	/// </summary>
	/// <param name="memberIndex">
	/// 操作中キャラのパーティーメンバーインデックス( CPlayerManager ) 
	/// </param>
	/// <param name="movePower">
	/// 移動力 
	/// </param>
	/// <param name="texture">
	/// テクスチャ 
	/// </param>
	public void		ReplenishMoveCard( int memberIndex , int movePower , UnityEngine.Texture baseTexture )
	{
		this.memberIndex = memberIndex;
		this.movePower   = movePower;
		containerData      = null;
		fixItemID        = 0;
		
		baseUITexture.mainTexture    = baseTexture;
		contentUITexture.mainTexture = null;
		spBaseUISprite.gameObject.SetActive( false );
		// A move card shows no set point cost, so the SP base and all five pips are hidden.
		foreach ( var spUISprite in arraySPUISprite )
		{
			spUISprite.gameObject.SetActive( false );
		}

		//「移動カード」である証にクリア
		reservedTexture = null;
	}

	/// <summary>
	/// スキルカードを補充する
	/// </summary>
	/// <param name="memberIndex">
	/// 操作中キャラのパーティーメンバーインデックス( CPlayerManager )
	/// </param>
	/// <param name="containerData">
	/// スキルのコンテナ
	/// </param>
	/// <param name="texture">
	/// テクスチャ
	/// </param>
	/// <param name="cost">
	/// アッシャの巣で消費するセットポイント
	/// </param>
	public void		ReplenishSkillCard( int memberIndex , CContainerData containerData , UnityEngine.Texture baseTexture , int cost )
	{
		this.memberIndex = memberIndex;
		movePower      = 0;
		this.containerData = containerData;
		fixItemID      = 0;
		baseUITexture.mainTexture    = baseTexture;
		baseUITexture.uvRect         = new Rect( 0.0f , 0.0f , SKILL_WIDTH_HEIGHT_RATE , 1.0f );
		contentUITexture.mainTexture = null;
		// The visible pips are centered 38 apart. For cost 3, x starts at -38 × 2 / 2 = -38,
		// placing pips at -38, 0 and 38, with pips 3 and 4 hidden. For cost 2, integer division
		// gives -19 and 19. A cost above 5 shows all five.
		if ( cost > 0 )
		{
			spBaseUISprite.gameObject.SetActive( true );
			int x = -38 * ( cost - 1 ) / 2;
			for ( int i = 0; i < arraySPUISprite.Length; i++ )
			{
				arraySPUISprite[ i ].transform.SetLocalPosX( x );
				arraySPUISprite[ i ].gameObject.SetActive( i < cost );

				x += 38;
			}
		}
		else
		{
			spBaseUISprite.gameObject.SetActive( false );
			foreach ( var spUISprite in arraySPUISprite )
			{
				spUISprite.gameObject.SetActive( false );
			}
		}

		//「移動カード」である証にクリア
		reservedTexture = null;
	}

	/// <summary>
	/// 道具カードを補充する
	/// </summary>
	/// <param name="memberIndex">
	/// 操作中キャラのパーティーメンバーインデックス( CPlayerManager )
	/// </param>
	/// <param name="containerData">
	/// スキルのコンテナ
	/// </param>
	/// <param name="contentTexture">
	/// 追加コンテンツのテクスチャ
	/// </param>
	/// <param name="fixItemID">
	/// 道具固定ID
	/// </param>
	public void		ReplenishItemCard( int memberIndex , CContainerData containerData , UnityEngine.Texture contentTexture , int fixItemID )
	{
		this.memberIndex = memberIndex;
		movePower      = 0;
		this.containerData = containerData;
		this.fixItemID = fixItemID;
		// The base texture is left as it was; only the content layer receives the item image.
		contentUITexture.mainTexture = contentTexture;
		spBaseUISprite.gameObject.SetActive( false );
		foreach ( var spUISprite in arraySPUISprite )
		{
			spUISprite.gameObject.SetActive( false );
		}

		//「移動カード」である証にクリア
		reservedTexture = null;
	}
	/// <summary>
	/// テクスチャをアニメーションして変更する
	/// </summary>
	/// <param name="memberIndex"> 使用中キャラのパーティーメンバーインデックス( CPlayerManager ) </param>
	/// <param name="movePower"> 移動力 </param>
	/// <param name="texture"> テクスチャ </param>
	public void		DelayedReplenish( int memberIndex , int movePower ,  UnityEngine.Texture texture )
	{
		this.memberIndex = memberIndex;
		this.movePower   = movePower;
		containerData      = null;
		fixItemID        = 0;
		reservedTexture     = texture;

		// The counter starts a change animation; the new texture is swapped in only at its
		// midpoint in UpdateChangeAnimation. SP pips and content are not touched.
		changeAnimationCounter = CSystem.GetFrame( CHANGE_ANIMATION_TERM );
	}
	//-----------------------------------------
	// 取得
	//-----------------------------------------
	public int		GetMemberIndex() { return memberIndex; }
	public int		GetMovePower()   { return movePower; }
	public CContainerData GetContainerData() { return containerData; }
	public int		GetFixItemID()   { return fixItemID; }
	public UNAVAILABLE_REASON GetUnavailableReason() { return unavailableReason; }
	//-----------------------------------------
	// 設定
	//-----------------------------------------
	public void		SetUnavailableReason( UNAVAILABLE_REASON unavailableReason ) { this.unavailableReason = unavailableReason; }
	public void		SetSelected( bool on )
	{
		isSelected = on;
		cursorObject.SetActive( on );
		// Reapplies the resting Y so the 20-pixel selection offset takes effect at once.
		SetPositionY( isActive ? APPEAR_CARD_POS_Y : DISAPPEAR_CARD_POS_Y );
	}
	//-----------------------------------------
	// ロード
	//-----------------------------------------
	public GameObject	GetGameObject() { return rootObject; }
	public UITexture	GetBaseUITexture() { return baseUITexture; }
	public UITexture	GetContentUITexture() { return contentUITexture; }
	//-----------------------------------------
	// アクティブ
	//-----------------------------------------
	public void		SetActive( bool active )
	{
		rootObject.SetActive( active );
	}
	//-----------------------------------------
	// 変形
	//-----------------------------------------
	public void		SetPositionX( float x )
	{
		rootObject.transform.SetLocalPosX( x );
	}
	public void		SetPositionY( float y )
	{
		// All vertical placement goes through here, so a selected card always sits SELECTED_OFFSET
		// higher than the value passed.
		if ( isSelected ) y += SELECTED_OFFSET;
		rootObject.transform.SetLocalPosY( y );
	}
	public void		SetRotation( float rotation )
	{
		rootObject.transform.SetLocalRotZ( rotation );
	}
	public void		SetScale( float scale )
	{
		rootObject.transform.SetLocalScale( scale );
	}
	public void		SetBrightness( float brightness )
	{
		// The three-argument Color has alpha 1, so this only darkens or lightens; the cursor and
		// SP base sprites are not tinted.
		Color color = new Color( brightness , brightness , brightness );
		if ( baseUITexture   != null ) baseUITexture.color   = color;
		contentUITexture.color = color;
		foreach ( var spUISprite in arraySPUISprite )
		{
			spUISprite.color = color;
		}
	}
	
	/// <summary>
	/// 出現させる
	/// </summary>
	public void		Appear()
	{
		// Repeated calls are ignored. isActive flips at once to the target state, and the position
		// catches up through UpdateAppearAnimation.
		if ( isActive )
		{
			return;
		}
		
		isActive       = true;
		isSelected     = false;
		appearAnimationCounter = CSystem.GetFrame( APPEAR_ANIMATION_TERM );
	}

	/// <summary>
	/// 消失させる
	/// </summary>
	public void		Disappear()
	{
		if ( isActive == false )
		{
			return;
		}

		isActive   = false;
		isSelected = false;
		appearAnimationCounter = CSystem.GetFrame( APPEAR_ANIMATION_TERM );
	}
	/// <summary>
	/// アニメーションを更新する
	/// </summary>
	/// <returns>
	/// true：アニメーションさせた false：変化無し( 制御に失敗した場合も含む )
	/// </returns>
	public bool		UpdateAppearAnimation()
	{
		// The counter is decremented before the rate is taken. Lerp gives DISAPPEAR at rate 1 and
		// APPEAR at rate 0. With a term of 10 frames, appearing starts at counter 9: rate 0.9 and
		// Y = 136 - 272 × 0.9 = -108.8, reaching 136 at counter 0. Disappearing inverts the rate,
		// going from 108.8 down to -136.
		if ( appearAnimationCounter <= 0 )
		{
			newCard = false;
			return false;
		}
		appearAnimationCounter--;
		float rate = (float)appearAnimationCounter / (float)CSystem.GetFrame( APPEAR_ANIMATION_TERM );
		if ( isActive )
		{
			if ( newCard )
			{
				// This snap makes the add effect spawn at the card's shown position; the Lerp
				// below then overrides Y with the animated value in the same call.
				SetPositionY( APPEAR_CARD_POS_Y );
				CSingleton< CEffectManager >.Instance.CreateEffectUI3D( EFFECT_ID.UI_CARD_ADD_A_00 , rootObject.transform.position , false );
				newCard = false;
			}
		}
		else
		{
			rate = 1.0f - rate;
		}
		SetPositionY( Mathf.Lerp( (float)APPEAR_CARD_POS_Y , (float)DISAPPEAR_CARD_POS_Y , rate ) );
		return true;
	}

	/// <summary>
	/// The card narrows to zero width, swaps texture and widens back. With 20 frames (half 10),
	/// counters 19..11 give scale X 0.9..0.1. Counter 10 plays the sound, spawns the effect and
	/// swaps. Counters 9..0 give 0.1..1.0.
	/// </summary>
	public bool		UpdateChangeAnimation()
	{
		if ( changeAnimationCounter <= 0 )
		{
			return false;
		}
		int animationFrame = CSystem.GetFrame( CHANGE_ANIMATION_TERM );
		// A non-positive frame count swaps the texture immediately, without animation.
		if ( animationFrame <= 0 )
		{
			Global.Assert( false );
			baseUITexture.mainTexture = reservedTexture;
			reservedTexture = null;
			return false;
		}

		changeAnimationCounter--;
		if ( changeAnimationCounter < animationFrame / 2 )
		{
			float rate = (float)changeAnimationCounter / (float)(animationFrame / 2);
			rootObject.transform.SetLocalScaleX( 1.0f - rate );
		}
		else if ( changeAnimationCounter > animationFrame / 2 )
		{
			float rate = (float)( changeAnimationCounter - animationFrame / 2 ) / (float)(animationFrame / 2);
			rootObject.transform.SetLocalScaleX( rate );
		}
		else
		{
			CSoundManager.Instance.PlaySE( SE_ID.QUEST_CARD01 );
			CSingleton<CEffectManager>.Instance.CreateEffectUI3D( EFFECT_ID.UI_BOX_OPEN_A_00 , rootObject.transform.position , false );
			rootObject.transform.SetLocalScaleX( 0.0f );
			if ( reservedTexture == null )
			{
				Global.Assert( false );
			}
			else
			{
				baseUITexture.mainTexture = reservedTexture;
				reservedTexture = null;
			}
		}
		return true;
	}
	////////////////////////////////
	// private
	////////////////////////////////
	//-----------------------------------------
	// データ
	//-----------------------------------------
	private int					memberIndex;    // 操作中キャラのCグループのパーティメンバインデックス
	private int					movePower;      // 移動力
	private CContainerData		containerData;    // コンテナ
	private int					fixItemID;      // 道具固定ID
	/// <summary>
	/// Only stored and returned here; the Replenish methods do not reset it.
	/// </summary>
	private UNAVAILABLE_REASON	unavailableReason; // 使用不可能になった理由
	//-----------------------------------------
	// 状態
	//-----------------------------------------
	private bool isActive;   // アクティブ状態
	private bool isSelected; // 選 択 状 態
	////////////////////////////////
	// 演出
	////////////////////////////////
	private int		appearAnimationCounter; // 出現アニメーションのカウンター
	private int		changeAnimationCounter;  // 変更アニメーションのカウンター

	//-----------------------------------------
	// インスタンス
	//-----------------------------------------
	private GameObject	rootObject;     // ルートオブジェクト
	private GameObject	cursorObject;   // カーソルオブジェクト
	private UISprite	cursorUISprite; // カーソルUISprite
	private UITexture	baseUITexture;  // 土台UITexture
	private UITexture	contentUITexture; // 追加コンテンツUITexture
	private UISprite	spBaseUISprite; // セットポイント用土台UISprite
	private UISprite[]	arraySPUISprite; // セットポイント用UISpriteの配列
	////////////////////////////////
	// ワーク
	////////////////////////////////
	private Texture	reservedTexture;
	public bool	newCard;
}
