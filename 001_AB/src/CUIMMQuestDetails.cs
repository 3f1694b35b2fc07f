/*
 * Builds and drives a quest detail panel. Create fills its labels and sprites from the fixed quest
 * data and the player's quest progress: clear condition, color charge kinds, turns, difficulty, LP
 * cost, main gathered item, character limits and bonus conditions. It then hooks UpdateAnim into
 * the surrogate's update callback so stars pulse beside the bonuses that are met. InitSub binds
 * the next button, the bonus button and the level-adjust popup's children to COMMAND values, and
 * those clicks come back through OnClick. In adjust-level mode the next button opens the level
 * popup, or first shows a QP warning dialog. The monster data and level that Create stores feed
 * UpdateInfo's HP and attack figures.
 */
using UnityEngine;


//■クエスト詳細のUIパーツクラス
public class CUIMMQuestDetails : CUIParts
{
    //公開定義----------------------------------------
    //--------------------------------------------
    //Description
	//--------------------------------------------
	public class Description
	{
	    /// <summary>
	    /// Both fields default to -1, but the constructor always overwrites them. Create reads only
	    /// questID from this object.
	    /// </summary>
	    public int areaID = -1;
	    public int questID = -1;
		
		public Description( int areaID, int questID )
		{
		    this.questID = questID;
		    this.areaID = areaID;
		}
	}

    //コマンド
	public enum COMMAND
	{
		/// <summary>
		/// These integers are the userId values that buttons and dialogs send to OnClick. NEXT to
		/// QP_WARNING_CLOSE are fixed at 1 to 4, and the unnumbered members continue from there:
		/// BONUS is 5 and ADJUST_INCREMENT is 10.
		/// </summary>
		NEXT			= 1,    //次へ
		OPEN_ADJUST     = 2,    //レベル調整開く
		QP_WARNING		= 3,    //QP警告開く
		QP_WARNING_CLOSE= 4,    //QP警告閉じる
		BONUS               ,   //ボーナス
		DIALOG_OK           ,   //ダイアログOK
		ADJUST_NEXT         ,   //レベル調整：決定
		ADJUST_CANCEL       ,   //レベル調整：キャンセル
		ADJUST_DECREMENT    ,   //レベル調整：－
		ADJUST_INCREMENT    ,   //レベル調整：＋
	}

    //[!]若い方から順に1
    ///<summary>クエストの表示順の準拠となる報酬の種類ごとの、アイコン表示に使用する、メッセージコード</summary>
    public static readonly int[] prizeCategoryToIconID = new int[] {
        0,  //時限式ブースター case TIMED_BONUS : = 1
        3,  //クエスト一回クリア型ブースター case PRICE_BOOST_TEMP :
        1,  //恒久ブースター case PRICE_BOOST_PERM :
        0,  //カラーチャージ、未使用 case COLORCHARGE :
        2,  //アイテム case ITEM :
        0,  //プレイデータ増加、未使用 case PLAYDATA :
        5,  //ガチャチケット case GACHA_TICKET :
        4,  //LP上限増加枠 case EXT_LP_MAX :
        0,  //未定義
        6,  //カラーチャージ1回クリア型ブースター case COLORCHARGE_TEMP
        6,  //カラーチャージ恒久ブースター case COLORCHARGE_PERM
    };
    
	//非公開定義----------------------------------------
	enum PARTS
	{
		/// <summary>
		/// These values index uiPartsList. InitSub reads BTN_NEXT (1), BTN_BONUS (2) and
		/// ADJUST_QUEST_LEVEL (3).
		/// </summary>
		DETAILS = 0,                //クエストの詳細(バナーモードと反転)
		BTN_NEXT,                   //「次へ」ボタン(自動生成)
		BTN_BONUS,                  //ボーナスボタン(自動生成)
		ADJUST_QUEST_LEVEL,         //クエスト難易度調整
	}

	//メンバ変数----------------------------------------
    
	GameObject          m_goAdjustLevel;
    /// <summary>
    /// Holds the slider value from the previous UpdateSlider call. The level is recomputed only
    /// when the slider has moved since then.
    /// </summary>
    float               m_fLastBarValue;
    /// <summary>
    /// Set in Create only when the quest's first initial monster ID is valid. Otherwise it stays
    /// null, and UpdateInfo then skips the HP and attack labels.
    /// </summary>
    CFixedMonsterData   m_FixMonsterData;
    /// <summary>
    /// Holds the first initial monster's base level plus the quest's monster level offset.
    /// UpdateInfo uses it to scale HP and attack.
    /// </summary>
    int                 m_iMonsterLevel;
    /// <summary>
    /// True while the level popup is open. UpdateInfo returns without drawing anything while it is
    /// false.
    /// </summary>
    bool                m_IsActive;

    //クエストID
    int questID = 0;

    //星出現アニメーション
    int animCntStar;

    //メッセージダイアログ(OK)
    MSG_ID limitedMsgID = MSG_ID.NUM;
    /// <summary>
    /// isLimitedMemberParty fills these three bytes by ref. Create matches them against the quest's
    /// limits to choose sprite suffixes, and OnClick hands them to the message manager before
    /// building the limit message.
    /// </summary>
    byte[] limitedCharaID = new byte[3];
    /// <summary>
    /// Reused for the party-limit message. Its callback only closes it.
    /// </summary>
    CUIUtl.CUIMsgDialogOK         msgDialogOK           = new CUIUtl.CUIMsgDialogOK();
    //メッセージダイアログ(OK/キャンセル)
    CUIUtl.CUIMsgDialogYesNo      m_MsgDialogYesNo      = new CUIUtl.CUIMsgDialogYesNo();

	//==========================================================================
	//設定系オーバーライド
	#region SETUP_OVERRIDE
	
