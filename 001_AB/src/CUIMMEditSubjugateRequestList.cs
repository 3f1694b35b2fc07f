/*
 * Builds the hunt-request selection list. Create gathers every valid hunt ID, sorts the IDs by
 * request type and then by ID, and makes one clickable row per hunt showing the area name, the
 * difficulty and a monster-info button. A click whose ID is zero or more is treated as a hunt ID
 * and goes to ExecuteCheck. ExecuteCheck either opens a full-box dialog or records the hunt and
 * raises CHECK_OK. Create also hooks UpdateMain into the surrogate's update callback, which relies
 * on InitSub having found lblLblRemain first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//どの画面からでも共通で呼び出せる場合はCUIManager.UI_PARTS_IDを使えばよいが
//演出の都合等により一時しのぎとして各画面で固有クラスを使用する場合は
//そのIDを以下のenumに格納する

public class CUIMMEditSubjugateRequestList : CUIListRootV_Panel
{
	/// <summary>
	/// Nonnegative values are hunt IDs coming from list rows, and header and monster-info commands
	/// are negative. DIALOG_OK and ITEM_CANCEL share the value 0 with SUBJUGATE_QUEST.
	/// </summary>
	public enum COMMAND
	{
		SUBJUGATE_QUEST = 0,
        RETURN = -1,
        CHECK_OK = -2,

        RANKING = -10,
        BONUS_LIST = -11,
        HISTORY = -12,

        /// <summary>
        /// Monster-info buttons use MONSTER_INFO minus the hunt ID, so hunt 3 gives -1003. This
        /// keeps them apart from row clicks, which are never negative.
        /// </summary>
        MONSTER_INFO = -1000,

        DIALOG_OK    = 0,

        ITEM_CANCEL = 0,
        ITEM_MIX    = 1,
        ITEM_ADD    = 2,
	}
	private enum PARTS
	{
		LIST = 0,
		INFO,
        MAIN,

        BTN_BONUS_LIST,
        BTN_RANKING,
        BTN_HISTORY
	}
	
    const int LIST_H = 892;
    const int LIST_Y = -216;

    //開催情報の表示
    private GameObject goSprPlayBatch;
    /// <summary>
    /// The remaining-time label is found in InitSub and rewritten on every UpdateRemain call.
    /// </summary>
    private UILabel lblLblRemain;

    CUIUtl.CUIMsgDialog3 msgDialog3 = new CUIUtl.CUIMsgDialog3();

    public CUIMMEditSubjugateRequestList()
        : base()
	{

    }

    public override void OnClick(int userId)
    {
        // Row clicks carry the hunt ID, which is at least 0. Negative command IDs are not handled
        // in this method.
        if (userId >= (int)COMMAND.SUBJUGATE_QUEST)
        {
            ExecuteCheck(userId);
        }
    }

    public override void InitSub()
	{
		base.InitSub();

        // Extended quest mode is switched off each time this screen initialises.
        CGameData.SetExtendedQuestMode(false);

        uiPartsList[(int)PARTS.INFO].transform.SetLocalPosY(216.0f);
        uiPartsList[(int)PARTS.MAIN].transform.SetLocalPosY(216.0f);
        
        {
            // SprPlayBatch and LblRemain are resolved here and used by Create and UpdateRemain, so
            // InitSub must run before Create.
            Transform main = uiPartsList[(int)PARTS.MAIN].transform;

            goSprPlayBatch = main.FindChild("SprPlayBatch").gameObject;
            lblLblRemain = main.FindChild("LblRemain").GetComponent<UILabel>();
        }

        SubjugateRequestUtility.SetSubjugateRequestInfoBtn(
            uiPartsList[(int)PARTS.BTN_BONUS_LIST], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST, (int)COMMAND.BONUS_LIST, false,
            uiPartsList[(int)PARTS.BTN_RANKING], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST, (int)COMMAND.RANKING, false,
            uiPartsList[(int)PARTS.BTN_HISTORY], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST, (int)COMMAND.HISTORY, false
            );

    }
	
	//採用するアニメーションに応じて以下のExecuteを書き換える
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}

    public class Description
    { 
        public Description()
        {
        }
    }

    public void Create(Description description)
    {
        GameObject c_lane = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Edit/SubjugateRequestListItem") as GameObject;

        List<GameObject> list = new List<GameObject>();

        List<int> aryHuntID = new List<int>();
        // Keeps the IDs from 0 up to the hunt count that are valid and have fixed data.
        for (int i = 0; i < CGameData.GetFixedHuntDataNum(); i++)
        {
            if (!CGameData.IsHuntIDValid(i)) continue;
            CFixedHuntData data = CGameData.GetFixedHuntData(i);
            if (data == null) continue;
            aryHuntID.Add(i);
        }
        //ソート。依頼タイプ順、同じタイプ内はID順に並びかえる。
        aryHuntID.Sort((a, b) => {
            // The sort key is requestType * 1000 + id. Type 1, ID 5 gives 1005, and type 0, ID 7
            // gives 7, so type 0 sorts first. Within one type, the lower ID comes first. This
            // holds while IDs stay below 1000.
            return CGameData.GetFixedHuntData(a).requestType * 1000 + a
                - CGameData.GetFixedHuntData(b).requestType * 1000 - b;
            
        });


        for (int i = 0; i < aryHuntID.Count; ++i)
        {
            int huntID = aryHuntID[i];

            CFixedHuntData data = CGameData.GetFixedHuntData(huntID);
            int areaID = data.areaID;
            // The difficulty is taken from the first quest found in the hunt's area.
            int difficulty = nGetAreaDifficulty(areaID);

            GameObject lane = CSingleton<CInstanceManager>.Instance.Instantiate(c_lane) as GameObject;

            //セルのクリック検知用IDを設定。
            CUIButtonClickAnimation buttonClickAnimation = lane.GetComponent<CUIButtonClickAnimation>();
            // The row's click ID is the hunt ID itself, which OnClick forwards to ExecuteCheck.
            buttonClickAnimation.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST,
                huntID);

            {
                UILabel uiQuestName = lane.transform.FindChild("LblQuestName").GetComponent<UILabel>();
                // Line breaks in the area name are removed, giving a single-line label.
                uiQuestName.text = CGameData.GetFixedAreaData(areaID).name
                    .Replace("\n", string.Empty);
            }
            {
                UILabel uiQuestDifficulty = lane.transform.FindChild("LblDifficultyNum").GetComponent<UILabel>();
                // A difficulty of 0 or less is shown as dashes.
                if (difficulty <= 0)
                    uiQuestDifficulty.text = "--";
                else
                    uiQuestDifficulty.text = difficulty.ToString();
            }
            {
                UISprite spr = lane.transform.FindChild("SprBG").GetComponent<UISprite>();
                spr.spriteName = "90_btn_list_0";
            }
            {
                //モンスター情報ボタン
                Transform tr = lane.transform.FindChild("MonsterIcon");
                tr.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST,
                    (int)COMMAND.MONSTER_INFO - huntID
                    );
            }

            list.Add(lane);
        }

        CUIListRootV_Panel.Description description_list = new CUIListRootV_Panel.Description(list).Position(0, LIST_Y).Size(1080, LIST_H)
            .ItemPadding(0.0f, 10).MaxPerLine(1);
        this.Create(description_list);

        {
            // The play-batch display receives the sorted hunt ID list.
            SubjugateRequestUtility.SetSubjugateRequestFreePlay(goSprPlayBatch, aryHuntID);
        }

        {
            SubjugateRequestUtility.SetSubjugateRequestInfoNum(uiPartsList[(int)PARTS.INFO]);
        }

        // UpdateMain is attached to the per-update callback. Each call to Create adds one more
        // subscription.
        if (surrogate.callbackUpdateFunc == null)
            surrogate.callbackUpdateFunc = UpdateMain;
        else
            surrogate.callbackUpdateFunc += UpdateMain;

        this.SelfClassSetupAnimationIn(typeof(CUIMMEditSubjugateRequestList));
    }

    private void UpdateMain()
    {
        UpdateRemain();
    }

    private void UpdateRemain()
    {
        TimeSpan ts = SubjugateRequestUtility.GetSubjugateRequestRemain();

        // A negative span shows dashes. Otherwise two units are shown, with the second padded to
        // two digits: 1 day 5 hours shows 1 day 05 hours, and 3 minutes 7 seconds shows 3 minutes
        // 07 seconds. Under a minute, only the seconds are shown.
        if (ts.Ticks < 0)
        {
            lblLblRemain.text = "残り " + "ーー";
        }
        else
        if (ts.Days > 0)
        {
            lblLblRemain.text = "残り " + ts.Days + "日"
                + ts.Hours.ToString("00") + "時間"
                ;
        }
        else
        if (ts.Hours > 0)
        {
            lblLblRemain.text = "残り " + ts.Hours + "時間"
                + ts.Minutes.ToString("00") + "分"
                ;
        }
        else
        if (ts.Minutes > 0)
        {
            lblLblRemain.text = "残り " + ts.Minutes + "分"
                + ts.Seconds.ToString("00") + "秒"
                ;
        }
        else
        {
            lblLblRemain.text = "残り " + ts.Seconds + "秒";
        }

    }

    /// <summary>
    /// エリアに属する最初のクエストの難易度を返す関数。
    /// </summary>
    int nGetAreaDifficulty(int areaID)
    {
        // Scans quest IDs from 1, so ID 0 is never considered, and stops at the first quest in the
        // area.
        for(int loop = 1, loopMax = CGameData.GetFixedQuestDataNum()
            ;loop < loopMax; ++loop)
        {
            CFixedQuestData data = CGameData.GetFixedQuestData(loop);
            if (data.areaID != areaID) continue;

            // The raw difficulty is shifted up by 1, so a raw 0 reads as 1.
            return 1 + CGameData.GetFixedQuestData(loop).GetDifficulty(false);
        }
        // If the area has no quest, a warning is raised and the result falls back to 1.
        Global.Warn();
        return 1;
    }

    /// <summary>
    /// 討伐依頼を開始する前に行う、ボックス容量との比較チェッカー。
    /// </summary>
    private void ExecuteCheck(int huntRequestID)
    {
        // The check fails when the container holds more entries than the player's capacity.
        // Capacity 100 with 101 entries opens the dialog, and the quest is not started.
        if (CGameData.GetPlayerData().GetContainerCapacity() < CValiableDataMgr.CONTAINER.LIST.Count)
        {
            //ボックス容量を超えている場合は合成・拡張を促すダイアログを表示する。
            msgDialog3.OpenDialogBtn(
                CMessageManager.GetMessage(MSG_ID.MENU_CONTENAFULL_CH, FONT_COLOR.NONE, true),
                "90_btn_chougou_l_0", "90_btn_kakuchou_0", "90_btn_return_l_0", CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                1, 2, (int)COMMAND.DIALOG_OK, SE_ID.DECIDE, SE_ID.DECIDE, SE_ID.CANCEL01, userID =>
                {
                    msgDialog3.CloseDialog(() =>
                    {
                        // Result 0 only closes the dialog, 1 moves to the MIX scene, and any other
                        // value goes to the shop's container expansion.
                        if (userID == 0)
                        {
                        }
                        else
                        if (userID == 1)
                        {
                            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MIX);
                        }
                        else
                        {
                            // The return state is stored before the scene change and points back
                            // to this list's town state.
                            CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
                            CMainMenuSceneBase.returnState.state = (int)CMMTownScene.STATE.TOWN_SUBJUGATE_REQUEST_LIST;
                            CMainMenuSceneBase.returnState.parameter = CGameData.CalculateRequirementExpandContainerCount(0);
                            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.EXPAND_CONTAINER);
                        }
                    });
                });
            return;
        }

        // The remembered active quest ID is cleared before the hunt is accepted.
        CMMQuestStartScene.historyActiveQuestID = 0;

        // Without an attached click callback, no hunt is recorded and no CHECK_OK is sent.
        if (callbackOnClickFunc != null)
        {
            //クエストを受ける
            CGameData.SetActiveHuntRequestID(huntRequestID);

            CSingleton<CUIManager>.Instance.CallOnClick(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST, (int)COMMAND.CHECK_OK);
        }
    }

}
