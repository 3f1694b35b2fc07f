/*
 * Runs the mixing scene as a state machine whose state and selections live in static fields, so
 * they outlast one instance of the component. Awake sets up shared systems, message data and the
 * four material lists. Start lays out the top menu and enters the sync-connecting state. Update
 * then dispatches each frame to the handler chosen by State. SetState hides the top menu and does
 * the entry work for the new state, such as resetting selections, opening a dialog or sending a
 * server request, and decides whether the main command bar is active. SendProtocol packs the
 * current selections into one reused send structure before sending, and the dialog helpers build a
 * panel only while m_UIDialog is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MIX
{
public partial class CMix : MonoBehaviour
{
public const int ITEM_LIST_SELECT_MAX = 10;		/**<アイテムリストの表示数 */
/// <summary>
/// These defaults are the neutral value in SetBonusIcon: a sell-price parameter below 100 or an
/// experience parameter above 100 turns a bonus mark on.
/// </summary>
public const int DEFAULT_SALE_COEF = 100;		/**<デフォルトの係数　売却 */
public const int DEFAULT_QU_GAME_MONEY_COEF = 100;		/**<デフォルトの係数　QUゲーム内通貨 */
public const int DEFAULT_QU_EXP_COEF = 100;		/**<デフォルトの係数　QU経験値 */
public const int DEFAULT_POT_KIND = 0;			/**<デフォルト釜 */
/// <summary>
/// Sets the length of both QU material arrays, so at most this many QU material slots can be
/// recorded.
/// </summary>
public const int QUALITY_UP_MATERIAL_MAX = 10;	/**<QU素材の最大数 */
public const int LIMIT_BREAK_ITEM_ID = 754;		/**< 格上げアイテムのID */

	CUIUtl.CUIMsgDialogOK m_MsgDialogOK = new CUIUtl.CUIMsgDialogOK();
	
	private const EVENT.ID MIX_PLAYABLE_TUTORIAL_ID = EVENT.ID.TT01_070;		/**<プレイアブル用調合チュートリアル */
	private const EVENT.ID QU_TUTORIAL_ID = EVENT.ID.TT01_260;					/**<QUチュートリアル */

	public CEventManager m_EventManager;
	/// <summary>
	/// Set by OnApplicationQuit so that OnDestroy skips stopping sounds and tearing down the
	/// character loader when the whole application is closing rather than leaving the scene.
	/// </summary>
	private bool m_bApplicationQuit = false;

	private bool m_bDestroyUIParts = false;

	private CUIMixMenu m_UIMenuList = null;
	private CUIMixQualityUp m_UIQualityUp = null;
	private CUIMixRecipeList	m_UIRecipeList = null;
	private CUIMixCategoryList m_UICategoryList = null;
	private CUIMixItemList m_UIItemList = null;
	private CUIMixResult m_UIResultParts = null;
	private CUIMixPropertyList m_UIPropertyList = null;
	private CUIMixRecipeBookList m_UIRecipeBookList = null;
	private CUIItemInformation m_UIItemInformation = null;
	private CUISkillCardInformation m_UISkiiCardInfomation = null;
	private CUIDressUpInformation m_UIDressUpInfomation = null;
	/// <summary>
	/// Null means no message dialog is open; IsDispMsgDialog and every dialog helper test this
	/// field.
	/// </summary>
	private CUIMsgDialog_Panel m_UIDialog = null;
	/// <summary>
	/// True when the open dialog was built with a single OK button, and false for the yes/no and
	/// extension dialogs.
	/// </summary>
	private bool	m_bOKDialod = false;

	private GameObject	m_TopMenuObject = null;

	//	Server
	private SERVER_TYPE		m_ServerType = SERVER_TYPE.NUM;		//	接続中サーバー
	/// <summary>
	/// Reused for every send; SendProtocol overwrites its fields on each call, but for TUTORIAL it
	/// writes only the type and pot ID, so the other fields keep what the previous send wrote.
	/// </summary>
	private S_SEND_MIX_DATA	m_SendData = new S_SEND_MIX_DATA();
	private S_RECV_MIX_DATA	m_RecvData = new S_RECV_MIX_DATA();

	//	このシーンで共通に使用するパラメータ
	private int		m_SelectNo = 0;						/**<選択アイテムリストのNO。アイテムリスト毎に初期化される */
	/// <summary>
	/// Reset to 0 and false by ClearParam and again each time CATEGORY_SELECT is entered.
	/// </summary>
	private int		m_CostumeID			 = 0;			/**<継承する着せ替え装備ID */
	private bool	m_bInheritanceCostume = false;		/**<着せ替え継承をするか？ */

	/// <summary>
	/// Set back to WAIT by SendProtocol each time a request goes out.
	/// </summary>
	private SERVER_STATE	m_ServerState = SERVER_STATE.WAIT;

	private bool	m_bLockItemList = false;

	/// <summary>
	/// Static, so the value survives the component and is not reset by ClearParam; Start moves it
	/// to MIX_DATA_SYNC_CONNECTING no matter what it held.
	/// </summary>
	private static STATE m_sState = STATE.TOP_MENU;
	/// <summary>
	/// Reset to 1 by ClearParam and on entering NUM_SELECT; SendProtocol sends it cast to byte.
	/// </summary>
	private static int m_sCreateNum = 1;				/**<作成数 */
	private static int m_sRecipeID = 0;					/**<レシピID */
	/// <summary>
	/// Sent as the pot ID for every request except TUTORIAL, which forces 0.
	/// </summary>
	private static int m_sPotNo = 0;					/**<釜No(0：通常,1：プレイアブル用　1は無くなったため0) */
	private static int m_sMaxCreateNum = 0;				/**<最大作成数 */
	private static int m_sSelectCategoryNo = 0;			/**<選択カテゴリーNo */
	/// <summary>
	/// Not reset by ClearParam, so it keeps its value across visits to the scene, as do
	/// bOpenSecondWindow and the two NotMake fields.
	/// </summary>
	private static EVENT.ID m_sEventID = EVENT.ID.INVALID;	/**<イベント用 */
	private static ulong m_ConfirmContainerID = 0;		/**<確認中のアイテム情報のコンテナID */

	private static bool m_bOpenSecondWindow = false;	/**<調合屋2から開かれたか？ */

	private static MSG_ID m_NotMakeMsgID = MSG_ID.MIX_RECIPE_INFO_0;		/**<アイテム作成不可の装備品のメッセージID */
	private static ushort m_NotMakeItemID = 0;				/**<アイテム作成不可の装備品のアイテムID */

	/**
	 * 素材リスト
	 */
	private static List<ulong>[] m_sMaterialList =new List<ulong>[4];
	/**
	 * プロパティリスト
	 */
	private static List<ushort> m_sPropertyList = new List<ushort>();
	/**
	 * 売却リスト
	 */
	private static List<ulong> m_sSaleList = new List<ulong>();
	/**
	 * プロパティボーナスアイテム一覧
	 */
	public static readonly ushort[] sPropertyBonusItemTbl = { 719 /**< 金のカケラ */};

	/**<QU作成時のベースアイテムのコンテナID */
	static private ulong m_sBaseContainerID = 0;
	/**<QU作成アイテムのプロパティボーナス有無 */
	static private bool m_bQUPropertyBonus = false;
	/**<QU作成時の素材アイテムのコンテナID */
	static private ulong[] m_sQUMaterialContainerID = new ulong[QUALITY_UP_MATERIAL_MAX];
	/**<QU作成時の素材アイテムのコンテナIDの有効フラグ */
	static private bool[] m_sbQUMaterialContainerValid = new bool[QUALITY_UP_MATERIAL_MAX];
	/**<QU作成時の選択素材アイテムのNO */
	static private int m_sQUMateiralSelectNo = 0;

	private TUTORIAL_TYPE m_TutorialType = TUTORIAL_TYPE.NONE;			/**<チュートリアルタイプ */
	private TUTORIAL_STEP m_TutorialStep = TUTORIAL_STEP.NONE;			/**<チュートリアルステップ */
	/// <summary>
	/// Static like the selections, so this flag is not tied to one instance of the scene.
	/// </summary>
	private static bool m_bTutorial = false;

	/// <summary>
	/// Writing State directly changes the value without SetState's entry work, so no menu hiding,
	/// no selection reset and no request sending happens.
	/// </summary>
	public static STATE State {
		get { return m_sState; }
		set { m_sState = value; }
	}

	/**<作成数 */
	public static int CreateNum {
		get { return m_sCreateNum; }
		set { m_sCreateNum = value; }
	}

	/**<レシピID */
	public static int RecipeID {
		get { return m_sRecipeID; }
		set {
			m_sRecipeID = value;
		}
	}

	/// <summary>
	/// Returns 0 instead of looking up the fixed recipe data whenever RecipeID fails
	/// CGameData.IsRecipeIDValid, so no lookup is made for an invalid recipe ID.
	/// </summary>
	public static int GetItemID()
	{
		if ( !CGameData.IsRecipeIDValid( RecipeID ) ) {
			return 0;
		}
		return CGameData.GetFixedRecipeData( RecipeID ).itemID;
	}

	/**<釜No(0：通常,1：プレイアブル用) */
	public static int PotNo {
		get { return m_sPotNo; }
		set { m_sPotNo = value; }
	}

	/**<最大作成数 */
	public static int MaxCreateNum {
		get { return m_sMaxCreateNum; }
		set { m_sMaxCreateNum = value; }
	}

	/**<選択カテゴリーNo */
	public static int SelectCategoryNo {
		get { return m_sSelectCategoryNo; }
		set { m_sSelectCategoryNo = value; }
	}

	public static EVENT.ID EventID {
		get { return m_sEventID; }
		set { m_sEventID = value; }
	}

	/**<確認中のアイテム情報のコンテナID */
	public static ulong ConfirmContainerID {
		get { return m_ConfirmContainerID; }
		set { m_ConfirmContainerID = value; }
	}

	public static bool bOpenSecondWindow
	{
		get { return m_bOpenSecondWindow; }
		set { m_bOpenSecondWindow = value; }
	}

	public static MSG_ID NotMakeMsgID
	{
		get { return m_NotMakeMsgID; }
		set { m_NotMakeMsgID = value; }
	}

	public static ushort NotMakeItemID
	{
		get { return m_NotMakeItemID; }
		set { m_NotMakeItemID = value; }
	}

	/**
	 * 素材リストを返す
	 * @param materialNo 素材No
	 */
	public static List<ulong> GetMaterialList(int materialNo)
	{
		// The four slot lists exist only after Awake has created them; before that every entry of
		// the array is null.
		Global.Assert(materialNo < 4);
		return m_sMaterialList[materialNo];
	}

	/**
	 * 全ての素材リストを返す
	 */
	public static List<ulong> GetAllMaterialList()
	{
		// Flattens the slots in order 0 to 3 into a new list; for example, slot 0 holding {5} and
		// slot 2 holding {7, 8} give {5, 7, 8}, and changing the result leaves the slots
		// untouched.
		List<ulong> resultList = new List<ulong>();
		for (int i = 0; i < 4; ++i)
		{
			foreach (var value in m_sMaterialList[i])
			{
				resultList.Add(value);
			}
		}
		return resultList;
	}

	/**
	 * 全ての素材をクリア
	 */
	public static void ClearMaterialAll()
	{
		// Needs the lists from Awake, because the array entries are null until then.
		for (int i = 0; i < 4;++i) {
			m_sMaterialList[i].Clear();
		}
	}

	/**
	 * 素材をクリア
	 * @param materialNo 素材No
	 */
	public static void ClearMaterial(int materialNo)
	{
		Global.Assert(materialNo < 4);
		m_sMaterialList[materialNo].Clear();
	}

	/**
	 * 素材を追加
	 * @param materialNo 素材No
	 * @param containerNo 追加する素材のコンテナNo
	 */
	public static void AddMaterial(int materialNo, ulong containerNo)
	{
		Global.Assert(materialNo < 4);
		// List.Add accepts duplicates, so adding the same container twice records it twice.
		m_sMaterialList[materialNo].Add(containerNo);
	}

	/**
	 * 素材を返す
	 * @param materialNo 素材No
	 * @param index インデックス
	 */
	public static ulong GetMaterial(int materialNo, int index)
	{
		Global.Assert(materialNo < 4);
		Global.Assert(index < m_sMaterialList[materialNo].Count);
		return m_sMaterialList[materialNo][index];
	}

	/**
	 * 素材数を返す
	 * @param materialNo 素材No
	 * @return 素材数
	 */
	public static int GetMaterialNum(int materialNo)
	{
		Global.Assert(materialNo < 4);
		return m_sMaterialList[materialNo].Count;
	}

	public static void AddProperty(ushort propertyID)
	{
		// Properties are kept in the order they are added, and SendProtocol copies them in that
		// order.
		m_sPropertyList.Add(propertyID);
	}

	public static ushort GetProperty(int listNo)
	{
		Global.Assert(listNo < m_sPropertyList.Count);
		return m_sPropertyList[listNo];
	}

	public static List<ushort> GetPropertyList()
	{
		// Returns the live list rather than a copy, so a caller's changes alter what SendProtocol
		// later sends; GetSaleItemList behaves the same way.
		return m_sPropertyList;
	}

	public static void ClearProperty()
	{
		m_sPropertyList.Clear();
	}

	public static List<ulong> GetSaleItemList()
	{
		return m_sSaleList;
	}

	public static void ClearSaleItem()
	{
		m_sSaleList.Clear();
	}

	public static void AddSaleItem(ulong containerID)
	{
		m_sSaleList.Add(containerID);
	}

	/// <summary>
	/// Shared systems are initialized only while CSystem reports that it is uninitialized, so
	/// entering this scene after they were set up elsewhere does not reset them.
	/// </summary>
	void Awake()
	{
		// シングルトン生成
		if (!CSystem.IsInitialized())
		{
			CSystem.Initialize();
			CAssetBundleURLManager.Initialize();
			CGameData.Initialize();
		}

		// メインメニュー起動
		CSingleton<CMainMenuManager>.Instance.StartMainMenuMM();
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
		CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfo(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( true );
		// Pro版じゃなかったら、LoadSceneを生成
		if ( !Global.HasProLicense() ) {
			CSingleton<CMainMenuManager>.Instance.SetupLoadScene();
		}

		// 素材リストの初期化
		for(int i=0;i<4;++i){
			// Each Awake replaces the slot lists with new empty ones, so lists obtained from an
			// earlier instance no longer reach the static array.
			m_sMaterialList[i] = new List<ulong>();
		}

		CMessageManager.Load(MSG_DATA_TYPE.SYSTEM);
		CMessageManager.Load(MSG_DATA_TYPE.MIX);
		CMessageManager.Load(MSG_DATA_TYPE.CAGETORY);

		m_EventManager = new CEventManager();
		m_EventManager.Init();

		CUICharacterStlLoader.Initialize(CUICharaStlManager.TYPE.FACE_1024x1024);
		CUICharacterStlLoader.Add(CUICharaStlManager.TYPE.FACE_1024x1024,1);

		// Must follow the list creation above, because ClearParam calls ClearMaterialAll, which
		// needs non-null lists.
		ClearParam();
	}
	
	// Use this for initialization
	void Start () 
	{
		//メニューボタンの位置調整
		m_TopMenuObject = GameObject.Find("TopMenu");
		// Places the side buttons 60 units inside each screen edge; for example, a scaled width of
		// 1136 gives a half-width of 568, so BtnBaseR sits at 508 and BtnBaseL at -508.
		float magnification = Global.MagnificationToStandardClamp();
		float screenWidth = Global.ScreenSize.x * magnification;
		float screenWidthHalf = screenWidth * 0.5f;
		m_TopMenuObject.transform.FindChild("BtnBaseR").SetLocalPosX(screenWidthHalf - 60f);
		m_TopMenuObject.transform.FindChild("BtnBaseL").SetLocalPosX(-(screenWidthHalf - 60f));
		// The top menu starts hidden, and SetState hides it again on every change to a state other
		// than EXIT.
		m_TopMenuObject.SetActive(false);

		// Entering this state makes SetState send the SYNC request at once through SendProtocol.
		SetState(STATE.MIX_DATA_SYNC_CONNECTING);

		// 昔はレシピ箱追加があったため、5〜8ボタンは非表示になりました'13/03/27
		m_TopMenuObject.transform.FindChild( "Menu_5" ).gameObject.SetActive(false);
		m_TopMenuObject.transform.FindChild( "Menu_6" ).gameObject.SetActive(false);
		m_TopMenuObject.transform.FindChild( "Menu_7" ).gameObject.SetActive(false);
		m_TopMenuObject.transform.FindChild( "Menu_8" ).gameObject.SetActive(false);
		// Needs m_TopMenuObject, which the Find call above must have located.
		SetBonusIcon( true );

		// BGM
		CSoundManager.Instance.PlayBGM(BGM_ID.KOBO, 0.3f);

		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MIX_START));
	}

	//　シーン終了
	void OnDestroy(){
		// Skipped on application quit, when the scene is torn down as the process ends.
		if ( !m_bApplicationQuit ) {
			// SEの無限ループの停止
			CSoundManager.Instance.StopLoopSE();

			CUICharacterStlLoader.Terminate(CUICharaStlManager.TYPE.FACE_1024x1024);
		}
	}

	void OnApplicationQuit(){
		m_bApplicationQuit = true;
	}

	private void ClearParam()
	{
		// 共通に使用するパラメータ
		m_CostumeID			=	0;
		m_bInheritanceCostume	=	false;

		CreateNum = 1;
		RecipeID = 0;
		PotNo = 0;
		MaxCreateNum = 0;
		SelectCategoryNo = 0;
		ConfirmContainerID = 0;
		ClearMaterialAll();
		ClearProperty();
		ClearSaleItem();
		ClearQualityUpParam();
	}
	// Update is called once per frame
	public void Update () 
	{
		// The character loader advances every frame whatever the state, before the tutorial and
		// state handlers run.
		CUICharacterStlLoader.Load();

		// In a tutorial the tutorial step runs first, and then the normal state handler runs in
		// the same frame.
		if( IsTutorial() ){
			Update_Tutorial();
		}

		// RECIPE_SELECT, RECIPE_SELECT_DLG and RECIPE share Update_RecipeList, and MIX_START,
		// RESULT and QUALITY_UP_RESULT share Update_Result; the connecting states other than
		// WAIT_CONNECTING have no case and do nothing per frame here.
		switch (State)
		{
		case STATE.TOP_MENU:
			Update_TopMenu();
			break ;

		case STATE.RECIPE_SELECT:
			Update_RecipeList();
			break;
		case STATE.RECIPE_SELECT_DLG:
			Update_RecipeList();
			break;
		case STATE.NUM_SELECT:
			Update_NumSelect();
			break;
		case STATE.CATEGORY_SELECT:
			Update_CategorySelect();
			break;
		case STATE.MATERIAL_SELECT:
			Update_MaterialSelect();
			break;
		case STATE.PROPERTY_SELECT:
			Update_PropertySelect();
			break;
		case STATE.MIX_START:
			Update_Result();
			break;
		case STATE.RESULT:
			Update_Result();
			break;
		case STATE.ITEM_CONFIRM:
			Update_ItemConfirm();
			break;
		case STATE.QUALITY_UP_BASE:
			Update_QUBaseSelect();
			break;
		case STATE.QUALITY_UP:
			Update_QualityUp();
			break;
		case STATE.QUALITY_UP_MATERIAL:
			Update_QUMaterialSelect();
			break;
		case STATE.QU_PROPERTY_SELECT:
			Udpate_QUPropertySelect();
			break;
		case STATE.QUALITY_UP_RESULT:
			Update_Result();
			break;
		case STATE.SALE:
			Update_Sale();
			break;
		case STATE.BUY_RECIPE_BOOK:
			Update_BuyRecipeBook();
			break;
		case STATE.RECIPE:
			Update_RecipeList();
			break;
		case STATE.ITEM_LIST:
			Update_ItemList();
			break;
		case STATE.EVENT:
			Update_Event();
			break;
		case STATE.EVENT_WAIT:
			Update_EventWait();
			break;
		case STATE.EXIT:
			break;
		case STATE.WAIT_CONNECTING:
			// 通信が終わるのを待つ
			if ( !CProtocolMgr.Instance.IsConnecting() ) {
				SetState( STATE.TUTORIAL_CONNECTING );
			}
			break;
		}
	}
	
	/// <summary>
	/// The entry work runs on every call, even when newState equals the current state, so repeating
	/// a connecting state sends its request again.
	/// </summary>
	private void SetState(STATE newState)	
	{
		STATE prevState = m_sState;
		m_sState = newState;

		// EXIT leaves the top menu's visibility as it was; every other state hides it first.
		if (newState != STATE.EXIT)
		{
			SetDispAll(false);
		}

		// The command bar ends active only for TOP_MENU outside a tutorial, or for EXIT when the
		// previous state was neither RECIPE_SELECT nor RECIPE.
		bool bActiveCommand = false;

		switch (m_sState)
		{
		case STATE.TOP_MENU:
		{
			//レシピ数の算出
			int num = 0;
			// Counts recipe books in the LOCKED state; the badge shows for a count of 1 or more,
			// capped at 99, so 120 shows as 99 and 0 hides the badge.
			for(int i = 0; i < CGameData.GetRecipeBookDataNum(); ++i ){
				if( CGameData.GetRecipeBookData(i).GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.LOCKED ){
					num++;
				}
			}
			//レシピ数表示
			GameObject batchIcon = m_TopMenuObject.transform.FindChild("Menu_3").transform.FindChild("Batch").gameObject;
			batchIcon.SetActive((1 <= num) ? true : false);
			if (batchIcon.activeSelf) {
				num = Mathf.Min( num, 99 );
				batchIcon.transform.FindChild("Num").GetComponent<UILabel>().text = num.ToString();
			}

			//釜切替の表示
			bool bEnabledPotArrow = (1 < CGameData.GetMixDataPossessionNum()) ? true : false;
			bEnabledPotArrow = IsTutorial() ? false : bEnabledPotArrow;
			m_TopMenuObject.transform.FindChild( "PotArrow" ).gameObject.SetActive(bEnabledPotArrow);

			//メニューボタンのクリックID設定
			for(int i = 0; i < 9; ++i){
				// Menu_0 through Menu_8 get click IDs 1017 through 1025, one per button in index
				// order.
				m_TopMenuObject.transform.FindChild( "Menu_" + i ).GetComponent<CUIOnClick>().userId = (1017 + i);
			}

			if( IsTutorial() == false ){
				bActiveCommand = true;
			}
			break;
		}
		case STATE.NUM_SELECT:
			// The count resets to 1 before the dialog opens, which needs m_UIRecipeList to be set.
			CreateNum = 1;
			m_UIRecipeList.OpenNumSelectDialog();
			break;
		case STATE.CATEGORY_SELECT:
			// Clears property picks and costume inheritance for a new selection, but keeps the
			// chosen materials.
			ClearProperty();
			m_CostumeID			=	0;
			m_bInheritanceCostume	=	false;
			break;
		case STATE.QUALITY_UP_BASE:
			// Starting a new QU base selection wipes all earlier QU choices.
			ClearQualityUpParam();
			break;
		case STATE.QUALITY_UP:
			ClearProperty();
			// The bonus flag is cleared on entering QUALITY_UP and set on entering
			// QU_PROPERTY_SELECT, so the path the player took decides it.
			QUPropertyBonus = false;
			break;
		case STATE.QU_PROPERTY_SELECT:
			QUPropertyBonus = true;
			break;
		case STATE.MIX_START:
		case STATE.RESULT:
		case STATE.QUALITY_UP_RESULT:
			break;
		case STATE.MIX_DATA_SYNC_CONNECTING:
			// Each connecting state sends its matching request on entry; the reply is handled by
			// CB_MIX_SUCCESS or CB_MIX_FAILURE, which SendProtocol registers.
			SendProtocol( SERVER_TYPE.SYNC );
			break;
		case STATE.MIX_START_CONNECTING:
			SendProtocol( SERVER_TYPE.MIX_START );
			break;
		case STATE.MIX_START_COSTUME_CONNECTING:
			SendProtocol( SERVER_TYPE.MIX_START_COSTUME );
			break;
		case STATE.MIX_COMPLETE_CONNECTING:
			SendProtocol( SERVER_TYPE.MIX_COMPLETE );
			break;
		case STATE.MIX_RIGHT_NOW_CONNECTING:
			SendProtocol( SERVER_TYPE.MIX_RIGHT_NOW );
			break;
		case STATE.MIX_CANCEL_CONNECTING:
			SendProtocol( SERVER_TYPE.MIX_CANCEL );
			break;
		case STATE.QUALITY_UP_CONNECTING:
			SendProtocol( SERVER_TYPE.QUALITY_UP );
			break;
		case STATE.QUALITY_UP_BONUS_CONNECTING:
			SendProtocol( SERVER_TYPE.QUALITY_UP_BONUS );
			break;
		case STATE.SALE_CONNECTING:
			SendProtocol( SERVER_TYPE.SALE );
			break;
		case STATE.RECIPE_BOOK_CONNECTING:
			SendProtocol( SERVER_TYPE.RECIPE_BOOK );
			break;
		case STATE.TUTORIAL_CONNECTING:
			SendProtocol( SERVER_TYPE.TUTORIAL );
			break;
		case STATE.LOCK_CONNECTING:
			// The lock request goes through its own sender instead of SendProtocol.
			SendProtocolLock();
			break;
		case STATE.EXIT:
			if( prevState != STATE.RECIPE_SELECT && prevState != STATE.RECIPE ){
				bActiveCommand = true;
			}
			break;
		}

		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( bActiveCommand );
	}

	private bool IsSendProtocol()
	{
		// Returns false during a tutorial and true otherwise.
		if ( IsTutorial() ) {
			return false;
		}
		return true;
	}

	private void Cleanup()
	{
		// Unloads assets that are no longer referenced, then forces a garbage collection.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	private void SetBonusIcon( bool bDisp )
	{
		GameObject obj0 = m_TopMenuObject.transform.FindChild("Menu_0").gameObject.transform.FindChild("Bonus0").gameObject;
		if( obj0 == null ){
			Global.Assert(false);
			return;
		}
		GameObject obj1 = m_TopMenuObject.transform.FindChild("Menu_1").gameObject.transform.FindChild("Bonus1").gameObject;
		if( obj1 == null ){
			Global.Assert(false);
			return;
		}

		// The sale mark checks the sell-price parameter first: below 100 picks the price sprite,
		// and otherwise an experience coefficient above 100 picks the experience sprite. With a
		// price of 80 and experience of 150, the price sprite wins.
		if( bDisp ){
			//売却ボーナスマークの表示
			bool bBonus0 = false;
			if( CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.SELL_PRICE).intValue < DEFAULT_SALE_COEF ){
				obj0.GetComponent<UISprite>().spriteName = "06_font_sale_kyouka";
				bBonus0 = true;
			}else if( DEFAULT_SALE_COEF < CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_PARAMETER.MIX_SALE_EXP_COEF).intValue ){
				obj0.GetComponent<UISprite>().spriteName = "06_font_sale_exp";
				bBonus0 = true;
			}
			obj0.SetActive(bBonus0);

			//QU経験値ボーナスマークの表示
			int qu_exp_coef = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.POWERUP_GAINED_EXP).intValue;
			// The QU mark shows only while POWERUP_GAINED_EXP exceeds 100; at exactly 100 it stays
			// hidden.
			bool bBonus1 = (DEFAULT_QU_EXP_COEF < qu_exp_coef)? true : false;
			obj1.SetActive(bBonus1);	
		}
		else{
			// Passing false hides both marks without reading any parameters.
			obj0.SetActive(false);
			obj1.SetActive(false);	
		}
	}


	private void SetMsgDialogOK(CUIManager.UI_PARTS_ID partsID, string strMessage)
	{
		// If a dialog is already open, its message is kept and strMessage is ignored; only the
		// mask below is applied again.
		if(m_UIDialog == null){
			m_UIDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
			var desc = new CUIMsgDialog_Panel.Description().SetupDialogOK(partsID, 1001).Msg(strMessage);
			m_UIDialog.Create(desc);
			m_bOKDialod = true;
		}
		// A half-transparent black mask at depth 100 sits behind the dialog; the card and dress
		// panels use depth 139 to appear above it.
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetActiveColorMask( true );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
		CUIScreenMask.SetDepth( 100 );
	}

	private void SetMsgDialogOK(CUIManager.UI_PARTS_ID partsID, MSG_ID msgID)
	{
		SetMsgDialogOK(partsID, CMessageManager.GetMessage( msgID ));
	}

	private void SetMsgDialogYN(CUIManager.UI_PARTS_ID partsID, string strMessage, SE_ID yesSEID, bool isLegalDialog = false)
	{
		// Yes and No report click IDs 1012 and 1013 to partsID; Yes plays yesSEID and No always
		// plays CANCEL01.
		if(m_UIDialog == null){
			m_UIDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
			var desc = new CUIMsgDialog_Panel.Description().SetupDialogYesNo(partsID, 1012, 1013, yesSEID, SE_ID.CANCEL01).Msg(strMessage);
			// The legal variant adds extra setup on the same panel.
			if(isLegalDialog) {
				desc.SetupLegalDialog(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL);
			}
			m_UIDialog.Create(desc);
			m_bOKDialod = false;
		}

		// BG
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetActiveColorMask( true );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
		CUIScreenMask.SetDepth( 100 );
	}

	private void SetMsgDialogYN(CUIManager.UI_PARTS_ID partsID, string strMessage)
	{
		SetMsgDialogYN(partsID, strMessage, SE_ID.DECIDE, false);
	}

	private void SetMsgLegalDialogYN(CUIManager.UI_PARTS_ID partsID, string strMessage)
	{
		SetMsgDialogYN(partsID, strMessage, SE_ID.DECIDE, true);
	}

	private void SetMsgDialogYN(CUIManager.UI_PARTS_ID partsID, MSG_ID msgID)
	{
		SetMsgDialogYN( partsID, CMessageManager.GetMessage( msgID ) );
	}

	private void SetExtensionDialog(CUIManager.UI_PARTS_ID partsID)
	{
		if(m_UIDialog == null){
			m_UIDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
			// Uses a fixed layout and a fixed message, and its two buttons report the same 1012
			// and 1013 IDs as the yes/no dialog.
			var desc = new CUIMsgDialog_Panel.Description()
				.Size(new Vector2(1060.0f, 628.0f))
				.MsgPosition(new Vector2(0.0f, 70.0f))
				.MsgSize(new Vector2(900.0f, 400.0f))
				.MsgFontSize(60)
				.AddBtn(0, partsID, 1012, "90_btn_kakuchou_0", SE_ID.DECIDE)
				.AddBtn(1, partsID, 1013, "90_btn_return_l_0", SE_ID.CANCEL01)
				.BtnSize(new Vector2(300.0f, 144.0f))
				.BtnFontSize(60)
				.Msg(CMessageManager.GetMessage(MSG_ID.MIX_ATELIER_CONTENAFULL_NAR));
			m_UIDialog.Create(desc);
			m_bOKDialod = false;
		}

		// BG
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetActiveColorMask( true );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
		CUIScreenMask.SetDepth( 100 );
	}



	//メッセージダイアログを閉じる
	private void DestroyMsgDialog()
	{
		// With no dialog open, this only hides the mask.
		if(m_UIDialog != null){
			m_UIDialog.DestroyUIParts();
			m_UIDialog = null;
		}

		// BG
		CUIScreenMask.SetActive( false );
	}

	/**
	 * メッセージダイアログの表示中であるか？
	 * @return true:メッセージダイアログの表示中,false:メッセージダイアログの非表示中
	 */
	private bool IsDispMsgDialog() {
		return (m_UIDialog != null) ? true : false;
	}

	/**
	 * カード情報BODYの作成
	 */
	private void SetSkillCardInfo(CUIManager.UI_PARTS_ID partsID, int skillID)
	{
		// BG
		CUIScreenMask.SetActive(true);
		// A new panel is created on each call without checking m_UISkiiCardInfomation, and the
		// color mask is not switched on here, unlike in the dialog helpers.
		CUIScreenMask.SetDepth( 139 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
		m_UISkiiCardInfomation = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION) as CUISkillCardInformation;
		CUISkillCardInformation.Description desc = new CUISkillCardInformation.Description( skillID, partsID, 1004 );
		m_UISkiiCardInfomation.Create(desc);
	}

	/**
	 * 着せ替え情報の生成
	 */
	private void OpenDressUpInfo(CUIManager.UI_PARTS_ID partsID, int costumeID)
	{
		// BG
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetDepth( 139 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
		// Works like SetSkillCardInfo but for a costume, storing the panel in
		// m_UIDressUpInfomation.
		m_UIDressUpInfomation = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.DRESS_UP_INFORMATION) as CUIDressUpInformation;
		CUIDressUpInformation.Description desc = new CUIDressUpInformation.Description( costumeID, partsID, 1004 );
		m_UIDressUpInfomation.Create(desc);
	}

	private void CloseCardInfo()
	{
		// カードandドレス共に
		if(m_UISkiiCardInfomation != null){
			CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
			m_UISkiiCardInfomation.DestroyUIParts();
			m_UISkiiCardInfomation = null;
		}
		if(m_UIDressUpInfomation != null){
			CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
			m_UIDressUpInfomation.DestroyUIParts();
			m_UIDressUpInfomation = null;
		}
		CUIScreenMask.SetActive(false);
	}

	private bool IsDispCardInfo()
	{
		//カードandドレス共に表示していたら
		if(m_UISkiiCardInfomation != null || m_UIDressUpInfomation != null) {
			return true;
		}
		return false;
	}

	private void SetDispAll(bool bDisp)
	{

		// Does nothing until Start has found the top menu.
		if( m_TopMenuObject != null ){
			m_TopMenuObject.SetActive( bDisp );
		}
	}

	private void SendProtocol( SERVER_TYPE serverType )
	{
		// Types at or past NUM are ignored; NUM is also the initial value of m_ServerType.
		if( SERVER_TYPE.NUM <= serverType ){
			return;
		}
		m_ServerType = serverType;
		m_ServerState = SERVER_STATE.WAIT;
		ushort[] prop = new ushort[5];

		m_SendData.MIX_ALL_TYPE = (byte)serverType;
		// For every type but TUTORIAL, all fields are reset to defaults first, so each case below
		// sets only what differs.
		if( serverType != SERVER_TYPE.TUTORIAL ){
			m_SendData.MIX_ALL_POT_ID = (byte)PotNo;
			m_SendData.MIX_ALL_RECIPE_ID = 0;
			var material = new string[]{"0"};
			m_SendData.MIX_ALL_MATERIAL_ID = material;
			m_SendData.MIX_ALL_PROPERTY_ID = prop;
			m_SendData.MIX_ALL_CREATE_NUM = 1;
			m_SendData.MIX_ALL_BASE_ID = 0;
			m_SendData.MIX_ALL_BOOK_ID = 0;
		}
		switch( m_ServerType ){
		case SERVER_TYPE.SYNC:
			break;
		case SERVER_TYPE.MIX_START:
		case SERVER_TYPE.MIX_START_COSTUME:
			m_SendData.MIX_ALL_RECIPE_ID = (ushort)RecipeID;

			//素材IDを入れる
			List<ulong> material = GetAllMaterialList();
			m_SendData.MIX_ALL_MATERIAL_ID = new string[ material.Count ];
			for( int i=0; i<material.Count; i++ ){
				m_SendData.MIX_ALL_MATERIAL_ID[i] = material[i].ToString();
			}

			//プロパティIDを入れる
			for (int i = 0; i < m_sPropertyList.Count; ++i) {
				prop[i] = m_sPropertyList[i];
			}
			m_SendData.MIX_ALL_PROPERTY_ID = prop;

			// The cast keeps only the low 8 bits, so a count of 256 would be sent as 0.
			m_SendData.MIX_ALL_CREATE_NUM = (byte)CreateNum;
			break;
		case SERVER_TYPE.MIX_COMPLETE:
			break;
		case SERVER_TYPE.MIX_RIGHT_NOW:
			break;
		case SERVER_TYPE.MIX_CANCEL:
			break;
		case SERVER_TYPE.QUALITY_UP:
			// Sends the base container and the valid QU materials; prop stays all zeros for this
			// type.
			m_SendData.MIX_ALL_BASE_ID = BaseContainerID;

			//素材IDを入れる
			List<ulong> material2 = GetQUValidMaterialList();
			m_SendData.MIX_ALL_MATERIAL_ID = new string[material2.Count];
			for (int i = 0; i < material2.Count; i++) {
				m_SendData.MIX_ALL_MATERIAL_ID[i] = material2[i].ToString();
			}
			break;
		case SERVER_TYPE.QUALITY_UP_BONUS:
			// Same as QUALITY_UP but also sends the chosen properties.
			m_SendData.MIX_ALL_BASE_ID = BaseContainerID;

			//素材IDを入れる
			List<ulong> material1 = GetQUValidMaterialList();
			m_SendData.MIX_ALL_MATERIAL_ID = new string[material1.Count];
			for (int i = 0; i < material1.Count; i++) {
				m_SendData.MIX_ALL_MATERIAL_ID[i] = material1[i].ToString();
			}

			//プロパティIDを入れる
			for (int i = 0; i < m_sPropertyList.Count; ++i) {
				prop[i] = m_sPropertyList[i];
			}
			m_SendData.MIX_ALL_PROPERTY_ID = prop;
			break;
		case SERVER_TYPE.SALE:
			// Sale item container IDs are sent as decimal strings in list order; an empty list
			// sends an empty array.
			ulong[] material3 = GetSaleItemList().ToArray();
			Global.Assert(material3 != null, "Error!! 売却アイテムリストが不正です");
			m_SendData.MIX_ALL_MATERIAL_ID = new string[material3.Length];
			for (int i = 0; i < material3.Length; i++) {
				m_SendData.MIX_ALL_MATERIAL_ID[i] = material3[i].ToString();
			}
			break;
		case SERVER_TYPE.RECIPE_BOOK:
			// Reads the ID from m_UIRecipeBookList, so the recipe book list must exist when this
			// request goes out.
			m_SendData.MIX_ALL_BOOK_ID = (ushort)m_UIRecipeBookList.GetRecipeBookID();
			break;
		case SERVER_TYPE.TUTORIAL:
			// Only the type and a pot ID of 0 are set for the tutorial.
			m_SendData.MIX_ALL_POT_ID = 0;
			break;
		default:
			Global.Assert( false, "Error!! 調合サーバー通信タイプが不正です\n" );
			break;
		}

		// Callbacks are registered before Send so that the reply reaches CB_MIX_SUCCESS or
		// CB_MIX_FAILURE.
		CProtocolMgr.RegCallBack( E_PROTO.MIX, CB_MIX_SUCCESS, CB_MIX_FAILURE );
		CProtocolMgr.Send(E_PROTO.MIX, m_SendData);
	}
}
}