	//ボタンクリック
	public override void OnClick( int userId ) 
	{
		// userId is the COMMAND value attached to the clicked button or dialog choice.
		switch( userId )
		{
			//次へ
			case (int)COMMAND.NEXT:
			// NEXT and ADJUST_NEXT share one path. In adjust mode the chosen level is saved and
			// the popup closed first, and then the party is checked against the quest's character
			// limits.
			case (int)COMMAND.ADJUST_NEXT:
				if( CGameData.IsAdjustQuestLevel() )
				{
				    ExecuteSaveLevel();
				    SetOpenAdjustLevel( false );
				}

                // Looks up the active quest in CGameData, not the questID field set by Create.
                CFixedQuestData fixQuestData = CGameData.GetFixedQuestData(CGameData.GetActiveQuestID());
                // A missing quest asserts and abandons the click.
                if (fixQuestData == null) { Global.Assert(false); return; }

                // Three limit slots come from the quest. Create treats a first slot of 0 as no
                // limit.
                int limit0 = fixQuestData.GetCharacterLimit(0);
                int limit1 = fixQuestData.GetCharacterLimit(1);
                int limit2 = fixQuestData.GetCharacterLimit(2);
                // A false result means the party breaks the limit. The call fills limitedMsgID and
                // limitedCharaID, which build the dialog that follows.
                if (!CGameData.isLimitedMemberParty(
                        CGameData.GetPlayerData().GetPartyID(),
                        limit0, limit1, limit2,
                        ref limitedMsgID, ref limitedCharaID ))
                {
                    // The three characters are registered before GetMessage, so the message built
                    // from limitedMsgID can refer to them.
                    CMessageManager.SetCharacter(limitedCharaID[0], limitedCharaID[1], limitedCharaID[2]);
                    msgDialogOK.OpenDialog(
                        CMessageManager.GetMessage(limitedMsgID, FONT_COLOR.NONE ,true),
                        CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                        (int)COMMAND.DIALOG_OK, 
                        (int userID) =>
                        {
                            msgDialogOK.CloseDialog();
                        } 
                    );
    
                    //クエスト履歴
                    CGameData.AddHistoryList(new CHistoryListItem( CGameData.GetActiveAreaID(), CGameData.GetActiveQuestID(), CGameData.IsExtendedQuestMode()));
                    // A history entry is added only when the party fails the limit check. When it
                    // passes, this case ends with no further action here.
                    break;
                }
				break;

            //QP警告開く
			case (int)COMMAND.QP_WARNING:
				// InitSub gives the next button this command when adjust mode is on and QP has
				// reached MAX_QP.
				SetOpenQPWarning();
				break;

            //レベル調整開く
			case (int)COMMAND.OPEN_ADJUST:
				// Loads the level saved for the active quest into CGameData before opening the
				// popup. SetOpenAdjustLevel then sets the slider from that level.
				CGameData.SetAdjustQuestLevel( ExecuteLoadLevel() );
				SetOpenAdjustLevel( true );
				break;

			// Closes the popup without saving and turns the add-QP flag back on, undoing the clear
			// made when the QP warning is accepted.
			case (int)COMMAND.ADJUST_CANCEL:
				CGameData.SetIsAddQP( true );
				SetOpenAdjustLevel( false );
				break;
			// Steps down only while the level is above 1, so the level never goes below 1.
			// AdjustSlider only moves the slider; CGameData's level is written by UpdateSlider
			// when it sees the slider change.
			case (int)COMMAND.ADJUST_DECREMENT:
                if (1 < CGameData.GetAdjustQuestLevel())
                {
                    AdjustSlider(CGameData.GetAdjustQuestLevel() - 1);
                    break;
                }
                break;
			// Steps up only while the level is below MAX_QUEST_LV, so the increment can never
			// exceed that fixed parameter.
			case (int)COMMAND.ADJUST_INCREMENT:
                if (CGameData.GetAdjustQuestLevel() < CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_QUEST_LV).intValue)
                {
                    AdjustSlider(CGameData.GetAdjustQuestLevel() + 1);
                    break;
                }
				break;
		}
	}
	#endregion
	
	//==========================================================================
	//メインイベント系
	//--------------------------------------------------------------------------
	//■生成
	public override void InitSub()
	{
		// The base class runs first. Every step below reads entries from uiPartsList.
		base.InitSub();

		// The next button's command is chosen once here. Without adjust mode it stays NEXT. In
		// adjust mode with QP at or above MAX_QP it becomes QP_WARNING, for example QP 100 against
		// MAX_QP 100. Otherwise adjust mode gives OPEN_ADJUST.
		int buttonValue = (int)COMMAND.NEXT;
		if( CGameData.IsAdjustQuestLevel() && CGameData.GetPlayerData().GetQP() >= CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_QP ).intValue )
		{
		    buttonValue = (int)COMMAND.QP_WARNING;
		}
		else if( CGameData.IsAdjustQuestLevel() )
		{
		    buttonValue = (int)COMMAND.OPEN_ADJUST;
		}

		//「次へ」ボタン
        {
            // Places and sizes the next button, then sets its sprite from the quest atlas.
            CUIMenuButtonController mbc = uiPartsList[(int)PARTS.BTN_NEXT].GetComponent<CUIMenuButtonController>();

            mbc.SetPosition(359.0f, -578.0f);
            mbc.SetSize(300.0f, 144.0f);

            //ボタンの種類を切り替える
            mbc.SetBaseSprite(
                CSingleton <CUIAtlasManager> .Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMQuest"),
                "03_btn_next_0", UISprite.Type.Simple);

            // The button reports clicks under this panel's part ID with the command chosen above.
            // A later change in QP does not update it here.
            mbc.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_DETAILS, buttonValue);

            //レイヤ合わせはボタンが生成された後にやる
            mbc.AdjustDepthWidget(1);
        }

		//「景品」ボタン
        {
            // Sets up the bonus button the same way, lower and narrower than the next button.
            CUIMenuButtonController mbc = uiPartsList[(int)PARTS.BTN_BONUS].GetComponent<CUIMenuButtonController>();

            mbc.SetPosition(0.0f, -441.0f);
            mbc.SetSize(268.0f, 100.0f);

            //ボタンの種類を切り替える
            mbc.SetBaseSprite(
                CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMQuest"),
                "03_btn_bonus_0", UISprite.Type.Simple);

            // The bonus button sends COMMAND.BONUS.
            mbc.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_DETAILS, (int)COMMAND.BONUS);

            //レイヤ合わせはボタンが生成された後にやる
            mbc.AdjustDepthWidget(2);
        }

        // Caches the popup root for every later popup call. Its widgets are raised by 100, and
        // SetOpenAdjustLevel places the screen mask at 99.
        m_goAdjustLevel = uiPartsList[(int)PARTS.ADJUST_QUEST_LEVEL];
        CUIUtl.AdjustDepthWidget(m_goAdjustLevel, 100);

        // The popup's static captions are filled once here. The changing values are written by
        // UpdateInfo.
        UILabel uiLabel = GetUILabel(m_goAdjustLevel, "Title");
        uiLabel.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_CHOOSE_LV, FONT_COLOR.NONE ,true);

        GameObject selectLevel = m_goAdjustLevel.transform.FindChild("SelectLevel").gameObject;

        uiLabel = GetUILabel(selectLevel, "level");
        uiLabel.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_Lv, FONT_COLOR.NONE ,true);

        uiLabel = GetUILabel(m_goAdjustLevel, "enemy_hp");
        uiLabel.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_ENEMY_HP, FONT_COLOR.NONE ,true);

        uiLabel = GetUILabel(m_goAdjustLevel, "enemy_attack");
        uiLabel.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_ENEMY_ATTACK, FONT_COLOR.NONE ,true);

        uiLabel = GetUILabel(m_goAdjustLevel, "get_qp");
        uiLabel.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_QP_RATIO, FONT_COLOR.NONE ,true);

        //ButtonQuit
        Transform tBtn = m_goAdjustLevel.transform.FindChild("ButtonQuit");
        // The quit button reports ADJUST_CANCEL and plays the cancel sound.
        tBtn.GetComponent<CUIOnClick>().userId = (int)COMMAND.ADJUST_CANCEL;
        tBtn.GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.CANCEL01;

        //ButtonMake
        Transform tBtn2 = m_goAdjustLevel.transform.FindChild("ButtonMake");
        // The make button reports ADJUST_NEXT, which OnClick handles like NEXT.
        tBtn2.GetComponent<CUIOnClick>().userId = (int)COMMAND.ADJUST_NEXT;
        tBtn2.GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.DECIDE;

        //ButtonL
        CUIOnClick   decrement    = m_goAdjustLevel.transform.FindChild("ButtonL").GetComponent<CUIOnClick>();     
        // The left button sends ADJUST_DECREMENT.
        decrement.userId = (int)COMMAND.ADJUST_DECREMENT;

        //ButtonR
        CUIOnClick   increment    = m_goAdjustLevel.transform.FindChild("ButtonR").GetComponent<CUIOnClick>();     
        // The right button sends ADJUST_INCREMENT.
        increment.userId = (int)COMMAND.ADJUST_INCREMENT;

        // The popup starts hidden, and the add-QP flag starts on, until OPEN_ADJUST or the QP
        // warning changes them.
        m_goAdjustLevel.gameObject.SetActive(false);
        CGameData.SetIsAddQP( true );

        //モード、ステージ、絞り込み名
        CMessageManager.Load(MSG_DATA_TYPE.QUEST);
	}
	
    //==========================================================================
    #region EXECUTE_OVERRIDE
    //--------------------------------------------------------------------------
    //■アニメーション(in)
    public override void ExecuteAnimIn()
    {
        //右から左にスライド
        SetAnimationSlideRight(true, uiParts);
    }

    //--------------------------------------------------------------------------
    //■アニメーション(out)
    public override void ExecuteAnimOut()
    {
        //右から左にスライド
        SetAnimationSlideRight(false, uiParts);
    }
    #endregion
	//==========================================================================
	//
    public void Create(Description description)
    {
        Debug.Log( "CUIMMQuestDetails:Create" );

        //クエスト
        questID = description.questID;
        // fixQuestData is the static quest definition and questData is the player's progress on
        // it. The bonus check marks read both.
        CFixedQuestData fixQuestData = CGameData.GetFixedQuestData(questID);
        CQuestData questData = CGameData.GetQuestData(questID);

        //モンスター
        int monsterID = fixQuestData.arrayInitialMonster[0].id;
        // Only a valid first initial monster gives the popup monster stats. Its level gets an
        // offset that depends on extended mode and on whether it is a boss.
        if (CGameData.IsMonsterIDValid(monsterID))
        {
            m_FixMonsterData = CGameData.GetFixedMonsterData(monsterID);
            m_iMonsterLevel = fixQuestData.arrayInitialMonster[0].level;
            // When Global.Assert returns false, && skips reading bossFlag, so a null monster
            // passes false.
            m_iMonsterLevel += fixQuestData.GetFixedMonsterLevelOffset(CGameData.IsExtendedQuestMode(),
                Global.Assert(m_FixMonsterData != null) && (m_FixMonsterData.bossFlag));
        }

        //エリアやクエストフレーム
        Transform transQuestDetails = uiParts.transform;
        
        //クエスト名
        transQuestDetails.FindChild("LblHeader").GetComponent<UILabel>().text = fixQuestData.name + (CGameData.IsExtendedQuestMode() ? "(裏)" : string.Empty);
		
        //目的(コンテンツ名)
        //目的(Go,Get,獲得：turu)
        transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = string.Empty;
        // Both target graphics are hidden first. Each condition branch below shows either the
        // target model texture or the condition sprite.
        GameObject condTargetModel = transQuestDetails.FindChild("stlCondition").gameObject;
        UITexture condTargetTexture = condTargetModel.GetComponent<UITexture>();
        GameObject condSprChara = transQuestDetails.FindChild("SprCondition").gameObject;
        UISprite condSprite = condSprChara.GetComponent<UISprite>();
        condTargetModel.SetActive(false);
        condSprChara.SetActive(false);
        // A defeat target ID of 0 leaves the label empty and both graphics hidden.
        if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.DEFEAT)
        {
            // Uses the target for the current normal or extended mode.
            int fixMonsterID = fixQuestData.GetConditionTargetID(CGameData.IsExtendedQuestMode());
            if (fixMonsterID != 0)
            {
                CFixedMonsterData fixMonsterData = CGameData.GetFixedMonsterData(fixMonsterID);
                condTargetModel.SetActive(true);
                CSingleton<CUIMonsterStlManager>.Instance.SetupTexture(condTargetTexture, fixMonsterData.modelID);

                // The monster is registered before GetMessage so the hunt message can name it. The
                // target count goes in as the first number.
                CMessageManager.SetMonster((ushort)fixMonsterID, 0, 0);
                transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_HUNT, fixQuestData.conditionTargetNumber, 0, 0, FONT_COLOR.NONE ,true);
            }
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.GATHER)
        {
            // A gather target ID of 0 likewise leaves the label empty and both graphics hidden.
            int fixItemID = fixQuestData.GetConditionTargetID(CGameData.IsExtendedQuestMode());
            if (0 != fixItemID)
            {
                CFixedItemData fixItemData = CGameData.GetFixedItemData(fixItemID);
                condTargetModel.SetActive(true);
                // Shows the target item's still image in the same texture slot the monster model
                // uses.
                CSingleton<CUIItemStlManager>.Instance.SetupTexture(condTargetTexture, fixItemData.stillID);

                CMessageManager.SetItem((ushort)fixItemID, 0, 0);
                transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_START, fixQuestData.conditionTargetNumber, 0, 0, FONT_COLOR.NONE ,true);
            }
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.REACH)
        {
            // Reach and circulate share the goal icon but use different messages.
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_goal";
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_REACH, FONT_COLOR.NONE ,true);
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.CIRCULATE)
        {
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_goal";
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_RUN, FONT_COLOR.NONE ,true);
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.FLAG)
        {
            // The flag count is set before GetMessage so the message can show it.
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_flag";
            CMessageManager.SetNumber(fixQuestData.conditionTargetNumber, 0, 0);
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_FLUG, FONT_COLOR.NONE ,true);
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.OCCUPY)
        {
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_jintori";
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_BASE, FONT_COLOR.NONE ,true);
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.FLAG2)
        {
            // FLAG2 reuses the flag message with its own icon.
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_soudatsu";
            CMessageManager.SetNumber(fixQuestData.conditionTargetNumber, 0, 0);
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_FLUG, FONT_COLOR.NONE ,true);
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.ANNIHILATE)
        {
            // The target count is passed the same way for the annihilate message.
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_toubatsu";
            CMessageManager.SetNumber(fixQuestData.conditionTargetNumber, 0, 0);
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_ALL_HUNT, FONT_COLOR.NONE ,true);
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.HUNT)
        {
            // The target count is passed the same way for the hunt-many message.
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_toubatsu2";
            CMessageManager.SetNumber(fixQuestData.conditionTargetNumber, 0, 0);
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_MANY_HUNT, FONT_COLOR.NONE ,true);
        }
        else if (fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST
            || fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST2)
        {
            // REQUEST and REQUEST2 reuse the hunt icon and message but set no number.
            condSprChara.SetActive(true);
            condSprite.spriteName = "04_icon_quest_target_128_toubatsu2";
            transQuestDetails.FindChild("LblCondition0").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_PURPOSE_MANY_HUNT, FONT_COLOR.NONE ,true);
        }
        else
        {
            // An unknown condition asserts and leaves the condition label empty with both graphics
            // hidden.
            Global.Assert(false);
        }

        // 剛力王撤去
        if (CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE).intValue == 1
            && CGameData.IsAreaIDValid(fixQuestData.areaID)
            && CGameData.GetFixedAreaData(fixQuestData.areaID).IsColorChargeValid())
        {
            // Shows the color charge lines only when the USE_COLOR_CHARGE parameter is 1, the area
            // ID is valid and the area allows color charge. Otherwise these labels are left as
            // they were.
            GameObject condition1Label = transQuestDetails.FindChild("LblCondition1").gameObject;
            condition1Label.SetActive(true);
            GameObject condition2Label = transQuestDetails.FindChild("LblCondition2").gameObject;
            condition2Label.SetActive(true);
            UILabel uiLabel = condition2Label.GetComponent<UILabel>();
            uiLabel.text = string.Empty;
            int kindFlag = CGameData.GetEquipmentKindFlag(questID);
            for (int i = (int)CGameData.COLOR_CHARGE.MIN; i < (int)CGameData.COLOR_CHARGE.NUM; i++)
            {
                bool isFlag = (kindFlag & (0x01 << i)) != 0;
                if (isFlag)
                {
                    // 空白の挿入
                    if (i != (int)CGameData.COLOR_CHARGE.MIN)
                    {
                        uiLabel.text += "　";
                    }

                    // 表示項目を追加
                    uiLabel.text += CGameData.ColorChargeName[i];
                }
            }
        }

        //ターン数
        int turn = fixQuestData.GetTurn(CGameData.IsExtendedQuestMode());
        // Turn count for the current mode.
        transQuestDetails.FindChild("LblTurnNum").GetComponent<UILabel>().text = turn.ToString();

		//難易度
        if (!CGameData.IsAdjustQuestLevel())
        {
            // The difficulty is shown one-based. In adjust mode this label is not touched.
            int difficulty = 1 + fixQuestData.GetDifficulty(CGameData.IsExtendedQuestMode());
            transQuestDetails.FindChild("LblDifficultyNum").GetComponent<UILabel>().text = difficulty.ToString();
        }

		//消費LP
		int needLp = fixQuestData.GetLPCostAdjusted(CGameData.IsExtendedQuestMode());
		// LP cost for the current mode.
		transQuestDetails.FindChild("LblLPNum").GetComponent<UILabel>().text = needLp.ToString();

        //エリア名
		int itemID = GetMainGatherItemID(fixQuestData);
		// GetMainGatherItemID returns 0 on any failure, and the label then shows "なし".
		if (CGameData.IsItemIDValid(itemID))
			transQuestDetails.FindChild("LblAreaName").GetComponent<UILabel>().text = CGameData.GetFixedItemData(itemID).name;
		else
			transQuestDetails.FindChild("LblAreaName").GetComponent<UILabel>().text = "なし";

        //クエスト限定
        //未設定
        int limit0 = fixQuestData.GetCharacterLimit(0);
        // The three limit slots drive the limit sprites below.
        int limit1 = fixQuestData.GetCharacterLimit(1);
        int limit2 = fixQuestData.GetCharacterLimit(2);
        // A first slot of 0 means no character limit. The three character sprites are hidden and
        // the generic limit sprite uses variant 04.
        if (limit0 == 0)
        {
            //キャラ限定Sprite
            transQuestDetails.FindChild("SprLimitChara0").gameObject.SetActive(false);
            transQuestDetails.FindChild("SprLimitChara1").gameObject.SetActive(false);
            transQuestDetails.FindChild("SprLimitChara2").gameObject.SetActive(false);
            transQuestDetails.FindChild("SprLimit").gameObject.SetActive(true);
	        transQuestDetails.FindChild("SprLimit").GetComponent<UISprite>().spriteName
	               = "03_mrk_kue_limit_04";
        }
        else
        {
            //メンバー編成構成にメンバーの入ってない場所がある
            CGameData.isLimitedMemberParty(
                    CGameData.GetPlayerData().GetPartyID(),
                    limit0, limit1, limit2,
                    ref limitedMsgID, ref limitedCharaID );

            // Male and female limits show one generic sprite, variant 01 or 02, instead of
            // per-character sprites.
            if( limit0 == CFixedQuestData.CHARACTER_LIMIT_MALE
                || limit0 == CFixedQuestData.CHARACTER_LIMIT_FEMALE )
            {
	            //特殊
	            transQuestDetails.FindChild("SprLimitChara0").gameObject.SetActive(false);
	            transQuestDetails.FindChild("SprLimitChara1").gameObject.SetActive(false);
	            transQuestDetails.FindChild("SprLimitChara2").gameObject.SetActive(false);
	            transQuestDetails.FindChild("SprLimit").gameObject.SetActive(true);
		        if( limit0 == CFixedQuestData.CHARACTER_LIMIT_MALE )
                {
		            transQuestDetails.FindChild("SprLimit").GetComponent<UISprite>().spriteName
		                   = "03_mrk_kue_limit_01";
                }
                else
                {
		            transQuestDetails.FindChild("SprLimit").GetComponent<UISprite>().spriteName
		                   = "03_mrk_kue_limit_02";
                }
            }
            else
            {
                GameObject goLimitChara0 = transQuestDetails.FindChild("SprLimitChara0").gameObject;
                // A slot equal to NONE hides its sprite. Otherwise the sprite name uses the
                // two-digit ID plus _3 when limitedCharaID lists that character, else _0. For
                // example, limit 7 listed gives 03_btn_episord_chara_07_3.
                if (limit0 == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.NONE)
                {
                    goLimitChara0.SetActive(false);
                }
                else
                {
                    bool outFlag = false;
                    for(int i = 0; i < limitedCharaID.Length; i++ )
                    {
                        if( limitedCharaID[i] == limit0 )
                        {
                            outFlag = true;
                        }
                    }
                    goLimitChara0.SetActive(true);
                    goLimitChara0.GetComponent<UISprite>().spriteName
                        = "03_btn_episord_chara_"+limit0.ToString("00")+"_"+(outFlag?"3":"0");
                }

                // Same rule for the second slot.
                GameObject goLimitChara1 = transQuestDetails.FindChild("SprLimitChara1").gameObject;
                if (limit1 == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.NONE)
                {
                    goLimitChara1.SetActive(false);
                }
                else
                {
                    bool outFlag = false;
                    for(int i = 0; i < limitedCharaID.Length; i++ )
                    {
                        if( limitedCharaID[i] == limit1 )
                        {
                            outFlag = true;
                        }
                    }
                    goLimitChara1.SetActive(true);
                    goLimitChara1.GetComponent<UISprite>().spriteName
                        = "03_btn_episord_chara_"+limit1.ToString("00")+"_"+(outFlag?"3":"0");
                }

                // Same rule for the third slot.
                GameObject goLimitChara2 = transQuestDetails.FindChild("SprLimitChara2").gameObject;
                if (limit2 == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.NONE)
                {
                    goLimitChara2.SetActive(false);
                }
                else
                {
                    bool outFlag = false;
                    for(int i = 0; i < limitedCharaID.Length; i++ )
                    {
                        if( limitedCharaID[i] == limit2 )
                        {
                            outFlag = true;
                        }
                    }
                    goLimitChara2.SetActive(true);
                    goLimitChara2.GetComponent<UISprite>().spriteName
                        = "03_btn_episord_chara_"+limit2.ToString("00")+"_"+(outFlag?"3":"0");
                }
                // The generic limit sprite is hidden whenever per-character sprites are used.
                transQuestDetails.FindChild("SprLimit").gameObject.SetActive(false);
            }
        }

        //ボーナス１と２
        int sortIndex = 0;//順番 0 1 2 3 に埋まるように調整 クリア条件は最大３つ
        // sortIndex packs shown bonuses into slots 0, 1, 2 and so on with no gaps. Reward index 0
        // is the first-clear bonus, and index i above 0 reads sub condition i-1. Example: reward
        // types X, NONE, Y fill slot 0 from i=0 and slot 1 from i=2, and the trailing loop clears
        // the remaining slots.
        bool isReplyQuest = questData.IsReplyQuest(); 
		for (int i = 0; i < CPostQuest.BONUS_MAX; i++)
		{
			// A NONE reward is skipped without using up a slot.
			if ((int)fixQuestData.GetClearRewardType(i ,CGameData.IsExtendedQuestMode()) == (int)CGameData.REWARD_CATEGORY.NONE)
			{
				continue;
			}

			if (i == 0)
			{
				transQuestDetails.FindChild("LblBonusExp" + sortIndex).GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_QUEST_FIRSTCLEAR, FONT_COLOR.NONE ,true);
                GameObject propIcon = transQuestDetails.FindChild("SprBonusIcon" + sortIndex).gameObject;
                
                propIcon.SetActive(true);
                // The reward type's integer value indexes prizeCategoryToIconID directly, so it
                // must be below the table's 11 entries.
                propIcon.GetComponent<UISprite>().spriteName = "03_icon_bonus_" + prizeCategoryToIconID[(int)fixQuestData.GetClearRewardType(i ,CGameData.IsExtendedQuestMode())];
                // In extended mode the check needs exactly HARD_CLEARED. Otherwise any rank at or
                // above CLEARED counts. Reply quests use the reply rank instead.
                if( isReplyQuest )
                {
				    //回答クイズ関連の表示
				    transQuestDetails.FindChild("SprBonusCheck" + sortIndex).gameObject.SetActive(CGameData.IsExtendedQuestMode() ? (questData.GetReplyClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED) : (int)questData.GetReplyClearRank() >= (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
                }
                else
                {
				    transQuestDetails.FindChild("SprBonusCheck" + sortIndex).gameObject.SetActive(CGameData.IsExtendedQuestMode() ? (questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED) : (int)questData.GetClearRank() >= (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
                }
			}
			else
			{
                CFixedQuestData.SUB_CLEAR_CONDITION subCondition = fixQuestData.arraySubCondition[i - 1];
                // A NONE sub condition is also skipped without using up a slot.
                if( subCondition == CFixedQuestData.SUB_CLEAR_CONDITION.NONE) continue;
                int subConditionTargetNumber = fixQuestData.arraySubConditionTargetNumber[ i - 1 ];

                int msgCode = 0;
                // The message ID is derived from consecutive MSG_ID ranges. Conditions below
                // SUFFER_NO_VICTIM_SPECIFIED_CHARACTER map from SUBQUEST01, so value 1 gives
                // SUBQUEST01 and value 2 the next ID, and they take a number.
                if (subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER)
                {
                   msgCode = (int)MSG_ID.SYSTEM_QUEST_SUBQUEST01 + (int)subCondition - 1;
                   CMessageManager.SetNumber(subConditionTargetNumber, 0, 0);
                }
                else if (subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N)
                {
                   // The middle range starts at SUBQUEST14 and takes the target number as a
                   // character ID, narrowed to a byte.
                   msgCode = (int)MSG_ID.SYSTEM_QUEST_SUBQUEST14 + (int)(subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER);
                   CMessageManager.SetCharacter((byte)subConditionTargetNumber);
                }
                else
                {
                   // The range from CHOOSE_ABOVE_ADJUSTLEVEL_N up starts at SUBQUEST16 and takes a
                   // number.
                   msgCode = (int)MSG_ID.SYSTEM_QUEST_SUBQUEST16 + (int)(subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N);
                   CMessageManager.SetNumber(subConditionTargetNumber, 0, 0);
                }
				transQuestDetails.FindChild("LblBonusExp" + sortIndex).GetComponent<UILabel>().text = CMessageManager.GetMessage((MSG_ID)msgCode, FONT_COLOR.NONE ,true);
                GameObject propIcon = transQuestDetails.FindChild("SprBonusIcon" + sortIndex).gameObject;
                propIcon.SetActive(true);
                propIcon.GetComponent<UISprite>().spriteName = "03_icon_bonus_" + prizeCategoryToIconID[(int)fixQuestData.GetClearRewardType(i ,CGameData.IsExtendedQuestMode())];
                // The cleared check mark comes from the reply or normal sub-quest record, for the
                // current mode.
                if( isReplyQuest )
                {
				    //回答クイズ関連の表示
				    transQuestDetails.FindChild("SprBonusCheck" + sortIndex).gameObject.SetActive(questData.IsReplySubQuestCleared(i - 1, CGameData.IsExtendedQuestMode()));
                }
                else
                {
				    transQuestDetails.FindChild("SprBonusCheck" + sortIndex).gameObject.SetActive(questData.IsSubQuestCleared(i - 1, CGameData.IsExtendedQuestMode()));
                }
			}

			// Advances only after a slot has been filled.
			sortIndex++;
		}

		// Blanks every slot past the last filled one so nothing from an earlier quest stays
		// visible.
		for (int i = sortIndex; i < CPostQuest.BONUS_MAX; i++)
		{
			//トレジャーで表示すべきものがない場合はクリア
			transQuestDetails.FindChild("LblBonusExp" + i).GetComponent<UILabel>().text = string.Empty;
			transQuestDetails.FindChild("SprBonusIcon" + i).gameObject.SetActive(false);
			transQuestDetails.FindChild("SprBonusCheck" + i).gameObject.SetActive(false);
		}

		// Plain assignment is used when the callback is empty. Otherwise UpdateAnim is appended to
		// the existing delegate chain.
		if (surrogate.callbackUpdateFunc == null)
			surrogate.callbackUpdateFunc = UpdateAnim;
		else
			surrogate.callbackUpdateFunc += UpdateAnim;
    }

    //メインとなる採取物アイテム取得
    int GetMainGatherItemID(CFixedQuestData fixQuestData)
    {
        // Walks map, product, panel, influence, first power, reward type, booty and finally item.
        // Any broken link returns 0.
        int mapProductID = CGameData.GetFixedMapProductData(fixQuestData.mapID);
        // A product ID at or past the panel count would be out of range for GetFixedPanelData.
        if (mapProductID >= CGameData.GetFixedPanelDataNum())
        {
            return 0;
        }

        int panelID = CGameData.GetFixedPanelData( mapProductID ).influenceID;

        CFixedInfluenceData fixInfluenceData = CGameData.GetFixedInfluenceData(panelID);
        if( fixInfluenceData == null ) { Global.Assert( false ); return 0; }

        CFixedQuestData.REWARD_TYPE power
            = (CFixedQuestData.REWARD_TYPE)fixInfluenceData.arrayPower[0];
        // The influence's first power is treated as the reward type that picks the booty.
        if( !CFixedQuestData.IsRewardTypeValid( power ) ) { Global.Assert( false ); return 0; }
        int bootyId = fixQuestData.GetRewardID(power ,CGameData.IsExtendedQuestMode());

		// 別窓クエストならターゲットを取得できない
		if (CGameData.IsAdjustQuestLevel() && !CGameData.IsBootyIDValid(bootyId))
		{
			// In adjust mode an invalid booty returns 0 without asserting. In any other mode the
			// next line asserts.
			return 0;
		}
        if (!CGameData.IsBootyIDValid(bootyId)) { Global.Assert(false); return 0; }
        CFixedBootyData fixBootyData = CGameData.GetFixedBootyData(bootyId);
        if (fixBootyData == null) { Global.Assert(false); return 0; }
        // A valid regular item takes precedence over the probability list.
        if (CGameData.IsItemIDValid(fixBootyData.regularItemID))
        {
            return fixBootyData.regularItemID;
        }
        else
        {
            // Picks the item with the highest probability. Because the test is strict, ties keep
            // the earlier entry, and an empty list returns 0. Example: probabilities 30, 50, 50
            // pick index 1.
            int mainID = 0;
            int maxProbability = 0;
            for (int i = 0; i < fixBootyData.listItemID.Count; i++)
            {
                if (fixBootyData.listProbability[i] > maxProbability)
                {
                    mainID = fixBootyData.listItemID[i];
                    maxProbability = fixBootyData.listProbability[i];
                }
            }
            return mainID;
        }
    }

    //条件のチェックマークにアニメーションさせる
    //animCntStar
    void UpdateAnim()
    {
        // Runs on each surrogate update. Only slots whose check mark is active get a star.
        Transform transQuestDetails = uiParts.transform;

        for (int i = 0; i < CPostQuest.BONUS_MAX; i++)
        {
            GameObject goCheckStar = transQuestDetails.FindChild("SprBonusCheck" + i).gameObject;
            if (goCheckStar.activeSelf)
            {
                GameObject goStar = transQuestDetails.FindChild("SprBonusStar" + i).gameObject;
                // Slot i's window starts at (i+1)*3, so the stars are staggered by 3 counts. Slot
                // 0, with sa 3, is visible for counts 3 to 12.
                int sa = (i + 1) * 3;
                goStar.SetActive(sa + 0 <= animCntStar && animCntStar < sa + 10);
                if (animCntStar < sa + 5)
                {
                    // The alpha rises from 0 to 0.8 over counts sa to sa+4. Below sa it goes
                    // negative, but the star is hidden then.
                    goStar.GetComponent<UISprite>().alpha = 0.2f * (animCntStar - sa);
                }
                else if (animCntStar < sa + 10)
                {
                    // Here it falls from 1.0 at sa+5 to 0.2 at sa+9. Example with sa 3: count 8
                    // gives 0.2*(10-5)=1.0.
                    goStar.GetComponent<UISprite>().alpha = 0.2f * (10 - (animCntStar - sa));
                }
            }
        }

        // Increments and wraps the counter so it cycles 0 to 59. At 59 it becomes 60 % 60 = 0.
        animCntStar = ++animCntStar % 60;
    }

	void SetOpenAdjustLevel( bool enable )
	{
		// Only meaningful in adjust-level mode.
		Global.Assert(CGameData.IsAdjustQuestLevel());

        // m_IsActive is set before UpdateInfo so that opening draws the values and closing skips
        // them.
        m_IsActive = enable;
        m_goAdjustLevel.SetActive( enable );

		// Resyncs the slider to CGameData's level each time the popup opens or closes.
		AdjustSlider( CGameData.GetAdjustQuestLevel() );
        UpdateInfo();

        //オートガードを優先
        CUIScreenMask.SetActive(enable);
        CUIScreenMask.SetDepth(99);
        CUIScreenMask.SetColorColorMask(new UnityEngine.Color(0.0f, 0.0f, 0.0f, 0.5f));
	}

    public void UpdateSlider()
    {
        UISlider slider = m_goAdjustLevel.transform.FindChild( "Slider" ).GetComponent<UISlider>();
        if (m_fLastBarValue != slider.value)
        {
            // Maps the slider's 0 to 1 range onto levels 1 to MAX_QUEST_LV. Example with MAX 10:
            // the step is 1/9, so a value of 0.34 gives 3.06, which rounds to 3, giving level 4.
            float steplen = 1.0f / (CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_QUEST_LV).intValue - 1);
            float round = Mathf.Round((float)slider.value / steplen);
            CGameData.SetAdjustQuestLevel((int)round + 1);
            UpdateInfo();
        }
        // Remembering the value makes the next call recompute only after the slider moves,
        // including moves made by AdjustSlider.
        m_fLastBarValue = slider.value;
    }

    public void AdjustSlider( int aQuestLevel )
    {
        UISlider slider = m_goAdjustLevel.transform.FindChild( "Slider" ).GetComponent<UISlider>();

        // The inverse of UpdateSlider: value = (level-1)/(MAX-1). Example with MAX 10: level 4
        // gives 3/9 ≈ 0.333.
        slider.value = 1.0f / (CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_QUEST_LV).intValue - 1) * (aQuestLevel - 1);
        // MAX_QUEST_LV steps make the slider snap to exactly one position per level.
        slider.numberOfSteps = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_QUEST_LV).intValue;
    }

    UILabel GetUILabel( GameObject obj, string childName )
    {
        // A null parent returns null, and UpdateInfo's null checks skip that label. A missing
        // child trips the assert.
        if (obj == null)
        {
            return null;
        }
        Transform trans = obj.transform.FindChild( childName );
        Global.Assert(trans != null);
        return trans.GetComponent<UILabel>();
    }

    public void UpdateInfo()
    {
        // Skips drawing while the popup is closed.
        if (!m_IsActive)
        {
            return;
        }

        int questLevel = CGameData.GetAdjustQuestLevel();

        GameObject selectLevel = m_goAdjustLevel.transform.FindChild( "SelectLevel" ).gameObject;
        Global.Assert( selectLevel != null );
        if( selectLevel != null )
        {
            UILabel uiLabel = GetUILabel( selectLevel, "value" );
            if( uiLabel != null )
            {
                uiLabel.text = questLevel.ToString();
            }
        }
        
        UILabel uiLabelMagnification = GetUILabel( m_goAdjustLevel, "magnification" );
        if( uiLabelMagnification != null )
        {
            CFixedGrowthCurveData fixGrowthCurveData = CGameData.GetFixedGrowthCurveData( (int)CFixedGrowthCurveData.ID.LEVELUP_QUEST_QP_VALUE );
            Global.Assert(fixGrowthCurveData != null);
            // The QP ratio comes from the growth curve at index level-1, so level 1 reads entry 0.
            // It is shown with the percent text appended.
            int criteria = (int)fixGrowthCurveData.arrayExperience[ questLevel - 1 ];
            uiLabelMagnification.text = criteria.ToString() + CMessageManager.GetMessage(MSG_ID.SYSTEM_PERCENT, FONT_COLOR.NONE ,true);
        }
        
        UILabel uiLabelEnemyHp = GetUILabel( m_goAdjustLevel, "hp" );
        if( uiLabelEnemyHp != null && m_FixMonsterData != null )
        {
            // Integer scaling by (10+monster level)/10, multiplied before dividing. Example: hp
            // 200 at level 5 gives 200*15/10 = 300, which then goes through the level-up quest HP
            // step.
            int hp = m_FixMonsterData.hp * (10 + m_iMonsterLevel) / 10;
            uiLabelEnemyHp.text = m_FixMonsterData.AddCalcLevelupQuestHPValue(hp).ToString();
        }
        
        UILabel uiLabelEnemyAttack = GetUILabel( m_goAdjustLevel, "power" );
        if( uiLabelEnemyAttack != null && m_FixMonsterData != null )
        {
            // Attack follows the same formula. Example: attack 40 at level 5 gives 40*15/10 = 60.
            int power = m_FixMonsterData.attack * (10 + m_iMonsterLevel) / 10;
            uiLabelEnemyAttack.text = m_FixMonsterData.AddCalcLevelupQuestAttackValue(power).ToString();
        }
    }

    void ExecuteSaveLevel()
    {
        // Stores CGameData's current level under the active quest's ID.
        CGameData.SaveQuestLevel(CGameData.GetActiveQuestID() ,CGameData.GetAdjustQuestLevel());
    }
    
    int ExecuteLoadLevel()
    {
        // The result becomes CGameData's adjust level before the popup opens, both from OnClick
        // and from the QP warning.
        return CGameData.GetQuestLevel(CGameData.GetActiveQuestID(), 1);
    }
    
    void SetOpenQPWarning()
    {
        // Yes sends OPEN_ADJUST and No sends QP_WARNING_CLOSE. The handler closes the dialog, and
        // only after the close finishes does Yes clear the add-QP flag and open the level popup.
        m_MsgDialogYesNo.OpenDialog(
            CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_QP_OVER, FONT_COLOR.NONE ,true),
            CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
            (int)COMMAND.OPEN_ADJUST,
            (int)COMMAND.QP_WARNING_CLOSE,
            (int userID) =>
            {
                m_MsgDialogYesNo.CloseDialog(()=>{

                    if (userID == (int)COMMAND.OPEN_ADJUST )
                    {
                        CGameData.SetIsAddQP(false);
                        CGameData.SetAdjustQuestLevel(ExecuteLoadLevel());
                        SetOpenAdjustLevel( true );
                    }
                });
            }
        );

        // Masks the screen behind the warning dialog with the same depth and color as the popup's
        // mask.
        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(99);
        CUIScreenMask.SetColorColorMask(new Color( 0.0f, 0.0f, 0.0f, 0.5f));
    }
}
