/*
 * Runs the quest-selection part of the main menu as a state machine. Awake registers one builder
 * per STATE value; each builder creates that screen's UI part, stores it in mainParts and hooks a
 * click handler, and the handler moves on through TransitionsState. Each server round trip is a
 * state of its own: it sends a request and masks the screen, then its success callback stores the
 * reply and moves on, while its failure callback shows a dialog that retries or returns to the
 * title. Update sends the back action to the current handler with -1 and polls the character and
 * world loaders until the map can finish its setup. Scroll positions, came-from flags and the
 * static perusalQuestID carry choices between screens, so when they are set and cleared decides
 * where back navigation leads.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every builder replaces mainParts and mainHeader, so a handler that casts mainParts assumes the
/// state that registered it is still current. In every handler -1 means back: Update passes it, and
/// so do the headers registered through AddReturn. The other userId codes differ per screen and are
/// defined only inside each handler.
/// </summary>
public class CMMQuestScene : CMainMenuSceneBase
{
	//==============================================
	// 定義
	//==============================================
	// ステート
	public enum STATE
	{
		/// <summary>
		/// Each value has a builder registered in Awake at the same position, so the list in Awake
		/// must follow this enum's order. NUM counts the real states, and Awake asserts that the
		/// builder list has exactly that many entries.
		/// </summary>
		OPEN_AREA = 0,															// エリア開放チェック
		SEL_AREA,																// エリア選択
		QUEST_LIST,																// クエスト選択
		QUEST_DETAILS,															// クエスト詳細
		SELECT_ASSIST,															// 助っ人選択
		START_CONFIRM,															// 出発確認
		SELECT_ITEM,															// アイテム選択
		BONUS_DETAILS,															// 報酬詳細
		CAMPAIGN_LIST,															// キャンペーンリスト
		SHORTCUT_LIST,															// ショートカットリスト
		HISTORY_LIST,															// 履歴リスト
		EPISODE_LIST,															// エピソードリスト
		CAMPAIGN_EPISODE_LIST,													// キャンペーン用エピソードリスト
		SYNC_SERVER_QUEST_START,												// サーバ同期クエスト開始
		SYNC_SERVER_OPEN_AREA,													// サーバ同期エリア開放
		SYNC_SERVER_FRIEND_CANDIDACY,											// サーバ同期フレンド候補
		SYNC_SERVER_GET_BANNER,													// サーバ同期スタートキャンペーン

		NUM,																	// ステート数
		/// <summary>
		/// TOP is an alias, not an extra state. Because it is given an explicit value after NUM,
		/// NUM still counts only the states above it. A fresh entry therefore begins with the
		/// area-open server sync, which then leads into OPEN_AREA.
		/// </summary>
		TOP			= STATE.SYNC_SERVER_OPEN_AREA,								// 先頭ステート
	};

	//==============================================
	// 読み込み管理用定義
	//==============================================
	// 読み込み
	private enum LOAD
	{
		START	= 0,
		WAIT_BANNER,
		WAIT_CHARA,
		END,
		NUM,
	};

	//==============================================
	// インスタンス
	//==============================================
	// カメラコントローラ
	private static CUIMapController _ctrlMap	= null;
	/// <summary>
	/// Finds and caches the map controller on first use. Because the cache is static, every
	/// instance of this scene shares one controller until the reference is lost.
	/// </summary>
	public static CUIMapController ctrlMap
	{
		get
		{
			if (_ctrlMap == null)
			{
				// The controller is found by this exact hierarchy path, so renaming or moving any
				// object along it makes the lookup fail.
				GameObject goCameraController = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel/MapPanel");
				if (goCameraController == null)
				{
					// Neither failure branch writes to the cache, so after a failed lookup
					// _ctrlMap stays null and the next access searches again.
					Global.Assert(false);
					return null;
				}
				
				// カメラコントローラ取得
				_ctrlMap = goCameraController.GetComponent<CUIMapController>();
				
				// Init is called only on the access that fills the cache. Later accesses return
				// the stored controller without initializing it again.
				if (_ctrlMap == null)
				{
					Global.Assert(false);
					return null;
				}
				
				// アッパーで、下っ端は初期化できないので、初期化しておく
				_ctrlMap.Init();
			}
			
			// 終了
			return _ctrlMap;
		}
	}
	
	//==============================================
	// メンバ変数
	//==============================================
	// ステップ
	private LOAD load = LOAD.NUM;												// 現在読み込みステップ

	// ロード終了フラグ
	private int stillLoadCondition = -1;
	
	// エリアIDリスト
	private List<int> openAreaIDList			= new List<int>();				// 解放エリアIDリスト
	/// <summary>
	/// Together with openAreaIDList, this list is rebuilt from each AREA_OPEN reply, normal and
	/// reverse IDs kept apart. CreateOpenArea passes both lists to the open-area screen.
	/// </summary>
	private List<int> openReverseAreaIDList		= new List<int>();				// 解放禁忌エリアIDリスト
	/// <summary>
	/// Holds the banner IDs from the last START_CAMPAIGN reply. LoadWait uses them to unlock quests
	/// and load banner images, and CreateCampaignList gives the same list to the campaign screen.
	/// </summary>
	private List<int> campaignBannerIDList		= new List<int>();				// キャンペーンのバナーのID

	// エピソードリストで使用するため
	private int campaignEpisodeWorldID			= -1;

	// サーバー同期関連
	private CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();

	/// <summary>
	/// These scroll positions are saved when the user leaves a list forward and passed back as the
	/// initial value when the list is rebuilt. Each back handler resets its own value to 0, so
	/// reopening a list after going back starts at the top.
	/// </summary>
	private float selectQuestScrollbarValue		= 0.0f;						// クエスト一覧スクロールバー選択値
	private float selectAssistScrollbarValue	= 0.0f;						// 助っ人一覧スクロールバー選択値
	private float selectEpisodeScrollbarValue	= 0.0f;						// エピソードフリーバー選択値
	private float selectCampaignEpisodeScrollbarValue	= 0.0f;					// キャンペーン中のスエピソードフリーバー選択値
	/// <summary>
	/// Both flags are computed once in Awake, so a clear rank that changes while this scene object
	/// lives is not seen until the next Awake.
	/// </summary>
	private bool enableSelectAssist				= false;					// 助っ人選択を有効化するかのフラグ
	private bool enableSelectItem				= false;					// 道具選択を有効化するかのフラグ

	/// <summary>
	/// isCampaign, isHistory, isEpisode and isCampaignEpisode record which screen led to the quest
	/// list. OnClickQuestList checks them in that order on back, clears only the flag it follows,
	/// and returns to that screen; if none is set, back goes to area selection.
	/// </summary>
	private bool isCampaign						= false;					// キャンペーンからの遷移か
	private bool isCampaignMain					= false;					// メインからキャンペーンデ来ていたら
	/// <summary>
	/// One-shot override for the quest list's reverse mode. OnClickHistoryList sets both fields,
	/// and CreateQuestList applies initReverse and then clears isForceReverse, so only the next
	/// quest list is forced.
	/// </summary>
	private bool isForceReverse					= false;					// 画面遷移が戻りで強制的に禁號フラグを切り替えるか
	private bool initReverse					= false;					// 強制だったら切り替え後のフラグに設定する

	/// <summary>
	/// Each came-from flag is set just before a move to QUEST_LIST. OnClickQuestList clears it when
	/// back is taken.
	/// </summary>
	private bool isHistory						= false;					// 履歴からのクエスト一覧遷移か
	private bool isEpisode						= false;					// エピソードからのクエスト一覧遷移か
	private bool isCampaignEpisode				= false;					// キャンペーン用エピソードからの遷移か

	/// <summary>
	/// Holds the quest chosen on the quest list and is cleared to 0 on back from that list. Because
	/// it is static, it outlives this object, and OnClickOpenArea reads it on a later entry to
	/// reopen that quest's area.
	/// </summary>
	public static int perusalQuestID			= 0;

	// LP回復中か
	public static bool isLPSaving	= false;
	
	//==============================================
	// 関数
	//==============================================
	void Awake( )
	{
		// ステート追加
		createStateFuncs = new List<Action>();
		// Builders are added in the same order as STATE, from OPEN_AREA through
		// SYNC_SERVER_GET_BANNER; adding or moving a state needs the matching change here.
		createStateFuncs.Add( new Action( this.CreateOpenArea ) );
		createStateFuncs.Add( new Action( this.CreateSelectArea ) );
		createStateFuncs.Add( new Action( this.CreateQuestList ) );
		createStateFuncs.Add( new Action( this.CreateQuestDetails ) );
		createStateFuncs.Add( new Action( this.CreateSelAssist ) );
		createStateFuncs.Add( new Action( this.CreateStartConfirm ) );
		createStateFuncs.Add( new Action( this.CreateSelectItem ) );
		createStateFuncs.Add( new Action( this.CreateBonusDetails ) );
		createStateFuncs.Add( new Action( this.CreateCampaignList ) );
		createStateFuncs.Add( new Action( this.CreateShortcutList ) );
		createStateFuncs.Add( new Action( this.CreateHistoryList ) );
		createStateFuncs.Add( new Action( this.CreateEpisodeList ) );
		createStateFuncs.Add( new Action( this.CreateCampaignEpisodeList ) );
		createStateFuncs.Add( new Action( this.CreateSyncServerQuestStart ) );
		createStateFuncs.Add( new Action( this.CreateSyncServerOpenArea ) );
		createStateFuncs.Add( new Action( this.CreateSyncServerFriendCandidacy ) );
		createStateFuncs.Add( new Action( this.CreateSyncServerGetBanner ) );
		// Catches a builder list that is longer or shorter than the enum, for example after a new
		// STATE value is added without its builder.
		Global.Assert( createStateFuncs.Count == (int)STATE.NUM );

		// フラグ展開
		this.enableSelectAssist = ( (int)CGameData.GetQuestData( 103 ).GetClearRank() >= 3 );
		this.enableSelectItem = ( (int)CGameData.GetQuestData( 104 ).GetClearRank() >= 3 );

		// 読み込み終了フラグ
		this.stillLoadCondition = -1;

		// 親クラスの初期化
		base.Awake();
	}
	
	/// <summary>
	/// Only a success callback is registered for LOGIN_RESUME. This one logs and returns true, so
	/// the resend in Update changes no state in this scene.
	/// </summary>
	protected bool CB_LOGIN_RESUME_SUCCESS(E_PROTO _proto, object _param)
	{
		Debug.Log( "LOGIN_RESUME success " );

		return true;
	}
	
	/// <summary>
	/// Each frame, Update first handles an app resume, then the back action, then the base update
	/// and per-screen refreshes. Last it advances the load sequence driven by stillLoadCondition:
	/// -1 until Create runs, 0 while loaders are polled, 1 once the map has finished setup.
	/// </summary>
	void Update( )
	{
		// The resume check runs only on these four screens. A resume flag raised while another
		// state is current stays set until one of them becomes current.
		if( this.currentState == (int)STATE.SEL_AREA ||
		    this.currentState == (int)STATE.QUEST_LIST ||
		    this.currentState == (int)STATE.SELECT_ASSIST ||
		    this.currentState == (int)STATE.START_CONFIRM )
		{

			if( CNetMgr.APP_RESUME	)
			{
				// The packet is sent only when a connection exists and no request is in progress.
				// The flag below is cleared either way, so a resume that arrives while busy is not
				// sent again later.
				if( CConnectionMgr.Instance.IsConnect() &&
				   !CNetMgr.Instance.IsConnecting() )
				{
					// RESUMEのパケット再送信
					CProtocolMgr.RegCallBack( E_PROTO.LOGIN_RESUME,  new CProtocolMgr.CallBackProtocol( this.CB_LOGIN_RESUME_SUCCESS ), null );
					
					JSONPack SndPack = new JSONPack();
					CProtocolMgr.Send( E_PROTO.LOGIN_RESUME, SndPack );
				}
				
				// UnityのWWWクラスのバグ回避パッチ
				// アプリの非アクティブ化からレジュームを実施したときに
				// 不定期に正常でパケットが帰ってこなくなり、不定期に
				// ロード系のハングアップをする
				CNetMgr.APP_RESUME	= false;
			}
		}
		

		//===========================
		// 親クラスの更新
		//===========================
		// シーン切り替え依頼
		if( Global.IsReturn() )
		{
			// Sends the back action to the current screen's handler as userId -1, the same value
			// the header's return button sends. The sync states have no case, so back does nothing
			// while a server request is pending.
			switch( this.currentState )
			{
			// エリア開放チェック
			case (int)STATE.OPEN_AREA:
				// OPEN_AREA and SEL_AREA have no back handling here, so a back action on these two
				// screens is ignored by this switch.
				break;
				
			// エリア選択
			case (int)STATE.SEL_AREA:
				break;
				
			// クエスト選択
			case (int)STATE.QUEST_LIST:
				this.OnClickQuestList(-1);
				break;
				
			// クエスト詳細
			case (int)STATE.QUEST_DETAILS:
				this.OnClickQuestDetails(-1);
				break;
				
			// 助っ人選択
			case (int)STATE.SELECT_ASSIST:
				this.OnClickSelAssist(-1);
				break;
				
			// 出発確認
			case (int)STATE.START_CONFIRM:
				this.OnClickStartConfirm(-1);
				break;
				
			// アイテム選択
			case (int)STATE.SELECT_ITEM:
				this.OnClickSelectItem(-1);
				break;
				
			// 報酬詳細
			case (int)STATE.BONUS_DETAILS:
				this.OnClickBonusDetails(-1);
				break;
				
			// キャンペーンリスト
			case (int)STATE.CAMPAIGN_LIST:
				this.OnClickCampaignList(-1);
				break;
				
			// ショートカットリスト
			case (int)STATE.SHORTCUT_LIST:
				this.OnClickShortcutList(-1);
				break;
				
			// 履歴リスト
			case (int)STATE.HISTORY_LIST:
				this.OnClickHistoryList(-1);
				break;
				
			case (int)STATE.EPISODE_LIST:
				this.OnClickEpisodeList(-1);
				break;
				
			case (int)STATE.CAMPAIGN_EPISODE_LIST:
				this.OnClickCampaignEpisodeList(-1);
				break;
			}
		}

		base.Update();

		CGameData.CheckCustomer();

		//================================================================
		// データ更新チェック
		//================================================================
		// 編集
		if(this.currentState == (int)STATE.SEL_AREA)
		{
			// mainParts is checked for null because a state may not have built its part yet. Each
			// cast assumes the part was made by the matching builder.
			if(this.mainParts != null)
			{
				(this.mainParts as CUIMMQuestSelectArea).UpdateEditBtnBatch();
			}
		}

		// キャンペーンのタイム
		else if(this.currentState == (int)STATE.CAMPAIGN_LIST)
		{
			if(this.mainParts != null)
			{
				(this.mainParts as CUICampaignList).UpdateLimitTime();
			}
		}

		// クエストスライダー更新
		else if(this.currentState == (int)STATE.QUEST_DETAILS)
		{
			if(this.mainParts != null)
			{
				(this.mainParts as CUIMMQuestDetails).UpdateSlider();
			}
		}

		// スタンドクエストの読み込みが完了したら
		if( this.stillLoadCondition == 1 )
		{
			// After loading completes, this runs every frame while the quest list is the main
			// part, so CreateAfterLoad must tolerate repeated calls. The 'as' cast makes it a
			// no-op on other screens.
			CUIMMQuestList quest_list = this.mainParts as CUIMMQuestList;
			if( quest_list != null )
			{
				quest_list.CreateAfterLoad();
			}
		}

		// 読み込み終了の予定確認
		if( this.stillLoadCondition != 0 )
		{
			// Only the waiting phase (0) goes on. -1 means Create has not run yet, and 1 means the
			// post-load steps below are already done.
			return;
		}
		// The backing field is read instead of the property, so the per-frame check does not start
		// a hierarchy search; the map must already have been fetched, which Create does.
		if( CMMQuestScene._ctrlMap == null )
		{
			return;
		}

		// 終わってなかったら
		if( CUICharacterStlLoader.Load() )
		{
			// Each loader returns true while it still has work. Returning early keeps the
			// post-load steps waiting until a frame where both report done.
			return;
		}
		if( CUIWorldStlLoader.LoadAll() )
		{
			return;
		}
		// ここから読み込みあとの処理
		this.stillLoadCondition = 1;

		// Setting the flag to 1 before these calls makes them run once: later frames stop at the
		// check above.
		CMMQuestScene._ctrlMap.SetupAfterLoad();

		// A quest list built before loading finished is completed here on the same frame. The
		// block near the top of Update then repeats the call on later frames.
		if( this.mainParts != null )
		{
			CUIMMQuestList quest_list = this.mainParts as CUIMMQuestList;
			if( quest_list != null )
			{
				quest_list.CreateAfterLoad();
			}
		}

		// The fade starts only after all loading is finished. Its 0.3 second length begins on the
		// frame the map setup completes.
		CFade.Instance.StartFade( Color.black, true, 0.3f );
	}

	// メインメニューシーン作成
	public override void Create()
	{
		// 親の処理
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo( true );
		// メインコマンド
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( true );
		// background
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG( false );

		// 顔データ読み込み
		CUICharacterStlLoader.Initialize( CUICharaStlManager.TYPE.FACE_256x256 );
		// Index 0 is skipped, so character IDs start at 1. A missing entry logs a warning and is
		// skipped, and only playable characters get their face image queued for loading.
		for( int i=1; i<CGameData.GetFixedCharacterDataNum(); i++ )
		{
			CFixedCharacterData charaData = CGameData.GetFixedCharacterData( i );
			if( charaData == null )
			{
				Global.Warn();
				continue;
			}

			if( !charaData.playable )
			{
				continue;
			}

			CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, i );
		}

		// モンスター絵を初期化
		CUIMonsterStlLLoader.Initialize();

		// 初期登録ワールドIDを取得する
		int worldID = CGameData.GetActiveWorldID();
		
		// MapのSetup
		CMMQuestScene.ctrlMap.Setup( worldID );

		// ロード待ち
		this.stillLoadCondition = 0;

		// startState -1 means no screen was requested, so the scene begins at TOP, the area-open
		// sync. Any other value opens that state directly and skips the area-open step.
		if( this.startState == -1 )
		{
			this.TransitionsState( (int)STATE.TOP );
		}
		else
		{
			// The quest list is shown over a locked map: map colliders off, mask on, map held
			// static. The list builders further down set the same three values.
			if( this.startState == (int)STATE.QUEST_LIST )
			{
				CMMQuestScene.ctrlMap.EnableCollider( false );
				CMMQuestScene.ctrlMap.EnableMapMask( true );
				CMMQuestScene.ctrlMap.EnableStatic( true );
			}
			this.TransitionsState( this.startState );
		}
	}
	// クエスト選択シーン作成
	public override void ForceTransitionsTop( )
	{
		// Jumps straight to TOP, the area-open sync, from any state and without any back handling.
		this.TransitionsState( (int)STATE.TOP );
	}
	// メインメニューシーン破棄
	public override void Destroy()
	{
		// モンスター絵を解放
		CUIMonsterStlLLoader.Terminate();

		// 顔データ終了
		CUICharacterStlLoader.Terminate( CUICharaStlManager.TYPE.FACE_256x256 );

		// 親の破棄
		base.Destroy();
	}

	// エリア開放シーン
	private void CreateOpenArea()
	{
		// UIパーツを作成
		CUIMMQuestOpenArea openArea = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_OPEN_AREA ) as CUIMMQuestOpenArea;
		
		// 説明
		CUIMMQuestOpenArea.Description desc =
			new CUIMMQuestOpenArea.Description( CMMQuestScene.ctrlMap, this.openAreaIDList, this.openReverseAreaIDList );
		
		// 登録
		this.mainParts = openArea;
		// The handler is registered before Create, so the open-area screen can report with -1 as
		// soon as it finishes.
		this.mainParts.callbackOnClickFunc = this.OnClickOpenArea;
		
		// UIパーツを作成
		openArea.Create( desc );

		// 終了
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_AREA_ONE ) );
	}
	
	/// <summary>
	/// Only -1, sent when the open-area screen finishes, is handled. It picks the next screen: the
	/// quest list of the last unlocked or last viewed quest when that area can be shown, otherwise
	/// area selection. On the way it re-enables the main command that CreateSyncServerOpenArea
	/// disabled.
	/// </summary>
	private void OnClickOpenArea( int userId )
	{
		if( userId == -1 )
		{
			CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand( false );

			// An unlocked quest ID takes priority over perusalQuestID, in the same order
			// isUnselectedQuest uses, so both look at the same quest.
			if( CGameData.GetUnlockedQuestID() > 0 ||
				CMMQuestScene.perusalQuestID > 0 )
			{
				// 見れるエリアがあるなら
				if( isUnselectedQuest() == false )
				{
					CFixedQuestData fixQuestData = null;
					if( CGameData.GetUnlockedQuestID() > 0 )
					{
						fixQuestData = CGameData.GetFixedQuestData( CGameData.GetUnlockedQuestID() );
					}
					else
					{
						fixQuestData = CGameData.GetFixedQuestData( CMMQuestScene.perusalQuestID );
					}
					int areaID = fixQuestData.areaID;
					
					CFixedAreaData fixAreaData	= CGameData.GetFixedAreaData( areaID );
					CAreaData areaData			= CGameData.GetAreaData( areaID );
					// If the area has no data or is hidden, the map moves to the last area instead
					// of a position that cannot be shown. The quest list still follows.
					if( areaData == null ||
						areaData.GetState() == DefsFixEnum.E_FIX_DEFS_AREA_STATE.HIDDEN )
					{
						// 最新エリアまで移動
						CMMQuestScene.ctrlMap.MoveMapCenterAreaLast();
					}
					else
					{
						// 無印のエリアに移動
						CMMQuestScene.ctrlMap.MoveMapCenterArea( fixAreaData.displayPosition, 0 );
					}
					
					// 表示されていないのはエラー
					if( areaData != null )
					{
						// The active area changes only when the area has data. Otherwise the quest
						// list opens for the area that was already active.
						CGameData.SetActiveAreaID( areaID );
					}

					// クエストスキップフラグをOFFにしておく
					CGameData.SetUnlockedQuestID( 0 );

					// マスクを有効に戻しておく
					CMMQuestScene.ctrlMap.EnableCollider( false );
					// The map is locked under the mask because the quest list is about to be shown
					// over it.
					CMMQuestScene.ctrlMap.EnableMapMask( true );
					CMMQuestScene.ctrlMap.EnableStatic( true );

					// The first banner that links to this area sets isCampaign; the first that
					// links to the area's world sets the campaign episode world and flag. The loop
					// stops at the first match of either kind, so back from the quest list later
					// returns to the campaign list or to that world's episode list.
					for(int i = 0; i < CGameData.GetFixedBannerDataNum( ); i++)
					{
						CFixedBannerData pBanner = CGameData.GetFixedBannerData( i );
						if( pBanner == null )
						{
							Global.Warn();
							continue;
						}
						
						if( pBanner.linkCategory == CFixedBannerData.LINK_CATEGORY.AREA )
						{
							if( pBanner.LinkNo == areaID )
							{
								this.isCampaign = true;
								break;
							}
						}
						else if( pBanner.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD )
						{
							if( fixAreaData.worldID == pBanner.LinkNo )
							{
								this.campaignEpisodeWorldID = pBanner.LinkNo;
								this.isCampaignEpisode = true;
								break;
							}
						}
					}

					// Falls through to the quest list even when no banner matched; back from it
					// then leads to area selection.
					this.TransitionsState( (int)STATE.QUEST_LIST );
				}
				else
				{
					// 途中終了やエラー等何もなかった場合は普通に旅立ち
					// エリア選択シーンへ
					this.TransitionsState( (int)STATE.SEL_AREA );
				}
			}
			else
			{
				// エリア選択シーンへ
				this.TransitionsState( (int)STATE.SEL_AREA );
			}
		}
	}
	
	/// <summary>
	/// Returns true when the quest's area is limited and nothing currently opens it. A day-limited
	/// area needs an area banner whose dayLimit includes today. A period-limited area needs an area
	/// or world banner whose start and end times contain the current time. Any other area returns
	/// false. OnClickOpenArea goes to area selection on true.
	/// </summary>
	private bool isUnselectedQuest()
	{
		CFixedQuestData fixQuestData = null;
		if( CGameData.GetUnlockedQuestID() > 0 )
		{
			fixQuestData = CGameData.GetFixedQuestData( CGameData.GetUnlockedQuestID() );
		}
		else
		{
			fixQuestData = CGameData.GetFixedQuestData( CMMQuestScene.perusalQuestID );
		}
		int areaID = fixQuestData.areaID;
		CFixedAreaData fixAreaData	= CGameData.GetFixedAreaData( areaID );

		bool isAreaCategoryDay = fixAreaData.IsEpisodeCategoryDay();
		if( isAreaCategoryDay )
		{
			// 曜日シナリオの場合はバナーの曜日制限と
			DayOfWeek today = CGameData.GetCurrentTime().DayOfWeek;
			// Builds a one-bit mask for today. DayOfWeek runs from Sunday 0 to Saturday 6, and
			// Sunday is moved to bit 7. For example, Wednesday (3) gives 1 << 3 = 8, Saturday
			// gives 64 and Sunday 128, so bit 0 is never produced.
			int	flag = (int)( ( today == DayOfWeek.Sunday ) ? ( 1 << 7 ) : ( 1 << (int)today ) );
			for( int i=0; i<CGameData.GetFixedBannerDataNum(); i++ )
			{
				// 当日のバナー
				CFixedBannerData pBanner = CGameData.GetFixedBannerData( i );
				if( pBanner == null )
				{
					Global.Warn();
					continue;
				}

				// エリアじゃない
				if( pBanner.linkCategory != CFixedBannerData.LINK_CATEGORY.AREA )
				{
					continue;
				}

				// このエリアじゃない
				if( pBanner.LinkNo != areaID )
				{
					continue;
				}

				// 曜日に合わないならダメ
				if( ( pBanner.dayLimit & flag ) == 0 )
				{
					continue;
				}

				// An area banner for this area that includes today's bit is enough, and the search
				// stops at the first one.
				return false;
			}
			// No banner matched today, including the case of an empty banner table, so the area
			// counts as closed.
			return true;
		}
		// Reached only when the area is not day-limited. A period-limited area is open while any
		// matching banner's time window contains the current time.
		bool isAreaCategorySpecial = fixAreaData.IsEpisodeCategorySpecial();
		if( isAreaCategorySpecial )
		{
			// 期間シナリオの場合は現在時刻と略年の制限と
			DateTime currentTime = CGameData.GetCurrentTime();
			for( int i=0; i<CGameData.GetFixedBannerDataNum(); i++ )
			{
				// 当日のバナー
				CFixedBannerData pBanner = CGameData.GetFixedBannerData( i );
				if( pBanner == null )
				{
					Global.Warn();
					continue;
				}
				
				// エリアなら
				if( pBanner.linkCategory == CFixedBannerData.LINK_CATEGORY.AREA )
				{
					if( pBanner.LinkNo != areaID )
					{
						continue;
					}
					// The assert holds that period banners carry 0xFF, which sets all eight day
					// bits, so for them only the time window decides.
					Global.Assert( 0xFF == pBanner.dayLimit );	// 曜日指定は起こりえない
					if( STimeStamp.Parse( pBanner.startTime ) <= currentTime &&
					    currentTime <= STimeStamp.Parse( pBanner.endTime ) )
					{
						// Both bounds are inclusive, so a current time equal to startTime or
						// endTime counts as inside the window.
						return false;
					}
					continue;
				}
				
				// ワールドなら
				if( pBanner.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD )
				{
					if( pBanner.LinkNo != fixAreaData.worldID )
					{
						continue;
					}
					Global.Assert( 0xFF == pBanner.dayLimit );	// 曜日指定は起こりえない
					if( STimeStamp.Parse( pBanner.startTime ) <= currentTime &&
					   currentTime <= STimeStamp.Parse( pBanner.endTime ) )
					{
						return false;
					}
				}
			}
			return true;
		}

		// Areas with neither limit are always treated as open.
		return false;
	}

	// エリア選択シーン
	private void CreateSelectArea()
	{
		// UIパーツを作成
		CUIMMQuestSelectArea selectArea = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_AREA ) as CUIMMQuestSelectArea;
		
		// 登録
		this.mainParts = selectArea;
		// Area selection reports its choices through OnClickSelectArea. Unlike the other screens,
		// it adds no header here.
		this.mainParts.callbackOnClickFunc = this.OnClickSelectArea;

		// 初回のHUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_AREA_ONE ) );
	}
	
	/// <summary>
	/// Codes: -1 returns to the main menu, -20 stores quest ID 2 and opens the edit scene, -30
	/// fetches campaign banners, -10 does nothing, -40 opens the shortcut list. Any other value is
	/// taken as an area ID. Clicks are ignored while a screen mask is active.
	/// </summary>
	private void OnClickSelectArea( int userId )
	{
		// 画面マスク中は反応しない
		if( CUIScreenMask.IsActive() )
		{
			return;
		}

		if( userId == -1 )
		{
			// メインメニューへ差し戻し
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_MAIN );
		}
		else if( userId == -20 )
		{
			// 保管庫導線
			this.mainParts.callbackOnClickFunc = null;
			CGameData.SetQuestID( 2 );
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_EDIT );
		}
		else if( userId == -30 )
		{
			// バナー導線
			this.mainParts.callbackOnClickFunc = null;
			// The handler is detached before moving on, so a second click that arrives before the
			// new state replaces mainParts cannot start another transition.
			this.TransitionsState( (int)STATE.SYNC_SERVER_GET_BANNER );
		}
		else if( userId == -10 )
		{
			// ダミー
		}
		else if( userId == -40 )
		{
			// ショートカット導線
			this.mainParts.callbackOnClickFunc = null;
			this.TransitionsState( (int)STATE.SHORTCUT_LIST );
		}
		else
		{
			// 選択したエリアのIDを登録する
			CGameData.SetActiveAreaID( userId );
			
			// クエスト選択シーンへ
			this.TransitionsState( (int)STATE.QUEST_LIST );
		}
	}

	// クエスト選択シーン
	private void CreateQuestList()
	{
		// UIパーツを作成
		CUIMMQuestList questList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_LIST ) as CUIMMQuestList;
		
		// 説明
		CUIMMQuestList.Description desc =
			( new CUIMMQuestList.Description( ) ).AreaId( CGameData.GetActiveAreaID( )
			                                             ).InitScrollbarValue( selectQuestScrollbarValue );
		// The override is consumed here whether or not it was set, so it affects only this one
		// build of the quest list.
		if( this.isForceReverse )
		{
			desc.ForceReverse( this.initReverse );
		}
		this.isForceReverse = false;

		questList.Create( desc );
		
		// 登録
		this.mainParts = questList;
		// The header is created after the list and added to the list part's uiPartsList, so the
		// two are kept together as one screen.
		this.mainParts.callbackOnClickFunc = this.OnClickQuestList;
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( ( CGameData.GetActiveAreaID() > 0 ) ? CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).name : "クエスト選択" ) 
			  					).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_LIST, -1
			                      ).SetType( CUIMainHeader.TYPE.QUEST );
		
		// The header title is the active area's name when an area is active (ID above 0),
		// otherwise a fixed caption.
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_QUEST_ONE ) );
	}

	/// <summary>
	/// Handles back (-1) and quest chosen (-2); other codes are ignored. Back clears perusalQuestID
	/// and the scroll position, then returns to whichever screen the came-from flags name.
	/// </summary>
	private void OnClickQuestList( int userId )
	{
		// 画面マスク中は反応しない
		if( CUIScreenMask.IsActive() )
		{
			return;
		}

		if( userId == -1 )
		{
			// Clearing perusalQuestID here keeps a later OnClickOpenArea from reopening this
			// quest's area after the user backed out.
			CMMQuestScene.perusalQuestID = 0;
			selectQuestScrollbarValue	= 0.0f;

			// エリア選択シーンへ
			if( this.isCampaign )
			{
				this.isCampaign = false;
				this.TransitionsState( (int)STATE.SYNC_SERVER_GET_BANNER );
			}
			else if( this.isHistory )
			{
				this.isHistory = false;
				this.TransitionsState( (int)STATE.HISTORY_LIST );
			}
			else if( this.isEpisode )
			{
				this.isEpisode = false;
				this.TransitionsState( (int)STATE.EPISODE_LIST );
			}
			else if( this.isCampaignEpisode )
			{
				this.isCampaignEpisode = false;
				this.TransitionsState( (int)STATE.CAMPAIGN_EPISODE_LIST );
			}
			else
			{
				this.TransitionsState( (int)STATE.SEL_AREA );
			}
		}
		else if( userId == -2 )
		{
			// The callback is removed first, so a double tap cannot queue a second transition. The
			// quest ID, reverse mode and scroll position are saved before the next state replaces
			// mainParts.
			this.mainParts.callbackOnClickFunc = null;

			// 以降キャンセルしてほしくない通信記録
			CMMQuestScene.perusalQuestID = CGameData.GetActiveQuestID();
			// The cast requires mainParts to still be the quest list; the callback is removed
			// above and no state change happens before this read.
			CGameData.SetExtendedQuestMode( ( ( CUIMMQuestList )this.mainParts ).IsReverse() );
			this.selectQuestScrollbarValue = ( (CUIMMQuestList)this.mainParts ).GetScrollbarValue( );

			// LP回復中かを記録
			CMMQuestScene.isLPSaving = CGameData.GetLPSavingTimeRemain().Ticks > 0L;

			// Which screen comes next depends on whether the active area is a day-category episode
			// area.
			bool isAreaCategoryDay = CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsEpisodeCategoryDay();
			// Friend candidates are fetched only when assist selection is on and the reserve list
			// is empty; that fetch's success callback then makes the same day/non-day choice.
			// Day-category areas go straight to assist selection and skip the quest details.
			if( ! this.enableSelectAssist ||
			    CGameData.GetReserveFriendList( ).Count( ) > 0)
			{
				// クエスト詳細シーンへ
				if( isAreaCategoryDay )
				{
					this.TransitionsState( (int)STATE.SELECT_ASSIST );
				}
				else
				{
					this.TransitionsState( (int)STATE.QUEST_DETAILS );
				}
			}
			else
			{
				// 助っ人選択シーンへ
				this.TransitionsState( (int)STATE.SYNC_SERVER_FRIEND_CANDIDACY );
			}
		}
	}

	// クエスト詳細シーン
	private void CreateQuestDetails()
	{
		// UIパーツを作成
		CUIMMQuestDetails questDetail = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_DETAILS ) as CUIMMQuestDetails;
		
		// 説明
		CUIMMQuestDetails.Description desc =
			( new CUIMMQuestDetails.Description( CGameData.GetActiveAreaID(), CGameData.GetSelectedQuestID() ) );
		
		// UIパーツを作成
		questDetail.Create( desc );
		
		// 登録
		this.mainParts = questDetail;
		// The details screen reads the active area and the selected quest from game data when it
		// is built. It does not use the scene's own fields.
		this.mainParts.callbackOnClickFunc = this.OnClickQuestDetails;
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );

		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "03_caption_00" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_DETAILS, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_QUESTDETAIL_ONE ) );
	}
	
	private void OnClickQuestDetails( int userId )
	{
		// 画面マスク中は反応しない
		if( CUIScreenMask.IsActive() )
		{
			return;
		}

		// Codes: -1 back to the quest list, 1 or 7 go on to assist or start confirmation, 5 shows
		// bonus details. With assist selection off, the friend character is cleared so the start
		// request carries no helper.
		if( userId == -1 )
		{
			// クエスト選択シーンへ
			this.TransitionsState( (int)STATE.QUEST_LIST );
		}
		else if( userId == 1 ||
		         userId == 7 ) // 助っ人申請へ
		{
			// 助っ人選択を有効にしていたら
			if( this.enableSelectAssist )
			{
				// 助っ人選択シーンへ
				this.TransitionsState( (int)STATE.SELECT_ASSIST );
			}
			else
			{
				// 助っ人無し
				CGameData.GetFriendCharacterData( ).ClearCharacterID( );

				// クエストスタート前の確認へ
				this.TransitionsState( (int)STATE.START_CONFIRM );
			}
		}
		else if( userId == 5 )
		{
			// Bonus details have one way out, back to these details, so no extra state needs to be
			// saved here.
			this.TransitionsState( (int)STATE.BONUS_DETAILS );
		}
	}

	// 助っ人選択シーン
	private void CreateSelAssist()
	{
		// UIパーツを作成
		CUIMMQuestSelectAssist questSelectAssist = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_ASSIST ) as CUIMMQuestSelectAssist;
		
		// 説明
		CUIMMQuestSelectAssist.Description desc =
			( new CUIMMQuestSelectAssist.Description( CGameData.GetReserveFriendListID() ).InitScrollbarValue( this.selectAssistScrollbarValue ) );
		
		// UIパーツを作成
		questSelectAssist.Create( desc );
		
		// 登録
		this.mainParts = questSelectAssist;
		// The assist list is built from the reserve friend ID list in game data and reopens at the
		// saved scroll position.
		this.mainParts.callbackOnClickFunc = this.OnClickSelAssist;
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );

		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "03_caption_01" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_ASSIST, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_ASIST_ONE ) );
	}

	/// <summary>
	/// -1 goes back; day-category areas return to the quest list because they skipped the details
	/// screen. Any other value under 100 is used as an index into the friend list shown on the
	/// screen.
	/// </summary>
	private void OnClickSelAssist( int userId )
	{
		// 画面マスク中は反応しない
		if( CUIScreenMask.IsActive() )
		{
			return;
		}

		if( userId == -1 )
		{
			// The scroll position is reset on back, so the assist list reopens at the top next
			// time.
			selectAssistScrollbarValue = 0.0f;
			bool isAreaCategoryDay = CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsEpisodeCategoryDay();
			if( isAreaCategoryDay )
			{
				// クエスト選択シーンへ
				this.TransitionsState( (int)STATE.QUEST_LIST );
			}
			else
			{
				// クエスト詳細シーンへ
				this.TransitionsState( (int)STATE.QUEST_DETAILS );
			}
		}
		else if( userId < 100 )	// 助っ人選択イベントは0から99までとする
		{
			// The scroll position is saved before the handler is detached. The friend entry must
			// then be read while mainParts is still the assist list, before TransitionsState
			// replaces it.
			selectAssistScrollbarValue = ( (CUIMMQuestSelectAssist)this.mainParts ).GetScrollbarValue( );

			// 多重クリック防止
			this.mainParts.callbackOnClickFunc = null;

			// 助っ人を選択した
			int select = userId;

			// 選択したフレンドデータ
			CFriendData fd = ( ( CUIMMQuestSelectAssist )this.mainParts ).GetFriendList().LIST[select];

			// 助っ人キャラクターのフレンドIDを登録
			CGameData.GetFriendCharacterData( ).SetupFriendData( fd );

			// 選択したフレンド
			CGameData.SetAssistFriendData( fd );

			// クエストスタート前の確認へ
			this.TransitionsState( (int)STATE.START_CONFIRM );
		}
	}

	// クエストスタート前の確認
	private void CreateStartConfirm()
	{
		// クエストスタートボタン
		CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation( true );
		// メインコマンド
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( true );

		// UIパーツを作成
		CUIMMQuestStartConfirm startConfirm = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM ) as CUIMMQuestStartConfirm;
		
		// 説明
		CUIMMQuestStartConfirm.Description desc =
			( new CUIMMQuestStartConfirm.Description( ).InitPartyID( CGameData.GetPlayerData().GetPartyID() )
			 											   .EnableSelectItem( this.enableSelectItem ) );
		
		// 生成
		startConfirm.Create( desc );
		
		// 登録
		this.mainParts = startConfirm;
		// The start confirmation screen gets the current party ID and whether item selection is
		// on; its handler takes -1, 0 and 1.
		this.mainParts.callbackOnClickFunc = this.OnClickStartConfirm;
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "03_caption_02" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// CreateStartConfirm turns the player info animation and the main command on, and
		// CreateSelectItem turns them off, so going back from item selection restores them.
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_DEPARTURE_ONE ) );
	}

	/// <summary>
	/// -1 goes back to assist selection, or to quest details or the quest list when assist is off.
	/// 0 opens item selection. 1 locks the menu, plays the start effect and sends the quest start.
	/// </summary>
	private void OnClickStartConfirm( int userId )
	{
		// 画面マスク中は反応しない
		if( CUIScreenMask.IsActive() )
		{
			return;
		}

		if( userId == -1 )
		{
			// 助っ人選択を有効にしていたら
			if( this.enableSelectAssist )
			{
				// 助っ人選択シーンへ
				this.TransitionsState( (int)STATE.SELECT_ASSIST );
			}
			else
			{
				// クエスト詳細シーンへ
				selectAssistScrollbarValue = 0.0f;
				// Same day-category choice as the assist screen's back: day areas skip the details
				// screen.
				bool isAreaCategoryDay = CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsEpisodeCategoryDay();
				if( isAreaCategoryDay )
				{
					// クエスト選択シーンへ
					this.TransitionsState( (int)STATE.QUEST_LIST );
				}
				else
				{
					// クエスト詳細シーンへ
					this.TransitionsState( (int)STATE.QUEST_DETAILS );
				}
			}
		}
		else if( userId == 0 )
		{
			// アイテム選択シーンへ
			this.TransitionsState( (int)STATE.SELECT_ITEM );
		}
		else if( userId == 1 )
		{
			// 多重クリック防止
			this.mainParts.callbackOnClickFunc = null;

			// 操作を無効化
			CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand( true );
			// The main command and player info stay disabled from here on. A non-critical failure
			// of the start request retries without re-enabling them.
			CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo( true );

			// The effect appears at a fixed screen position; it is created before the request, so
			// it plays while the server call is pending.
			CSingleton<CEffectManager>.Instance.CreateEffectUI( EFFECT_ID.UI_QUEST_START_A_00, new Vector2( 299.0f, -578.0f ), false );

			this.TransitionsState( (int)STATE.SYNC_SERVER_QUEST_START );
		}
	}

	// 道具選択シーン
	private void CreateSelectItem()
	{
		// クエストスタートボタン
		CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation( false );
		// メインコマンド
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( false );

		// ソートフィルタカテゴリを初期化
		CSortFilertDefs.ClearFilter();

		// UIパーツを作成
		CUIGeneralSelectItem selectItem = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM ) as CUIGeneralSelectItem;
		
		// 説明
		CUIGeneralSelectItem.Description desc =
			( new CUIGeneralSelectItem.Description( CGameData.GetContainerIDListSupplyItem() )
			 			   .SelectedItem( CGameData.GetContainerIDListItemInBasket() )
						   .NumSelected( CGameData.GetUnlockedBasketNum() )
						   .SetMultiSelect()
						   .SetEverDecide()
						   .IsBasket() );
		
		// 生成
		selectItem.Create( desc );
		
		// 登録
		this.mainParts = selectItem;
		// The item screen starts from the basket's current contents and is limited to the number
		// of unlocked basket slots.
		this.mainParts.callbackOnClickFunc = this.OnClickSelectItem;
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "アイテム選択" ).SetPosition( new Vector3( 0.0f, 746.0f, 0.0f ) ).AddReturn( CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1 ) );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_DEPARTURE_ONE ) );
	}
	
	/// <summary>
	/// -1 returns to start confirmation without saving. -1000 sends the selection to the server,
	/// and it is written to game data only after the server accepts it.
	/// </summary>
	private void OnClickSelectItem( int userId )
	{
		// 画面マスク中は反応しない
		if( CUIScreenMask.IsActive() )
		{
			return;
		}

		if( userId == -1 )
		{
			// キャンセル
			this.TransitionsState( (int)STATE.START_CONFIRM );
		}
		else if( userId == -1000 )
		{
			// 選択した道具をサーバーへ送信
			this.StartSyncServerSelectItem();
		}
	}

	//------------------------------
	// ※ 道具選択での実行処理
	//------------------------------
	private void DoSelectItem()
	{
		// ゲームデータに反映
		CUIGeneralSelectItem ctrlSelectItem = ( this.mainParts as CUIGeneralSelectItem );
		// Reads the selection from mainParts again, so it depends on the item screen still being
		// current; the screen mask set during the request blocks the handlers until then.
		CGameData.SetBasketContainerID( ctrlSelectItem.GetSelectedIDList() );
		
		// クエストスタート前の確認へ
		this.TransitionsState( (int)STATE.START_CONFIRM );
	}

	/// <summary>
	/// Builds the basket update from the current selection and sends it. A retry after a
	/// non-critical failure calls this again and reads the selection fresh.
	/// </summary>
	private void StartSyncServerSelectItem()
	{
		CUIGeneralSelectItem ctrlSelectItem = ( this.mainParts as CUIGeneralSelectItem );
		S_SEND_UPDATE_BASKET_DATA UpdateBasketData = CGameData.CreateUpdateBasketData( ctrlSelectItem.GetSelectedIDList() );
		
		// 通信結果を受け取るためにセット
		CProtocolMgr.RegCallBack( E_PROTO.UPDATE_BASKET, new CProtocolMgr.CallBackProtocol( this.CB_UPDATE_BASKET_S ), new CProtocolMgr.CallBackProtocol( this.CB_UPDATE_BASKET_F ) );
		
		// 各通信の前に呼び出されるようにしなければならない
		CProtocolMgr.Send( E_PROTO.UPDATE_BASKET, UpdateBasketData );
		
		// 画面マスク
		CUIScreenMask.SetActive( true );
		// Depth 200 with a fully transparent color blocks input without dimming the screen. Each
		// handler that checks CUIScreenMask.IsActive ignores clicks until a callback clears the
		// mask.
		CUIScreenMask.SetDepth( 200 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
	}
	
	//-------------------------------------------------
	// UPDATE_BASKETの送信
	//-------------------------------------------------
	protected bool CB_UPDATE_BASKET_S( E_PROTO _proto, object _param )
	{
		Debug.Log( "UPDATE_BASKET:Success" );

		// The mask is cleared before DoSelectItem changes state, so the start confirmation screen
		// accepts clicks at once.
		CUIScreenMask.SetActive( false );
		DoSelectItem();

		return true;
	}

	protected bool CB_UPDATE_BASKET_F( E_PROTO _proto, object _param )
	{
		Debug.Log( "UPDATE_BASKET:Failure" );

		CUIScreenMask.SetActive( false );
		
		// A null reply counts as a connection failure and can be retried; a reply with a result
		// code counts as critical and returns to the title.
		bool   isCritical = false;
		string errorMsg = string.Empty;
		if( _param == null )
		{
			errorMsg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			isCritical = false;
		}
		else
		{
			S_RECV_UPDATE_BASKET_DATA Data = _param as S_RECV_UPDATE_BASKET_DATA;
			
			// The error text comes from WebUtil with this protocol's error ID and the server's
			// result code; each sync uses its own fixed ID.
			int protoErrorID = 9 ;
			int resultID     = Data.PROTO_RESULT;
			
			errorMsg = WebUtil.GetErrorString( protoErrorID, resultID );
			isCritical = true; //タイトルへ
		}
		
		// The retry or the return to the title runs only after the dialog has closed, from inside
		// the close callback.
		this.serverDialogOK.OpenDialog(errorMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
		                               {
			this.serverDialogOK.CloseDialog( () =>
			                                {
				// 実行関数実行
				if( isCritical )
				{
					CSingleton<CMainMenuManager>.Instance.ReturnTitle();
				}
				else
				{
					// 通信ミスなどは、再度道具転送を試みる
					this.StartSyncServerSelectItem();
				}
			}, true );
		} );

		return true;
	}
	
	// 報酬詳細シーン
	private void CreateBonusDetails()
	{
		// UIパーツを作成
		CUIMMQuestBonusDetails bonusDetails = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_BONUS_DETAILS ) as CUIMMQuestBonusDetails;
		
		// 説明
		CUIMMQuestBonusDetails.Description desc = ( new CUIMMQuestBonusDetails.Description( CGameData.GetSelectedQuestID() ) );
		
		// 登録
		this.mainParts = bonusDetails;
		// Here the handler is registered before Create, unlike the details and list builders
		// above. The part's Create can therefore fire the callback.
		this.mainParts.callbackOnClickFunc = this.OnClickBonusDetails;
		
		// UIパーツを作成
		bonusDetails.Create( desc );
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );

		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "03_caption_08" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_BONUS_DETAILS, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_QUESTDETAIL_ONE ) );
	}
	
	/// <summary>
	/// Every click that gets past the mask check returns to quest details, whatever the userId.
	/// </summary>
	private void OnClickBonusDetails( int userId )
	{
		// 画面マスク中は反応しない
		if( CUIScreenMask.IsActive() )
		{
			return;
		}
		
		{
			// クエスト詳細シーンへ
			this.TransitionsState( (int)STATE.QUEST_DETAILS );
		}
	}

	//------------------------------
	// キャンペーンリスト
	//------------------------------
	private void CreateCampaignList()
	{
		// The campaign list covers the map, so the map is locked under the mask while it is shown.
		CMMQuestScene.ctrlMap.EnableCollider( false );
		CMMQuestScene.ctrlMap.EnableMapMask( true );
		CMMQuestScene.ctrlMap.EnableStatic( true );
		// UIパーツを作成
		CUICampaignList CampaignList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_CAMPAIGN_LIST ) as CUICampaignList;
		
		// 説明
		CUICampaignList.Description desc = new CUICampaignList.Description(this.campaignBannerIDList);
		
		// 登録
		this.mainParts = CampaignList;
		this.mainParts.callbackOnClickFunc = this.OnClickCampaignList;
		
		// UIパーツを作成
		CampaignList.Create( desc );
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "03_caption_09" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_CAMPAIGN_LIST, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// キャンペーンからのスタートかどうか
		this.isCampaignMain = CSceneManager.Instance.prevScene == CSceneManager.SCENE.MM_MAIN;
	}

	/// <summary>
	/// -1 returns to the main menu if the campaign list was entered from there, otherwise to area
	/// selection with the map unlocked. IDs of 1000 or more select a world campaign, -2 is ignored,
	/// and any other value is an area ID.
	/// </summary>
	private void OnClickCampaignList( int userId )
	{
		if( userId == -1 )
		{
			// メインメニューへ
			if( this.isCampaignMain )
			{
				// The flag is cleared before leaving, and no map unlock is needed because the
				// whole main menu scene changes.
				this.isCampaignMain = false;
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_MAIN );
				 return;
			}
			
			// マップの表示を戻す
			CMMQuestScene.ctrlMap.EnableCollider( true );
			CMMQuestScene.ctrlMap.EnableMapMask( false );
			CMMQuestScene.ctrlMap.EnableStatic( false );

			// エリア選択シーンへ
			this.TransitionsState( (int)STATE.SEL_AREA );
		}
		else if( 1000 <= userId )	// ワールドキャンぺーん
		{
			// The world ID is carried as an offset of 1000. For example, userId 1005 opens the
			// episode list of world 5.
			this.campaignEpisodeWorldID = userId - 1000;
			this.TransitionsState( (int)STATE.CAMPAIGN_EPISODE_LIST );
		}
		else if ( userId != -2 )
		{
			// Marks the quest list as entered from the campaign list, so its back goes through the
			// banner sync again.
			this.isCampaign = true;

			// 選択エリアIDを設定
			CGameData.SetActiveAreaID( userId );
			
			// クエスト選択シーンへ
			this.TransitionsState( (int)STATE.QUEST_LIST );
		}
	}

	//------------------------------
	// ショートカットリスト
	//------------------------------
	private void CreateShortcutList()
	{
		// Locks the map under the mask for the shortcut list; its back restores it.
		CMMQuestScene.ctrlMap.EnableCollider( false );
		CMMQuestScene.ctrlMap.EnableMapMask( true );
		CMMQuestScene.ctrlMap.EnableStatic( true );
		// UIパーツを作成
		CUIMMQuestShortcutList ShortcutList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_SHORTCUT_LIST ) as CUIMMQuestShortcutList;
		
		// 説明
		CUIMMQuestShortcutList.Description desc = new CUIMMQuestShortcutList.Description();
		
		// 登録
		this.mainParts = ShortcutList;
		this.mainParts.callbackOnClickFunc = this.OnClickShortcutList;
		
		// UIパーツを作成
		ShortcutList.Create( desc );
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "ショートカット" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_SHORTCUT_LIST, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_SHORTCUT_ONE ) );
	}
	/// <summary>
	/// -1 unlocks the map and returns to area selection. 0 opens the history list and 1 the episode
	/// list, and other codes except -2 fall through with no effect.
	/// </summary>
	private void OnClickShortcutList( int userId )
	{
		if( userId == -1 )
		{
			// マップの表示を戻す
			CMMQuestScene.ctrlMap.EnableCollider( true );
			CMMQuestScene.ctrlMap.EnableMapMask( false );
			CMMQuestScene.ctrlMap.EnableStatic( false );

			// エリア選択シーンへ
			this.TransitionsState( (int)STATE.SEL_AREA );
		}
		else if ( userId != -2 )
		{
			// 通常クエスト選択
			if( userId == 0 )
			{
				this.TransitionsState( (int)STATE.HISTORY_LIST );
			}
			
			// エピソードクエスト選択
			else if( userId == 1 )
			{
				this.TransitionsState( (int)STATE.EPISODE_LIST );
			}
		}
	}

	//------------------------------
	// クエスト履歴リスト
	//------------------------------
	private void CreateHistoryList()
	{
		// The history list is built from CGameData.GetHistoryList, and OnClickHistoryList indexes
		// the same list.
		CMMQuestScene.ctrlMap.EnableCollider( false );
		CMMQuestScene.ctrlMap.EnableMapMask( true );
		CMMQuestScene.ctrlMap.EnableStatic( true );
		// UIパーツを作成
		CUIMMQuestHistoryList HistoryList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_HISTORY_LIST ) as CUIMMQuestHistoryList;
		
		// 説明
		CUIMMQuestHistoryList.Description desc = new CUIMMQuestHistoryList.Description(CGameData.GetHistoryList());
		
		// 登録
		this.mainParts = HistoryList;
		this.mainParts.callbackOnClickFunc = this.OnClickHistoryList;
		
		// UIパーツを作成
		HistoryList.Create( desc );
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "履歴リスト" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_HISTORY_LIST, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );
		
		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_HISTORY_ONE ) );
	}
	private void OnClickHistoryList( int userId )
	{
		//----------------
		// ショートカットリストに戻る
		// ゲーム終了時「とじる」ボタンでも同様
		//----------------
		if( userId == -1 )
		{
			this.TransitionsState( (int)STATE.SHORTCUT_LIST );
		}
		else if ( userId != -2 )
		{
			// 履歴よりクエスト一覧へ
			CHistoryListItem historyData = CGameData.GetHistoryList()[userId];
			// The history entry gives both the area and the reverse setting. The reverse setting
			// is forced onto the next quest list through the one-shot override.
			CGameData.SetActiveAreaID( historyData.areaID );

			this.isForceReverse = true;
			this.initReverse	= historyData.isExtended;
			this.isHistory = true;
			this.TransitionsState( (int)STATE.QUEST_LIST );
		}
	}

	//------------------------------
	// エピソードクエストリスト
	//------------------------------
	private void CreateEpisodeList()
	{
		// Like the other shortcut lists, the episode list keeps the map locked under the mask and
		// reopens at its saved scroll position.
		CMMQuestScene.ctrlMap.EnableCollider( false );
		CMMQuestScene.ctrlMap.EnableMapMask( true );
		CMMQuestScene.ctrlMap.EnableStatic( true );
		// UIパーツを作成
		CUIMMQuestEpisodeList EpisodeList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_EPISODE_LIST ) as CUIMMQuestEpisodeList;
		
		// 説明
		CUIMMQuestEpisodeList.Description desc = new CUIMMQuestEpisodeList.Description().InitScrollbarValue( this.selectEpisodeScrollbarValue );
		
		// 登録
		this.mainParts = EpisodeList;
		this.mainParts.callbackOnClickFunc = this.OnClickEpisodeList;
		
		// UIパーツを作成
		EpisodeList.Create( desc );
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( "エピソードリスト" ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_EPISODE_LIST, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );
		
		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_EPISODELIST_ONE ) );
	}
	/// <summary>
	/// -1 resets the scroll position and returns to the shortcut list. -2 is ignored, and any other
	/// value is an area ID.
	/// </summary>
	private void OnClickEpisodeList( int userId )
	{
		//----------------
		// ショートカットリストに戻る
		// ゲーム終了時「とじる」ボタンでも同様
		//----------------
		if( userId == -1 )
		{
			this.selectEpisodeScrollbarValue = 0.0f;
			this.TransitionsState( (int)STATE.SHORTCUT_LIST );
		}
		else if ( userId != -2 )
		{
			// The scroll position is saved before the quest list replaces mainParts, so coming
			// back restores it.
			this.selectEpisodeScrollbarValue = ( (CUIMMQuestEpisodeList)this.mainParts ).GetScrollbarValue( );
			
			// エピソードよりクエスト一覧へ
			int areaID = userId;
			CGameData.SetActiveAreaID( areaID );

			this.isEpisode = true;
			this.TransitionsState( (int)STATE.QUEST_LIST );
		}
	}

	//------------------------------
	// キャンペーン用エピソードリスト
	//------------------------------
	private void CreateCampaignEpisodeList()
	{
		// UIパーツを作成
		CUIMMQuestCampaignEpisodeList CampaignEpisodeList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_QUEST_CAMPAIGN_EPISODE_LIST ) as CUIMMQuestCampaignEpisodeList;
		
		// 説明
		CUIMMQuestCampaignEpisodeList.Description desc = new CUIMMQuestCampaignEpisodeList.Description(campaignEpisodeWorldID).InitScrollbarValue( this.selectCampaignEpisodeScrollbarValue );
		
		// 登録
		this.mainParts = CampaignEpisodeList;
		// The list is built for campaignEpisodeWorldID, set either by a world campaign click or by
		// a world banner match in OnClickOpenArea. The header shows that world's name.
		this.mainParts.callbackOnClickFunc = this.OnClickCampaignEpisodeList;

		// UIパーツを作成
		CampaignEpisodeList.Create( desc );
		
		// UIヘッダーを作る
		GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
		GameObject uiPartsHeader = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( uiPartsHeader );
		
		// UIヘッダーの説明
		CUIMainHeader.Description headerDesc =
			( new CUIMainHeader.Description( CGameData.GetFixedWorldData( this.campaignEpisodeWorldID ).name ) ).AddReturn( CUIManager.UI_PARTS_ID.MM_QUEST_CAMPAIGN_EPISODE_LIST, -1 );
		
		this.mainHeader = uiPartsHeader.GetComponent<CUIMainHeader>( );
		this.mainHeader.Create( headerDesc );
		
		// 登録
		this.mainParts.uiPartsList.Add( uiPartsHeader );

		// HUD
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_AREA_ONE ) );
	}
	/// <summary>
	/// Unlike the episode list, there is no -2 case: any value other than -1 is treated as an area
	/// ID. Back goes through the banner sync, which rebuilds the campaign list.
	/// </summary>
	private void OnClickCampaignEpisodeList( int userId )
	{
		if( userId == -1 )
		{
			this.selectCampaignEpisodeScrollbarValue = 0.0f;
			this.TransitionsState( (int)STATE.SYNC_SERVER_GET_BANNER );
		}
		else
		{
			// The scroll position is kept so that back from the quest list reopens this list where
			// it was.
			this.selectCampaignEpisodeScrollbarValue = ( (CUIMMQuestCampaignEpisodeList) this.mainParts ).GetScrollbarValue( );
			
			// エピソードよりクエスト一覧へ
			int areaID = userId;
			CGameData.SetActiveAreaID( areaID );
			
			this.isCampaignEpisode = true;
			this.TransitionsState( (int)STATE.QUEST_LIST );
		}
	}

	//-------------------------------------------------
	// START_QUESTの送信
	//-------------------------------------------------
	private void CreateSyncServerQuestStart()
	{
		// The request is rebuilt from game data each time, so a retry after a failure sends the
		// current selection.
		S_SEND_START_QUEST_DATA QuestStartData = new S_SEND_START_QUEST_DATA();
		// The quest ID is narrowed to ushort for the request.
		QuestStartData.QUEST_ID  = (ushort)CGameData.GetSelectedQuestID();	// 選択したクエストIDを使う
		QuestStartData.PARTY_ID  = CGameData.GetPlayerData().GetPartyID();	// 用意しているパーティIDを使う
		CFriendData CurrentFriendData = CGameData.GetAssistFriendData();
		// Without an assist friend, the friend ID is sent as the string "0".
		QuestStartData.FRIEND_ID = CurrentFriendData == null ? "0" :CurrentFriendData.GetFriendID();	// 助っ人のIDを使う
		QuestStartData.IS_REVERSE = CGameData.IsExtendedQuestMode();
		
		// 通信結果を受け取るためにセット
		CProtocolMgr.RegCallBack( E_PROTO.START_QUEST, new CProtocolMgr.CallBackProtocol( this.CB_START_QUEST_S ), new CProtocolMgr.CallBackProtocol( this.CB_START_QUEST_F ) );
		
		// 各通信の前に呼び出されるようにしなければならない
		CProtocolMgr.Send( E_PROTO.START_QUEST, QuestStartData );
		
		// 画面マスク
		CUIScreenMask.SetActive( true );
		// The transparent mask blocks input until a callback clears it.
		CUIScreenMask.SetDepth( 200 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
	}

	/// <summary>
	/// The mask is cleared before DoStartQuest, which updates local data and schedules the scene
	/// change.
	/// </summary>
	protected bool CB_START_QUEST_S( E_PROTO _proto, object _param )
	{
		Debug.Log( "START_QUEST:Success" );
		CUIScreenMask.SetActive( false );

		DoStartQuest();

		return true;
	}

	/// <summary>
	/// Same retry-or-title handling as the other syncs, with one special message when LP recovery
	/// was active at quest selection and the server returns result 1000. That case is still
	/// critical and leads to the title.
	/// </summary>
	protected bool CB_START_QUEST_F( E_PROTO _proto, object _param )
	{
		Debug.Log( "START_QUEST:Failure" );
		CUIScreenMask.SetActive( false );
		
		bool   isCritical = false;
		string errorMsg = string.Empty;
		if( _param == null )
		{
			errorMsg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			isCritical = false;
		}
		else
		{
			S_RECV_START_QUEST_DATA Data = _param as S_RECV_START_QUEST_DATA;
			
			// LP回復を開始した瞬間にエラーだった部分を抑制
			if( CMMQuestScene.isLPSaving && Data.PROTO_RESULT == 1000 )
			{
				// isLPSaving was recorded at quest selection, so this message depends on LP
				// recovery being active at that moment, not at send time.
				errorMsg = "元気が出る薬が切れたので\nLPが足りません\nタイトル画面に戻ります";
			}
			else
			{
				int protoErrorID = 11;
				int resultID = Data.PROTO_RESULT;
				
				errorMsg = WebUtil.GetErrorString( protoErrorID, resultID );
			}
			isCritical = true; // タイトルへ
		}

		// A non-critical failure resends the start request through the builder, so the request is
		// rebuilt from game data.
		this.serverDialogOK.OpenDialog(errorMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
			{
				this.serverDialogOK.CloseDialog( () =>
				                                {
					if( isCritical )
					{
						CSingleton<CMainMenuManager>.Instance.ReturnTitle();
					}
					else
					{
						// 通信ミスなどは、再度クエスト開始を試みる
						this.CreateSyncServerQuestStart();
					}
				}, true );
			} );

		return true;
	}

	//-------------------------------------------------
	// AREA_OPENの送信
	//-------------------------------------------------
	private void CreateSyncServerOpenArea()
	{
		// エリア解放中は活性化させない
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand( true );

		// The area-open request carries an empty pack; the reply says which areas open.
		JSONPack AreaOpenData = new JSONPack();

		// 通信結果を受け取るためにセット
		CProtocolMgr.RegCallBack( E_PROTO.AREA_OPEN, new CProtocolMgr.CallBackProtocol( this.CB_AREA_OPEN_S ), new CProtocolMgr.CallBackProtocol( this.CB_AREA_OPEN_F ) );
		
		// 各通信の前に呼び出されるようにしなければならない
		CProtocolMgr.Send( E_PROTO.AREA_OPEN, AreaOpenData );
		
		// 画面マスク
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth( 200 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
	}

	/// <summary>
	/// Replaces both area lists with the reply's contents and then shows the open-area screen. The
	/// lists are cleared first, so repeated syncs do not pile up stale IDs.
	/// </summary>
	protected bool CB_AREA_OPEN_S( E_PROTO _proto, object _param )
	{
		Debug.Log( "AREA_OPEN:Success" );
		CUIScreenMask.SetActive( false );

		S_RECV_AREA_OPEN_DATA data = _param as S_RECV_AREA_OPEN_DATA;

		// 通常解放リストを作る
		this.openAreaIDList.Clear();
		// Each ushort ID is widened to int. AREA_ID is read without a null check, while the
		// reverse list below is optional.
		Array.ForEach(data.AREA_ID, ( ushort id ) => {
			this.openAreaIDList.Add((int)id);
		});

		// 禁號解放リストを作る
		this.openReverseAreaIDList.Clear();
		if(data.REVERSE_AREA_ID != null)
		{
			Array.ForEach(data.REVERSE_AREA_ID, ( ushort id ) => {
				this.openReverseAreaIDList.Add((int)id);
			});
		}

		// 一旦、エリア開放シーンへ
		this.TransitionsState( (int)STATE.OPEN_AREA );
		
		return true;
	}

	/// <summary>
	/// A non-critical failure calls CreateSyncServerOpenArea again, which also disables the main
	/// command again.
	/// </summary>
	protected bool CB_AREA_OPEN_F( E_PROTO _proto, object _param )
	{
		Debug.Log( "AREA_OPEN:Failure" );
		CUIScreenMask.SetActive( false );
		
		bool   isCritical = false;
		string errorMsg = string.Empty;
		if( _param == null )
		{
			errorMsg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			isCritical = false;
		}
		else
		{
			S_RECV_AREA_OPEN_DATA Data = _param as S_RECV_AREA_OPEN_DATA;
			
			int protoErrorID = 38;
			int resultID     = Data.PROTO_RESULT;
			
			errorMsg = WebUtil.GetErrorString( protoErrorID, resultID );
			isCritical = true; //タイトルへ
		}
		
		this.serverDialogOK.OpenDialog(errorMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
		                               {
			this.serverDialogOK.CloseDialog( () =>
			                                {
				// 実行関数実行
				if( isCritical )
				{
					CSingleton<CMainMenuManager>.Instance.ReturnTitle();
				}
				else
				{
					// 通信ミスなどは、再度エリア開放を試みる
					this.CreateSyncServerOpenArea();
				}
			}, true );
		} );

		return true;
	}

	//-------------------------------------------------
	// FRIEND_CANDIDACYの送信
	//-------------------------------------------------

	private void CreateSyncServerFriendCandidacy()
	{
		// The candidacy request carries an empty pack; the reply replaces the reserve friend list.
		JSONPack CandidacyData = new JSONPack();
		
		// 通信結果を受け取るためにセット
		CProtocolMgr.RegCallBack( E_PROTO.FRIEND_CANDIDACY, new CProtocolMgr.CallBackProtocol( this.CB_FRIEND_CANDIDACY_S ), new CProtocolMgr.CallBackProtocol( this.CB_FRIEND_CANDIDACY_F ) );
		
		// 各通信の前に呼び出されるようにしなければならない
		CProtocolMgr.Send( E_PROTO.FRIEND_CANDIDACY, CandidacyData );
		
		// 画面マスク
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth( 200 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
	}
	
	/// <summary>
	/// Stores the candidates, then makes the same day-category choice as OnClickQuestList. Day
	/// areas go to assist selection, others to quest details.
	/// </summary>
	protected bool CB_FRIEND_CANDIDACY_S( E_PROTO _proto, object _param )
	{
		Debug.Log( "FRIEND_CANDIDACY:Success" );
		CUIScreenMask.SetActive( false );
		
		S_RECV_FRIEND_CANDIDACY_DATA FriendCandidacyData = _param as S_RECV_FRIEND_CANDIDACY_DATA;
		
		// 候補を入れ直す
		CGameData.SetupReserveFriendList( FriendCandidacyData );

		bool isAreaCategoryDay = CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsEpisodeCategoryDay();
		if( isAreaCategoryDay )
		{
			// 助っ人選択シーンへ
			this.TransitionsState( (int)STATE.SELECT_ASSIST );
		}
		else
		{
			// クエスト詳細シーンへ
			this.TransitionsState( (int)STATE.QUEST_DETAILS );
		}
		
		return true;
	}

	/// <summary>
	/// Same retry-or-title handling as the other syncs. A retry resends the candidacy request.
	/// </summary>
	protected bool CB_FRIEND_CANDIDACY_F( E_PROTO _proto, object _param )
	{
		Debug.Log( "FRIEND_CANDIDACY:Failure" );
		CUIScreenMask.SetActive( false );
		
		bool   isCritical = false;
		string errorMsg = string.Empty;
		if( _param == null )
		{
			errorMsg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			isCritical = false;
		}
		else
		{
			S_RECV_FRIEND_CANDIDACY_DATA Data = _param as S_RECV_FRIEND_CANDIDACY_DATA;
			
			int protoErrorID = 24;
			int resultID     = Data.PROTO_RESULT;
			
			errorMsg = WebUtil.GetErrorString( protoErrorID, resultID );
			isCritical = true; //タイトルへ
		}
		
		this.serverDialogOK.OpenDialog(errorMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
		                               {
			this.serverDialogOK.CloseDialog( () =>
			                                {
				// 実行関数実行
				if( isCritical )
				{
					CSingleton<CMainMenuManager>.Instance.ReturnTitle();
				}
				else
				{
					// 通信ミスなどは、再度フレンド候補取得を試みる
					this.CreateSyncServerFriendCandidacy();
				}
			}, true );
		} );

		return true;
	}

	//-------------------------------------------------
	// START_CAMPAIGNの送信
	//-------------------------------------------------

	private void CreateSyncServerGetBanner()
	{
		// The banner request carries an empty pack. Its success callback starts LoadWait, which
		// moves to the campaign list only after loading finishes.
		JSONPack pack = new JSONPack();
		
		// 通信結果を受け取るためにセット
		CProtocolMgr.RegCallBack( E_PROTO.START_CAMPAIGN, new CProtocolMgr.CallBackProtocol( this.CB_START_CAMPAIGN_S ), new CProtocolMgr.CallBackProtocol( this.CB_START_CAMPAIGN_F ) );
		
		// 各通信の前に呼び出されるようにしなければならない
		CProtocolMgr.Send( E_PROTO.START_CAMPAIGN, pack );
		
		// 画面マスク
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth( 200 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
	}
	
	// 読み込み待ち
	IEnumerator LoadWait()
	{
		// バナー
		CUIBannerStlLoader.Initialize();
		// For each campaign banner, marks its linked quests as unlocked. The banner then leads to
		// playable quests, and the images load before the list appears.
		for( int i = 0;i < this.campaignBannerIDList.Count; i++ )
		{
			CFixedBannerData bannerData = CGameData.GetFixedBannerData( this.campaignBannerIDList[i] );
			Global.Assert( bannerData != null );
			
			CFixedAreaData fixAreaData = CGameData.GetFixedAreaData( bannerData.LinkNo );
			Global.Assert( fixAreaData != null );
			// cond is 1 when the banner has any day limit (dayLimit other than 0xFF), otherwise 0.
			// A quest whose unlockCondition equals it is unlocked below.
			CGameData.UNLOCK_CONDITION cond = (CGameData.UNLOCK_CONDITION)( ( bannerData.dayLimit != 0xFF ) ? 1 : 0 );
			
			// Quest IDs start at 1. An area banner keeps only quests in that area, and a world
			// banner keeps quests whose area belongs to that world.
			for( int j=1; j<CGameData.GetFixedQuestDataNum(); j++ )
			{
				CFixedQuestData fixQuestData = CGameData.GetFixedQuestData(j);
				if( bannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.AREA )
				{
					if( ( fixQuestData.areaID != bannerData.LinkNo ) )
					{
						continue;
					}
				}
				else if( bannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD )
				{
					// Quests with area 0 are skipped before the area lookup, so a world banner
					// never asks for area 0's data.
					if( ( fixQuestData.areaID == 0 ) )
					{
						continue;
					}
					
					if( ( bannerData.LinkNo != CGameData.GetFixedAreaData(fixQuestData.areaID).worldID ) )
					{
						continue;
					}
				}

				// Every start-time entry (from index 1) for this quest is checked. One whose start
				// time has passed unlocks the quest, and the reply rank is lifted from LOCKED.
				for( int k=1; k<CGameData.GetFixedQuestStartTimeDataNum(); k++ )
				{
					CFixedQuestStartTimeData pFixQuestStartTimeData = CGameData.GetFixedQuestStartTimeData(k);
					if( pFixQuestStartTimeData == null )
					{
						Global.Assert( false );
					}
					else if( ( (int)pFixQuestStartTimeData.QuestID == j ) )
					{
						if( STimeStamp.Parse( pFixQuestStartTimeData.StartTime ) <= CGameData.GetCurrentTime() )
						{
							CQuestData questData = CGameData.GetQuestData( j );
							questData.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
							if( questData.GetReplyClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED )
							{
								questData.SetReplyClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
							}
						}
					}
				}
				// This check is separate from the start times above, so a quest can be unlocked by
				// either rule.
				if( fixQuestData.unlockCondition == cond )
				{
					// 解放日時から解放されるクエストの表示
					CQuestData questData = CGameData.GetQuestData( j );
					questData.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
					if( questData.GetReplyClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED )
					{
						questData.SetReplyClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
					}
				}
			}
		}
		
		// Polls the banner loader once per frame until it reports done.
		while( CUIBannerStlLoader.Load( this.campaignBannerIDList ) )
		{
			yield return( null );
		}
		
		// 終了
		// キャラクター終了待ち
		yield return( null );
		// The character face loads queued in Create must also finish before the campaign list
		// opens.
		while( CUICharacterStlLoader.Load() )
		{
			yield return( null );
		}
		
		// キャンペーン選択はここから読み込んでる扱い
		
		yield return( null );
		
		// 終わったら次へ
		this.TransitionsState( (int)STATE.CAMPAIGN_LIST );
		
		// The state change happens on the frame before this last yield, and the coroutine ends
		// after it.
		yield return( null );
	}

	/// <summary>
	/// Rebuilds the banner ID list from TOP_BANNER and starts LoadWait. The mask is cleared here,
	/// so it is off while the banners load.
	/// </summary>
	protected bool CB_START_CAMPAIGN_S( E_PROTO _proto, object _param )
	{
		Debug.Log( "START_CAMPAIGN:Success" );
		CUIScreenMask.SetActive( false );
		
		S_RECV_START_CAMPAIGN_DATA recv = _param as S_RECV_START_CAMPAIGN_DATA;
		
		// バナーIDリストを作成
		this.campaignBannerIDList.Clear();
		// Clearing first means a retried or repeated fetch replaces the list rather than adding to
		// it.
		Array.ForEach( recv.TOP_BANNER, ( int id ) => {
			this.campaignBannerIDList.Add( id );
		});
		
		// 読み込み開始
		this.StartCoroutine( this.LoadWait() );
		
		return true;
	}
	
	/// <summary>
	/// Same retry-or-title handling. A retry calls CreateSyncServerGetBanner again, which sends the
	/// request and sets the mask.
	/// </summary>
	protected bool CB_START_CAMPAIGN_F( E_PROTO _proto, object _param )
	{
		Debug.Log( "START_CAMPAIGN:Failure" );
		CUIScreenMask.SetActive( false );
		
		bool   isCritical = false;
		string errorMsg = string.Empty;
		if( _param == null )
		{
			errorMsg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			isCritical = false;
		}
		else
		{
			S_RECV_START_CAMPAIGN_DATA Data = _param as S_RECV_START_CAMPAIGN_DATA;
			
			int protoErrorID = 49;
			int resultID     = Data.PROTO_RESULT;
			
			errorMsg = WebUtil.GetErrorString( protoErrorID, resultID );
			isCritical = true; //タイトルへ
		}
		
		this.serverDialogOK.OpenDialog(errorMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
		                               {
			this.serverDialogOK.CloseDialog( () =>
			                                {
				// 実行関数実行
				if( isCritical )
				{
					CSingleton<CMainMenuManager>.Instance.ReturnTitle();
				}
				else
				{
					// 通信ミスなどは、再度バナー取得を試みる
					this.CreateSyncServerGetBanner();
				}
			}, true );
		} );

		
		return true;
	}

	//------------------------------
	// EventSceneへ
	//------------------------------
	private void DoStartQuest()
	{
		// イベント設定値が一定未満の場合は、LPを減らさない
		if( CGameData.GetEventData().GetValue( 3 ) >= 240 )
		{
			// LPを減らす(減りすぎた場合は0にする)
			CFixedQuestData fixQuestData = CGameData.GetFixedQuestData( CGameData.GetSelectedQuestID() );
			// The LP cost depends on the reverse mode recorded at quest selection.
			int lpcost	= fixQuestData.GetLPCostAdjusted( CGameData.IsExtendedQuestMode() );
			// Negative results are clamped to 0 before the byte cast. For example, LP 10 with cost
			// 15 gives -5, which is stored as 0.
			int lp		= CGameData.GetPlayerData().GetLP() - lpcost;
			if( lp < 0 )
			{
				lp = 0;
			}
			// The value is cast to byte, so anything above 255 would not fit.
			CGameData.GetPlayerData().SetLP( (byte)lp );
		}
		
		// クエストスタートしたのでクエストデータのクリアーランクが解放済みならば未クリアにする
		CQuestData questData = CGameData.GetQuestData( CGameData.GetSelectedQuestID() );
		// A first start turns UNLOCKED into UNCLEARED. A reverse start of a CLEARED quest turns it
		// into HARD_UNCLEARED. Other ranks are left unchanged, and the reply rank below follows
		// the same rule.
		if( questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED )
		{
			questData.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED );
		}
		else if( CGameData.IsExtendedQuestMode() &&
		         questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED )
		{
			questData.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_UNCLEARED );
		}

		if( questData.GetReplyClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED )
		{
			questData.SetReplyClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED );
		}
		else if( CGameData.IsExtendedQuestMode() &&
		         questData.GetReplyClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED )
		{
			questData.SetReplyClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_UNCLEARED );
		}
		
		CFriendData assistFriendData = CGameData.GetAssistFriendData();
		
		// Without an assist friend there are no gacha points and no friend is marked invalid.
		if( assistFriendData != null )
		{
			// 助っ人のフレンド状態により、ガチャポイントの獲得ポイントを変える
			int parameterID = ( assistFriendData.GetState( CFriendData.E_STATUS_FLAG.FRIEND ) )
								? 14
									: 13;
			// Parameter 14 is used when the friend flag is set, otherwise 13. Its intValue is cast
			// to uint and added to the gacha points.
			CGameData.GetPlayerData().AddGachaPoint( (uint)( CGameData.GetFixedParameterData( parameterID ).intValue ) );
			
			// 助っ人の情報は、次のクエストで使わない予定でセット
			CGameData.AddInvalidFriend( assistFriendData.GetFriendID() );
		}
		
		//エピソード再生シーン
		this.Invoke( "DoNextScene", 0.5f );
	}

	/// <summary>
	/// Called by name through Invoke half a second after DoStartQuest. Renaming this method without
	/// changing that string stops the scene change with no compile error.
	/// </summary>
	private void DoNextScene()
	{
		// ここで消去しないとクエスト開始失敗の場合に消えてしまう
		CGameData.NextReserveFriendListID();
		
		//スタート時は、クエスト用のフラグをFalseにしてみる
		CGameData.SetSubjugateQuest( false );
		
		// The trigger is set before LoadScene, so the event scene reads QUEST_START when it
		// starts.
		CEventScene.Trigger = EVENT.TRIGGER_TYPE.QUEST_START;
		// EndMainMenu is passed as a callback to LoadScene rather than called here, so the main
		// menu stays up until LoadScene runs the callback.
		CSceneManager.Instance.LoadScene( CSceneManager.SCENE.EVENT, ( ) => { CSingleton<CMainMenuManager>.Instance.EndMainMenu(); }, null, false );
	}
}
