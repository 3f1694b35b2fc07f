/*
 * Builds two debug button menus on the main menu from one prefab, each mapping a label to an
 * action, and runs those actions against the shared game data. Create must run first, since
 * SetPosition, GetActive and Destroy use the two instantiated objects. Most actions edit player,
 * quest, area or building data through CGameData, then refresh the main menu and, when MM_QUEST is
 * the current scene, the quest map. Two actions open a four-digit number entry dialog whose
 * buttons come back through OnClick with command IDs. The digits live in static fields, so they
 * persist between dialogs and across instances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mobage;

public class CUIMainMenuDebugMenu
{
	/// <summary>
	/// Vertical gap between the two menus: both Create and SetPosition place the second one 100
	/// units below the first.
	/// </summary>
	private const	float                           DEBUG_MENU_OFFSET_Y = -100.0f;

    private GameObject                              objDM;
	private GameObject								objDM2;
    /// <summary>
    /// Given to each dialog button along with its command ID; stays NUM until Create stores the
    /// real value.
    /// </summary>
    private CUIManager.UI_PARTS_ID                  partsID = CUIManager.UI_PARTS_ID.NUM;

	// 選択クエスト用
	private const	int								COM_SEL_QUEST_RETURN = 10000;
	/// <summary>
	/// Command IDs of the free quest select dialog's two buttons, checked in OnClick; they differ
	/// from the 2000x pair, so each ID matches exactly one branch.
	/// </summary>
	private const	int								COM_SEL_QUEST_GO = 10001;
	private			CUIMsgDialog_Panel				selectQuestDialog = null;
	/// <summary>
	/// One decimal digit each of the quest number chosen in the select dialog; static, so the last
	/// entry survives closing the dialog. The start values 0,0,0,1 mean quest 1.
	/// </summary>
	private static	int								selectQuestID_1000 = 0;
	private static	int								selectQuestID_100 = 0;
	private static	int								selectQuestID_10 = 0;
	private static	int								selectQuestID_1 = 1;

	// 指定クエストまで開く用
	private const	int								COM_SEL_QUEST_OPEN_RETURN = 20000;
	private const	int								COM_SEL_QUEST_OPEN_GO = 20001;
	private			CUIMsgDialog_Panel				selectQuestOpenDialog = null;
	/// <summary>
	/// Digits of the number for the open-up-to dialog, kept the same way as the select digits and
	/// also starting at 0,0,0,1.
	/// </summary>
	private static	int								selectQuestOpenID_1000 = 0;
	private static	int								selectQuestOpenID_100 = 0;
	private static	int								selectQuestOpenID_10 = 0;
	private static	int								selectQuestOpenID_1 = 1;

	private string GetSelectQuestNum(){
		// Leading newline, then the four digits separated by full-width spaces, e.g. digits
		// 0,0,5,7 give a new line and then 0 0 5 7; used as the dialog's initial message text
		// before its UIInput value is set.
		return "\n" + selectQuestID_1000+"　"+selectQuestID_100+"　"+selectQuestID_10+"　"+selectQuestID_1;
	}

	private string GetSelectQuestOpenNum(){
		return "\n" + selectQuestOpenID_1000+"　"+selectQuestOpenID_100+"　"+selectQuestOpenID_10+"　"+selectQuestOpenID_1;
	}
    
    // 生成
    public void Create(GameObject parent, CUIManager.UI_PARTS_ID partsID)
    {
        // Stored before any dialog can open, because both quest dialogs pass it to their buttons.
        this.partsID = partsID;

        // Both menus are cloned from this one prefab, which must carry a CUIDebugMenu component
        // and, for the second menu, a child named Label.
        GameObject  obj = Resources.Load("UI/DebugMenu") as GameObject;

		float x = 240.0f;
		float y = 700.0f;
		
		objDM = UnityEngine.Object.Instantiate( obj ) as GameObject;
        CUIUtl.SetChild( objDM, parent );
        objDM.transform.SetLocalPosXY(x, y);

        // Labels are the keys, so each must be unique; Dictionary.Add throws on a duplicate label.
        var dic = new Dictionary<string, Action>();
        dic.Add("全ｴﾘｱ･ｸｴｽﾄを開く", OpenAllAreaQuest);
		dic.Add("指定ｸｴｽﾄまで開く", OpenSelectQuest);
        dic.Add("全ｸｴｽﾄｸﾘｱ", ClearAllQuest);
		dic.Add("ｲﾍﾞﾝﾄﾃﾞﾊﾞｯｸﾞを開く", OpenEventDebug);
		// Each lambda binds a fixed slot number; slot 0 is used only by the Auto load entry.
		dic.Add("ﾃﾞﾊﾞｯｸﾞｾｰﾌﾞ1", () => SaveDebug(1));
		dic.Add("ﾃﾞﾊﾞｯｸﾞｾｰﾌﾞ2", () => SaveDebug(2));
		dic.Add("ﾃﾞﾊﾞｯｸﾞｾｰﾌﾞ3", () => SaveDebug(3));
		dic.Add("ﾃﾞﾊﾞｯｸﾞﾛｰﾄﾞ1", () => LoadDebug(1));
		dic.Add("ﾃﾞﾊﾞｯｸﾞﾛｰﾄﾞ2", () => LoadDebug(2));
		dic.Add("ﾃﾞﾊﾞｯｸﾞﾛｰﾄﾞ3", () => LoadDebug(3));
		dic.Add("ﾃﾞﾊﾞｯｸﾞﾛｰﾄﾞAuto", () => LoadDebug(0));
		dic.Add("ｸｴｽﾄﾌﾘｰ選択", SelectQuest);
		dic.Add("最大ｺﾝﾃﾅ=Max", SetContainerMax);
		dic.Add("最大ｺﾝﾃﾅ=0", () => CGameData.GetPlayerData().SetContainerCapacity(0));
        dic.Add("ﾌﾟﾚｲﾔｰﾗﾝｸ=MAX", SetPlayerRankMAX);
		dic.Add("ﾌﾟﾚｲﾔｰﾗﾝｸ=MAX-1", SetPlayerRankMAX_1);
        dic.Add("LP回復", () => CGameData.GetPlayerData().SetLP(( byte ) CGameData.GetMaxLP()));
		dic.Add("LP0", () => CGameData.GetPlayerData().SetLP(0));
        dic.Add("ｷｬﾗ解放+ﾃﾞﾌｫﾙﾄﾊﾟｰﾃｨｰ", UnlockCharaSetDefaultParty);
        dic.Add("ﾁｭｰﾄﾘｱﾙｲﾍﾞﾝﾄｽｷｯﾌﾟ", () => EVENT.CEvent.SetTutorialSkip());
		dic.Add("ｶﾞﾁｬﾎﾟｲﾝﾄ1回分増加" , () => AddGachaPoint(1));
		dic.Add("ｶﾞﾁｬﾎﾟｲﾝﾄ10回分増加" , () => AddGachaPoint(10));
		dic.Add("ｼﾞｪﾑ1回分増加" , () => AddGem(1));
		dic.Add("ｼﾞｪﾑ10回分増加" , () => AddGem(10));
		dic.Add("ｱｲﾃﾑ追加" , OpenAddItemDebug);
        
        var tmpCUIDebugMenuDescription = new CUIDebugMenu.Description(dic);

        var tmpCUIDebugMenu = objDM.GetComponent<CUIDebugMenu>();
        tmpCUIDebugMenu.Create(tmpCUIDebugMenuDescription);



		// Second menu from the same prefab, placed below the first and relabelled so the two can
		// be told apart.
		objDM2 = UnityEngine.Object.Instantiate( obj ) as GameObject;
		CUIUtl.SetChild( objDM2, parent );
        objDM2.transform.SetLocalPosXY(x, y + DEBUG_MENU_OFFSET_Y);
		objDM2.transform.FindChild("Label").GetComponent<UILabel>().text = "DEBUG2";

        var dic2 = new Dictionary<string, Action>();
        dic2.Add("街施設Lv1", () => BuildFacility(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1));
        dic2.Add("街施設Lv2", () => BuildFacility(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV2));
        dic2.Add("街施設Lv3", () => BuildFacility(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV3));
        dic2.Add("ﾘﾓｰﾄ通知送信", () => SendRemoteNotification());
        dic2.Add("ｱｲﾃﾑｺﾝﾃﾅMax", () => SetItemContainerMax());
        dic2.Add("ﾃﾞﾊﾞｯｸﾞ情報表示切替", () => SetDebugInfo());
        dic2.Add("ﾄﾞﾚｽｱｯﾌﾟ全開放", () => OpneDressUpAll());
        dic2.Add("全ｸｴｽﾄ+ｻﾌﾞｸｴｽﾄｸﾘｱ", () => ClearAllQuestWithSub());
        dic2.Add("全ｸｴｽﾄ+ｻﾌﾞｸｴｽﾄｸﾘｱ(裏)", () => ClearAllQuestWithSubExtended());
        dic2.Add("ｶﾞﾁｬﾁｹｯﾄ1枚追加" , () => AddGachaTicket(1));
		dic2.Add("ｶﾞﾁｬﾁｹｯﾄ5枚追加" , () => AddGachaTicket(5));
        dic2.Add("LPﾁｹｯﾄ追加", () => AddLPTicket());
        dic2.Add("パメラポイント追加", () => AddPamelaPoint());
        dic2.Add("QP追加", () => AddQP());
        dic2.Add("初心者ﾊﾟｯｸ残り1分", () => ForceBeginnersPackLeftTime());

        var tmpCUIDebugMenuDescription2 = new CUIDebugMenu.Description(dic2);

        var tmpCUIDebugMenu2 = objDM2.GetComponent<CUIDebugMenu>();
        tmpCUIDebugMenu2.Create(tmpCUIDebugMenuDescription2);
    }

    // 破棄
    public void Destroy()
    {
		UnityEngine.Object.Destroy( objDM2 );
		UnityEngine.Object.Destroy( objDM );
    }

    // 位置設定
    public void SetPosition(float x, float y)
    {
        // Moves both menus together and keeps the second one DEBUG_MENU_OFFSET_Y below the first.
        objDM.transform.SetLocalPosXY(x, y);
		objDM2.transform.SetLocalPosXY(x, y + DEBUG_MENU_OFFSET_Y);
	}

    // クリック
    public void OnClick(int userId)
    {
		// クエストﾌﾘｰ選択ダイアログ内
		if( userId == COM_SEL_QUEST_RETURN ){
			// The null check makes a repeated return click harmless: the dialog is destroyed and
			// the mask hidden only once.
			if( selectQuestDialog != null ){
				selectQuestDialog.DestroyUIParts();
				selectQuestDialog = null;

				// スクリーンマスク
				CUIScreenMask.SetActive(false);
			}
		}
		else
		if( userId == COM_SEL_QUEST_GO ){
			// スクリーンマスク
			CUIScreenMask.SetActive(false);
			// Leaves the main menu and stops the skill card loader, then stores the quest ID
			// before requesting the QUEST scene load.
			CSingleton<CMainMenuManager>.Instance.EndMainMenu();
			CSkillCardLoader.Terminate();
			// The digits rebuild the number, e.g. 0,0,5,7 gives 0*1000+0*100+5*10+7 = 57.
			CGameData.SetQuestID( selectQuestID_1000*1000 + selectQuestID_100*100 + selectQuestID_10*10 + selectQuestID_1 );
			CSceneManager.Instance.LoadScene( CSceneManager.SCENE.QUEST );
		}

		// 指定クエストまで開くダイアログ内
		if( userId == COM_SEL_QUEST_OPEN_RETURN ){
			if( selectQuestOpenDialog != null ){
				selectQuestOpenDialog.DestroyUIParts();
				selectQuestOpenDialog = null;

				// スクリーンマスク
				CUIScreenMask.SetActive(false);
			}
		}
		else
		if( userId == COM_SEL_QUEST_OPEN_GO ){
			// Same rebuild as for the select dialog; quests with index 0 through questID-1 are
			// then unlocked, so 57 unlocks indices 0 to 56 and an ID of 0 unlocks nothing.
			int questID = selectQuestOpenID_1000*1000 + selectQuestOpenID_100*100 + selectQuestOpenID_10*10 + selectQuestOpenID_1;
			for( int i=0; i<questID; i++ ){
				var pQuest = CGameData.GetQuestData( i );
				pQuest.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );

				var fixed_pQuest = CGameData.GetFixedQuestData( i );
				// The area of each unlocked quest is also unlocked, unless its fixed data is
				// missing or its area ID is 0.
				if( fixed_pQuest != null ){
					if( fixed_pQuest.areaID != 0 ){
						var pArea = CGameData.GetAreaData( fixed_pQuest.areaID );
						pArea.SetState( DefsFixEnum.E_FIX_DEFS_AREA_STATE.UNLOCKED );
					}
				}
			}
			// スクリーンマスク
			if( selectQuestOpenDialog != null ){
				selectQuestOpenDialog.DestroyUIParts();
				selectQuestOpenDialog = null;

				// スクリーンマスク
				CUIScreenMask.SetActive(false);
			}
		}
    }

    public void SetActive(bool value)
    {
		// Each menu is null-checked, so calling this before Create does nothing.
		if( objDM != null ){
	        objDM.SetActive(value);
		}
		if( objDM2 != null ){
			objDM2.SetActive(value);
		}
    }

    public bool GetActive()
    {
		// True while at least one of the two menus is active.
		return objDM.activeSelf || objDM2.activeSelf;
    }

	/// <summary>
	/// Unlocks areas from index 1 upward, leaving index 0 as it is, and every quest from index 0.
	/// It then refreshes the main menu and, only in the MM_QUEST scene, the quest map so the new
	/// states show.
	/// </summary>
	private void OpenAllAreaQuest()
	{
		// 全ｴﾘｱ解放
		for ( int areaNo = 1 ; areaNo < CGameData.GetAreaDataNum() ; areaNo++ ) {
			CAreaData pArea = CGameData.GetAreaData( areaNo );
			pArea.SetState( DefsFixEnum.E_FIX_DEFS_AREA_STATE.UNLOCKED );
		}
		// 全ｸｴｽﾄ解放
		for ( int questNo = 0 ; questNo < CGameData.GetQuestDataNum() ; questNo++ ) {
			CQuestData	pQuest = CGameData.GetQuestData( questNo );
			pQuest.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
		}

		CSingleton<CMainMenuManager>.Instance.Refresh();
		if ( CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QUEST ) {
			CMMQuestScene.ctrlMap.Reflesh();
		}
	}

	// クエスト開いた位置まで開く
	private void OpenSelectQuest()
	{
		// 新規フラグチュートリアルを全削除
		var tmpCTutorialCountOperator = new CTutorialCountOperator();
		tmpCTutorialCountOperator.DestroyCountTutorial();

		////////////////////////////////////////////////////////////////////////
		selectQuestOpenDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		CUIMsgDialog_Panel.Description cDescription =
		new CUIMsgDialog_Panel.Description()
		.Position( new Vector2( 0f, 0f ) )
		.Size( new Vector2( 940f, 680f ) )
		.MsgPosition( new Vector2( 0f, 50f ) )
		.MsgSize( new Vector2( 860f, 500f ) )
		.Msg( GetSelectQuestOpenNum() )
		.MsgPivot( UIWidget.Pivot.Top )
		.MsgFontSize( 144 )
		.MsgFontColor( Color.black )
		.AnimIn( UI.ANIM_IN.OPEN )
		.AnimOut( UI.ANIM_OUT.CLOSE )
		.AddBtn( 0, "戻る", partsID, COM_SEL_QUEST_OPEN_RETURN )
		.AddBtn( 1, "実行", partsID, COM_SEL_QUEST_OPEN_GO )
		.BtnSize( new Vector2( 200f, 100f ) )
		.BtnFontSize( 52 )
		;
		selectQuestOpenDialog.Create( cDescription );
		// The message object doubles as a text field. A UIInput is added to it and bound to the
		// message label, seeded with the stored digits without spaces (e.g. 0001), limited to 4
		// integer characters and wired to OnChangeOpen.
		UIInput pInputQuest = selectQuestOpenDialog.GetMessage().AddComponent<UIInput>();
		pInputQuest.label = selectQuestOpenDialog.GetMsgUILabel();
		pInputQuest.value = selectQuestOpenID_1000.ToString()+selectQuestOpenID_100.ToString()+selectQuestOpenID_10.ToString()+selectQuestOpenID_1.ToString();
		pInputQuest.validation = UIInput.Validation.Integer;
		pInputQuest.activeTextColor = Color.black;
		pInputQuest.characterLimit = 4;
		EventDelegate.Add( pInputQuest.onChange, OnChangeOpen );
		// The half-transparent black mask at depth 99 is turned off again by either OnClick branch
		// for this dialog.
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth(99);
		CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.50f) );
	}
	private void OnChangeOpen()
	{
		UIInput pTextQuest = selectQuestOpenDialog.GetMessage().GetComponent<UIInput>();
		// Empty text and text that does not parse leave the stored digits unchanged, so clearing
		// the field keeps the previous number.
		if( pTextQuest.value == string.Empty ){
			return;
		}
		
		int n10;
		if( !int.TryParse(pTextQuest.value, out n10) ){
			return;
		}
		// Splits the number into digits, e.g. 1234 gives 1,2,3,4 and 57 gives 0,0,5,7; the
		// 4-character limit keeps it at most 9999.
		selectQuestOpenID_1000 = n10/1000;
		selectQuestOpenID_100 = n10/100%10;
		selectQuestOpenID_10 = n10/10%10;
		selectQuestOpenID_1 = n10%10;
	}

	// ｲﾍﾞﾝﾄﾃﾞﾊﾞｯｸを立ち上げる
	private void OpenEventDebug()
	{
		// Switches the main menu to the DEBUG_EVENT scene; OpenAddItemDebug does the same for
		// DEBUG_ITEM.
		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.DEBUG_EVENT );
	}

	// ﾃﾞﾊﾞｯｸﾞｾｰﾌﾞ
	private void SaveDebug( int fileNo )
	{
		CGameData.DebugSave( fileNo );
	}

	// ﾃﾞﾊﾞｯｸﾞﾛｰﾄﾞ
	private void LoadDebug( int fileNo )
	{
		// After the load, the main menu and, in MM_QUEST, the quest map are refreshed to show the
		// loaded state.
		CGameData.DebugLoad( fileNo );
		CSingleton<CMainMenuManager>.Instance.Refresh();

		if ( CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QUEST ) {
			CMMQuestScene.ctrlMap.Reflesh();
		}
	}

	// クエストﾌﾘｰ選択
	private void SelectQuest( )
	{
		// 新規フラグチュートリアルを全削除
		var tmpCTutorialCountOperator = new CTutorialCountOperator();
		tmpCTutorialCountOperator.DestroyCountTutorial();
		
		////////////////////////////////////////////////////////////////////////
		selectQuestDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		CUIMsgDialog_Panel.Description cDescription =
		new CUIMsgDialog_Panel.Description()
		.Position( new Vector2( 0f, 0f ) )
		.Size( new Vector2( 940f, 680f ) )
		.MsgPosition( new Vector2( 0f, 50f ) )
		.MsgSize( new Vector2( 860f, 500f ) )
		.Msg( GetSelectQuestNum() )
		.MsgPivot( UIWidget.Pivot.Top )
		.MsgFontSize( 144 )
		.MsgFontColor( Color.black )
		.AnimIn( UI.ANIM_IN.OPEN )
		.AnimOut( UI.ANIM_OUT.CLOSE )
		.AddBtn( 0, "戻る", partsID, COM_SEL_QUEST_RETURN )
		.AddBtn( 1, "実行", partsID, COM_SEL_QUEST_GO )
		.BtnSize( new Vector2( 200f, 100f ) )
		.BtnFontSize( 52 )
		;
		selectQuestDialog.Create( cDescription );
		// Same input setup as OpenSelectQuest, but it edits the selectQuestID digits through
		// OnChange.
		UIInput pInputQuest = selectQuestDialog.GetMessage().AddComponent<UIInput>();
		pInputQuest.label = selectQuestDialog.GetMsgUILabel();
		pInputQuest.value = selectQuestID_1000.ToString()+selectQuestID_100.ToString()+selectQuestID_10.ToString()+selectQuestID_1.ToString();
		pInputQuest.validation = UIInput.Validation.Integer;
		pInputQuest.activeTextColor = Color.black;
		pInputQuest.characterLimit = 4;
		EventDelegate.Add( pInputQuest.onChange, OnChange );
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth(99);
		CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.50f) );
	}
	/// <summary>
	/// Mirrors OnChangeOpen for the select dialog's digits, with the same skip on empty or
	/// unparsable text.
	/// </summary>
	private void OnChange()
	{
		UIInput pTextQuest = selectQuestDialog.GetMessage().GetComponent<UIInput>();
		if( pTextQuest.value == string.Empty ){
			return;
		}
		
		int n10;
		if( !int.TryParse(pTextQuest.value, out n10) ){
			return;
		}
		selectQuestID_1000 = n10/1000;
		selectQuestID_100 = n10/100%10;
		selectQuestID_10 = n10/10%10;
		selectQuestID_1 = n10%10;
	}

	// ｺﾝﾃﾅをMAXまで
	private void SetContainerMax( )
	{
		// The capacity is the int value of fixed parameter 16, cast to ushort.
		CGameData.GetPlayerData().SetContainerCapacity(( ushort)CGameData.GetFixedParameterData( 16 ).intValue );
	}

	// ﾌﾟﾚｲﾔｰのﾗﾝｸをMAXに
	private void SetPlayerRankMAX()
    {
        CGameData.GetPlayerData().SetRank( ( byte)CGameData.GetMaxPlayerRank() );
        // Experience is set to the value GetPlayerExpRank returns for the max rank, then LP is
        // refilled to the maximum.
        CGameData.GetPlayerData().SetExperience( ( uint)CGameData.GetPlayerExpRank( ( byte)CGameData.GetMaxPlayerRank() ) );
		CGameData.GetPlayerData().SetLP(( byte ) CGameData.GetMaxLP() );
	}
	
	// ﾌﾟﾚｲﾔｰのﾗﾝｸをMAX-1に
	private void SetPlayerRankMAX_1()
    {
        CGameData.GetPlayerData().SetRank( ( byte)(CGameData.GetMaxPlayerRank()-1) );
        // Rank goes one below the maximum, experience is 200 less than the max-rank value, and LP
        // is refilled.
        CGameData.GetPlayerData().SetExperience( ( uint)(CGameData.GetPlayerExpRank( ( byte)CGameData.GetMaxPlayerRank() )-200) );
		CGameData.GetPlayerData().SetLP(( byte ) CGameData.GetMaxLP() );
	}

	// 全ｷｬﾗ解放&ﾃﾞﾌｫﾙﾄﾊﾟｰﾃｨｰ編成
	private void UnlockCharaSetDefaultParty()
    {
		// 可能なキャラクタを全て所持している状態にする
		for( int i=0 ; i < CGameData.GetFixedCharacterDataNum() ; ++i ){
			var	fixedCharacterData = CGameData.GetFixedCharacterData( i );
			
			// Missing entries are skipped and only playable characters are unlocked; the loop
			// index is cast directly to the person ID.
			if( fixedCharacterData == null )continue;
			
			if( fixedCharacterData.playable == true ){
				CGameData.UnlockCharacter( ( DefsFixEnum.E_FIX_DEFS_PERSON_ID )i );
			}
		}

		// ﾊﾟｰﾃｨｰ編成
		CPartyData pPartyData = CGameData.GetPartyData(0);
		// Party 0 becomes the active party and gets characters 1, 2 and 7 in member slots 0, 1 and
		// 2.
		CGameData.GetPlayerData().SetPartyID( 0 );
        pPartyData.SetMember( 1, CPartyData.MEMBER.MEMBER_0 );
        pPartyData.SetMember( 2, CPartyData.MEMBER.MEMBER_1 );
        pPartyData.SetMember( 7, CPartyData.MEMBER.MEMBER_2 );
	}

	// 全ｸｴｽﾄｸﾘｱ
	private void ClearAllQuest()
    {
        // Marks every quest CLEARED without touching sub-quest flags, then refreshes the same way
        // as OpenAllAreaQuest.
        for( int questNo=0 ; questNo<CGameData.GetQuestDataNum() ; questNo++ )
        {
            CQuestData  pQuest = CGameData.GetQuestData( questNo );
            pQuest.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED );
        }

		CSingleton<CMainMenuManager>.Instance.Refresh();
		if ( CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QUEST ) {
			CMMQuestScene.ctrlMap.Reflesh();
		}
	}

	// 全ｸｴｽﾄｸﾘｱ+ｻﾌﾞｸｴｽﾄｸﾘｱ
	private void ClearAllQuestWithSub()
	{
		for( int questNo=0 ; questNo<CGameData.GetQuestDataNum() ; questNo++ )
		{
			CQuestData	pQuest = CGameData.GetQuestData( questNo );
			pQuest.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED );
			// Sub-quest flags 0 to 2 are reset to false, so only the main quests count as cleared.
			pQuest.SetSubQuestCleared( 0, false );
			pQuest.SetSubQuestCleared( 1, false );
			pQuest.SetSubQuestCleared( 2, false );
		}
		
		CSingleton<CMainMenuManager>.Instance.Refresh();
		if ( CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QUEST ) {
			CMMQuestScene.ctrlMap.Reflesh();
		}
	}
	// 全ｸｴｽﾄｸﾘｱ+ｻﾌﾞｸｴｽﾄｸﾘｱ(裏)
	private void ClearAllQuestWithSubExtended()
	{
		for( int questNo=0 ; questNo<CGameData.GetQuestDataNum() ; questNo++ )
		{
			CQuestData	pQuest = CGameData.GetQuestData( questNo );
			// Quests get HARD_CLEARED, and sub-quest flags 0 to 2 end up true; each flag is
			// written false and then true.
			pQuest.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED );
			pQuest.SetSubQuestCleared( 0, false );
			pQuest.SetSubQuestCleared( 1, false );
			pQuest.SetSubQuestCleared( 2, false );
			pQuest.SetSubQuestCleared( 0, true );
			pQuest.SetSubQuestCleared( 1, true );
			pQuest.SetSubQuestCleared( 2, true );
		}
		
		CSingleton<CMainMenuManager>.Instance.Refresh();
		if ( CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QUEST ) {
			CMMQuestScene.ctrlMap.Reflesh();
		}
	}

    // ｶﾞﾁｬﾎﾟｲﾝﾄ回数増やす
    private void AddGachaPoint(int count)
    {
        for (int i = 0; i < count; ++i )
        {
            // Each pass adds the costValue of fixed purchase service entry 7, so a count of 10
            // adds ten times that value.
            CGameData.GetPlayerData().AddGachaPoint((uint)CGameData.GetFixedPurchaseServiceData(7).costValue);
        }
    }

    // 所持ｼﾞｪﾑ増やす
    private void AddGem(int count)
    {
        for (int i = 0; i < count; ++i )
        {
            // Same as AddGachaPoint, but adds entry 8's costValue through AddVirtualMoney.
            CGameData.GetPlayerData().AddVirtualMoney((uint)CGameData.GetFixedPurchaseServiceData(8).costValue);
        }
    }

	// ｱｲﾃﾑ追加ﾃﾞﾊﾞｯｸﾞを立ち上げる
	private void OpenAddItemDebug()
	{
		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.DEBUG_ITEM );
	}

    // 街設置状態変更
    private void BuildFacility(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state)
    {
        for (int no = 0; no < CGameData.GetFixedFacilityDataNum(); ++no)
        {
            var tmpCBuildingData = CGameData.GetBuildingData(no);
            if (tmpCBuildingData == null)
            {
                // A missing building entry trips the assert and is skipped.
                Global.Assert(false);
                continue;
            }

            // Indices 0 to 2 and from 28 upward are always set to LV1; only 3 to 27 take the
            // chosen state. For example, LV3 sets index 5 to LV3 and index 30 to LV1.
            if (no <= 2 || 28 <= no)
            {
                tmpCBuildingData.SetState(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1);
            }
            else
            {
                tmpCBuildingData.SetState(state);
            }
        }
    }

    // ﾘﾓｰﾄ通知送信
    private void SendRemoteNotification()
    {
        // Sends a fixed test message as a remote notification through CMobageMgr.
        CMobageMgr.Instance.SendRemoteNotification("ローカルリモート送信テスト");
    }

    // ｱｲﾃﾑｺﾝﾃﾅ最大容量
    private void SetItemContainerMax()
    {
        int containerDataNum = CGameData.GetContainerDataNum();
        int containerSize = CGameData.GetPlayerData().GetContainerCapacity();
        // Fills only the free slots: with capacity 100 and 90 items held, 10 items are added; zero
        // or fewer free slots add none.
        int num = containerSize - containerDataNum;
        for (int i = 0; i < num; ++i )
        {
            int itemID = 0;
            do
            {
                // Draws are repeated until the ID is valid and its item category is not 0.
                itemID = Global.Rand( CGameData.GetFixedItemDataNum() );
            } while ( CGameData.IsItemIDValid( itemID ) == false
                     || ( int ) CGameData.GetFixedItemData( itemID ).category == 0 );

            // Each added item passes 50 and false to AddContainerData.
            CGameData.AddContainerData( itemID, 50, false );
        }
        
    }

    // ﾃﾞﾊﾞｯｸﾞ情報表示切替
    private void SetDebugInfo()
    {
        var objECommon = CEternalGameObject.GetEternalGameObject();
        var debugDraw = objECommon.transform.GetComponent<CDebugDraw>();
        // The first call adds CDebugDraw to the persistent object; later calls flip m_IsShow on
        // the existing component.
        if (debugDraw == null)
        {
            objECommon.AddComponent<CDebugDraw>();
        }
        else
        {
            debugDraw.m_IsShow = !debugDraw.m_IsShow;
        }
    }

    // ﾄﾞﾚｽｱｯﾌﾟ全開放
    private void OpneDressUpAll()
    {
        var pGallery = CGameData.GetCostumeGalleryData();

        // Costume gallery flags are set from index 1 upward, leaving index 0 unset.
        for ( int i = 1; i < CGameData.GetFixedCostumeDataNum(); ++i )
        {
            pGallery.SetFlag( i, true );
        }
    }
    
	// ｶﾞﾁｬﾁｹｯﾄ追加
	// ushort count     : 追加する枚数
	private void AddGachaTicket( ushort count )
    {
		// The sum is cast to ushort, so it wraps past 65535, e.g. 65535 plus 1 gives 0.
		CGameData.GetPlayerData().SetGachaTicket((ushort)(CGameData.GetPlayerData().GetGachaTicket() + count));
	}

	// LPﾁｹｯﾄ追加
	private void AddLPTicket()
    {
		// Adds one LP ticket, with the same ushort wrap as AddGachaTicket.
		CGameData.GetPlayerData().SetLPTicket((ushort)(CGameData.GetPlayerData().GetLPTicket() + 1));
	}

	/// <summary>
	/// This method and AddQP each read the current amount and write it back plus 100000.
	/// </summary>
	private void AddPamelaPoint()
    {
        CGameData.GetPlayerData().SetPamelaPoint(CGameData.GetPlayerData().GetPamelaPoint() + 100000u);
	}

	private void AddQP()
    {
        CGameData.GetPlayerData().SetQP(CGameData.GetPlayerData().GetQP() + 100000u);
	}

	private void ForceBeginnersPackLeftTime()
    {
        // The entry time becomes the current game time minus one day plus one minute, i.e. 23
        // hours 59 minutes earlier. Bit 0 of LIMITED_SHOP_FLAG is then set, and its other bits are
        // kept.
        CNetMgr.ENTRY_TIME = CGameData.GetCurrentTime().AddDays(-1).AddMinutes(1);
        CNetMgr.LIMITED_SHOP_FLAG |= 1;
    }
}
