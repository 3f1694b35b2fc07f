/*
 * Builds the hunt-request history screen as a vertical, one-column list panel. InitSub positions
 * the info and list parts and wires the three header buttons. Create then takes a Description,
 * whose constructor strips entries with quest ID 0. It clones one row prefab per remaining entry,
 * or a single placeholder row when none remain, and hands the rows to the base list. Each row is
 * then filled through SetHistoryColumn or SetNoHistoryColumn. The background part is rearranged
 * and the info counter set after the rows, and the in-animation is configured last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//どの画面からでも共通で呼び出せる場合はCUIManager.UI_PARTS_IDを使えばよいが
//演出の都合等により一時しのぎとして各画面で固有クラスを使用する場合は
//そのIDを以下のenumに格納する

public class CUIMMEditSubjugateRequestHistory : CUIListRootV_Panel
{
	//リストの描画位置
	const int LIST_X = 0;
	/// <summary>
	/// LIST_Y and the size constants below define the list rectangle used in Create. The depth
	/// value below is added to each row widget's depth in SetHistoryColumn and SetNoHistoryColumn.
	/// </summary>
	const int LIST_Y = -198;
	//リストの高さ
	const int LIST_H = 950;
	//リストの横幅
	const int LIST_W = 929;
	//リストのデプス調整値
	const int LIST_DEPTH_ADJUSTMENT_VALUE = 10;
	//背景デプスの調整値
	const int BACK_DEPTH_ADJUSTMENT_VALUE = 0;
	
	/// <summary>
	/// Click values handed to the header buttons in InitSub.
	/// </summary>
	public enum COMMAND
	{
		RETURN = -1,

        RANKING = 10,
        BONUS_LIST = 11,
        HISTORY = 12,
	}
	/// <summary>
	/// Indexes into the inherited uiPartsList, used as (int)PARTS.X. The enum order is the index,
	/// so inserting a member shifts every later index.
	/// </summary>
	private enum PARTS
	{
		LIST = 0,
		BACK_GROUND,
		INFO,

        BTN_BONUS_LIST,
        BTN_RANKING,
        BTN_HISTORY
	}
	
	public CUIMMEditSubjugateRequestHistory() : base()
	{

	}
	
	public override void OnClick(int userId)
	{	
	}
	
	public override void InitSub()
	{
		base.InitSub();

        // INFO and LIST are both moved to local y 198 with x kept at 0.
        uiPartsList[(int)PARTS.INFO].transform.SetLocalPosXY(0.0f, 198.0f);

        // Configures the bonus-list, ranking and history buttons in one call. Each button gets
        // this screen's part ID, a click value and a flag.
        SubjugateRequestUtility.SetSubjugateRequestInfoBtn(
            uiPartsList[(int)PARTS.BTN_BONUS_LIST], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_HISTOY, (int)COMMAND.BONUS_LIST, false,
            uiPartsList[(int)PARTS.BTN_RANKING], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_HISTOY, LIST_DEPTH_ADJUSTMENT_VALUE, true,
            uiPartsList[(int)PARTS.BTN_HISTORY], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_HISTOY, (int)COMMAND.HISTORY, true
            );


        uiPartsList[(int)PARTS.LIST].transform.SetLocalPosXY(0.0f, 198.0f);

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

    /// <summary>
    /// Carries the history data into Create.
    /// </summary>
    public class Description
    {
        public CHuntRequestHistoryList list;
        public Description(CHuntRequestHistoryList list)
        {
            this.list = list;
            // Removes entries with quest ID 0 in place, so the caller's list object changes too.
            // Create only ever sees rows with a nonzero quest ID.
            this.list.LIST.RemoveAll(data => data.GetQuestID() == 0);
        }
    }

    public void Create(Description description)
    {
        // The row prefab is loaded once and cloned for every row below.
        GameObject c_lane = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Edit/SubjagateRequestHistoryItem") as GameObject;

        List<GameObject> list = new List<GameObject>();
        // num comes from Count() on the wrapper, while rows are later read from its LIST by index,
        // so both must agree on the entry count. With 3 entries, 3 rows are cloned and filled from
        // indexes 0 to 2.
        int num = description.list.Count();
        for(int i = 0; i < num; ++i)
        {
            GameObject lane = CSingleton<CInstanceManager>.Instance.Instantiate(c_lane) as GameObject;
            list.Add(lane);
        }
        // An empty history still gets one row, so the list shows a single placeholder instead of
        // nothing.
        if( num == 0 )
        {
            GameObject lane = CSingleton<CInstanceManager>.Instance.Instantiate(c_lane) as GameObject;
            list.Add(lane);
        }

        // One item per line with 5 units of vertical padding gives a single column inside the
        // LIST_X/LIST_Y, LIST_W by LIST_H rectangle.
        CUIListRootV_Panel.Description description_list = new CUIListRootV_Panel.Description(list).Position(LIST_X, LIST_Y).Size(LIST_W, LIST_H)
            .ItemPadding(0.0f, 5.0f).MaxPerLine(1);
        // Calls the base overload, which takes the list description rather than this class's
        // Description.
        this.Create(description_list);

        // Rows are filled only after the panel is built from them. list[i] pairs with LIST[i] by
        // index.
        for (int i = 0; i < num; ++i)
        {
            SetHistoryColumn(list[i], description.list.LIST[i]);
        }
        if (num == 0)
        {
            // In this branch only the placeholder row exists, so index 0 is switched to the empty
            // layout.
            SetNoHistoryColumn(list[0]);
        }

        // The background and the info counter are set after the list, and the in-animation is
        // configured last.
        SetBackGround(uiPartsList[(int)PARTS.BACK_GROUND]);
        SubjugateRequestUtility.SetSubjugateRequestInfoNum(uiPartsList[(int)PARTS.INFO]);

        this.SelfClassSetupAnimationIn(typeof(CUIMMEditSubjugateRequestHistory));
    }

    /// <summary>
    /// Hides the Complete child of the background part, then moves and resizes its window and
    /// list-base sprites.
    /// </summary>
    private void SetBackGround(GameObject prefab)
    {
        Debug.Log(prefab.name);

        // FindChild results are dereferenced directly, so each named child must exist in the
        // background prefab.
        GameObject goSpriteComplete = prefab.transform.FindChild("Complete").gameObject;
        GameObject goSpriteWindow = prefab.transform.FindChild("SprWindow").gameObject;
        GameObject goSpriteList = prefab.transform.FindChild("SprListBase").gameObject;

        UISprite uiSprite            = null;

        Action<GameObject> depthPlus = (GameObject obj) =>
        {
            uiSprite = ((GameObject)obj).GetComponent("UISprite") as UISprite;

            if (uiSprite != null)
                uiSprite.depth = uiSprite.depth;

            uiSprite = null;
        };

        Action<GameObject> hideObject = (GameObject obj) =>
        {
            obj.SetActive(false);
        };

        // arrange reads the Vector4 as x and y position, then height in z and width in w. The size
        // is only applied when a UISprite is present.
        Action<GameObject, Vector4> arrange = (GameObject obj, Vector4 v) =>
        {
            uiSprite = obj.GetComponent("UISprite") as UISprite;
            obj.transform.SetLocalPosXY(v.x, v.y);

            if (uiSprite != null)
            {
                uiSprite.height = (int)(v.z);
                uiSprite.width = (int)(v.w);
            }

            uiSprite = null;
        };

        hideObject(goSpriteComplete);
        depthPlus(goSpriteWindow);
        depthPlus(goSpriteList);

        // The window goes to (0, 138) with height 1344 and width 1144. The list base goes to (0.5,
        // 0) with height 999 and width 1002.
        arrange(goSpriteWindow, new Vector4(0, 138, 1344, 1144));
        arrange(goSpriteList, new Vector4(0.5f, 000, 999, 1002));
        
    }

    /// <summary>
    /// Fills one row from a history entry. It hides the empty-history label and raises every
    /// visible widget's depth. It then writes the quest name, three party faces, the points and a
    /// relative date.
    /// </summary>
    private void SetHistoryColumn(GameObject prefab, CHuntRequestHistoryData data)
    {
        GameObject goSpriteBase = prefab.transform.FindChild("SprBase").gameObject;
        GameObject goLblQuestName = prefab.transform.FindChild("SprBase/LblQuestName").gameObject;
        GameObject goLblSubjagateRequestPoint = prefab.transform.FindChild("SprBase/SubjagateRequestPoint/LblSubjagateRequestPoint").gameObject;
        GameObject goLblSubjagateRequestPointUnit = prefab.transform.FindChild("SprBase/SubjagateRequestPoint/LblSubjagateRequestPointUnit").gameObject;
        GameObject goLblDate = prefab.transform.FindChild("SprBase/LblDate").gameObject;

        GameObject goLblNoHistory = prefab.transform.FindChild("SprBase/LblNoHistory").gameObject;

        GameObject goCharacterIconStlBase0 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame0/TexCharacterIcon0").gameObject;        
        GameObject goCharacterIconStlBase1 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame1/TexCharacterIcon1").gameObject;        
        GameObject goCharacterIconStlBase2 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame2/TexCharacterIcon2").gameObject;
        GameObject goSpriteCharacterFrame0 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame0").gameObject;
        GameObject goSpriteCharacterFrame1 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame1").gameObject;
        GameObject goSpriteCharacterFrame2 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame2").gameObject;

        // Elapsed time since the entry's date, computed once and used by the date label below.
        System.TimeSpan ts = CGameData.GetCurrentTime() - data.GetDate();

        // Shared scratch references that every helper lambda assigns; depthPlus resets them to
        // null afterwards.
        UILabel uiLabel             = null;
        UISprite uiSprite           = null;
        UITexture uiTexture         = null;

        #region DrawSetUp
        // preFormatColor prepends a color code to whatever text the label already holds, so it has
        // to run after that text is set.
        Action<GameObject, FONT_COLOR> preFormatColor = (a, fontColor) =>
        {
            uiLabel = ((GameObject)a).GetComponent("UILabel") as UILabel;
            if (uiLabel != null)
            {
                uiLabel.text = CMessageManager.GetColorCode(fontColor) + uiLabel.text;
            }
        };

        // Adds LIST_DEPTH_ADJUSTMENT_VALUE (10) to the depth of each UILabel, UISprite and
        // UITexture found on the object. A widget at depth 3 ends at 13.
        Action<GameObject> depthPlus = (GameObject obj) =>
        {
            int depth = LIST_DEPTH_ADJUSTMENT_VALUE;

            uiLabel = obj.GetComponent("UILabel") as UILabel;
            uiSprite = obj.GetComponent("UISprite") as UISprite;
            uiTexture = obj.GetComponent("UITexture") as UITexture;

            if (uiLabel != null)
                uiLabel.depth += depth;

            if (uiSprite != null)
                uiSprite.depth += depth;

            if (uiTexture != null)
                uiTexture.depth += depth;

            uiLabel = null;
            uiTexture = null;
            uiSprite = null;
        };

        // An invalid character ID raises an assertion and returns early, leaving that icon's
        // texture unchanged.
        Action<GameObject, int> update_party = (result, chara_id) =>
        {
            uiTexture = ((GameObject)result).GetComponent("UITexture") as UITexture;
            
            if (CGameData.IsCharacterIDValid(chara_id) == false)
            {
                Global.Assert(false, "履歴のキャラクターID( " + chara_id + " )が不正です。");
                return;
            }

            CSingleton<CUICharaStlManager>.Instance.SetupTexture(
                uiTexture, CUICharaStlManager.CALL_TYPE.FACE_138x138, chara_id
            );
        };

        Action<GameObject> hideText = (GameObject obj) =>
        {
            obj.SetActive(false);
        };

        #endregion
        
        hideText(goLblNoHistory);
        
        // Every widget that stays visible gets the same +10, so their order relative to each other
        // is unchanged.
        depthPlus(goSpriteBase);
        depthPlus(goLblQuestName);
        depthPlus(goCharacterIconStlBase0);
        depthPlus(goCharacterIconStlBase1);
        depthPlus(goCharacterIconStlBase2);
        depthPlus(goSpriteCharacterFrame0);
        depthPlus(goSpriteCharacterFrame1);
        depthPlus(goSpriteCharacterFrame2);
        depthPlus(goLblSubjagateRequestPoint);
        depthPlus(goLblSubjagateRequestPointUnit);
        depthPlus(goLblDate);
        
        {
            uiLabel = goLblQuestName.GetComponent("UILabel") as UILabel;
            // The quest name comes from the fixed quest table by the entry's quest ID. The
            // Description constructor ensures this ID is not 0.
            uiLabel.text = CGameData.GetFixedQuestData(data.GetQuestID()).name;
        }
        
        {
            // Party slots 0, 1 and 2 map to icon textures 0, 1 and 2.
            update_party(goCharacterIconStlBase0, (int)data.GetPartyMemberID(CPartyData.MEMBER.MEMBER_0));
            update_party(goCharacterIconStlBase1, (int)data.GetPartyMemberID(CPartyData.MEMBER.MEMBER_1));
            update_party(goCharacterIconStlBase2, (int)data.GetPartyMemberID(CPartyData.MEMBER.MEMBER_2));
        }
        
        {
            uiLabel = goLblSubjagateRequestPoint.GetComponent("UILabel") as UILabel;
            uiLabel.text = data.GetHuntPoint().ToString();
        }
        
        {
            uiLabel = goLblDate.GetComponent("UILabel") as UILabel;

            // A negative span, meaning the date is after the current time, shows dashes. Otherwise
            // the largest nonzero unit wins: 1 day 3 hours shows the day count, and 2 hours 40
            // minutes shows 2 hours.
            if (ts.Ticks < 0)
            {
                uiLabel.text = "--";
            }
            else if (ts.Days > 0)
            {
                uiLabel.text = ts.Days + "日前";
            }
            else if (ts.Hours > 0)
            {
                uiLabel.text = ts.Hours + "時間前";
            }
            else if (ts.Minutes > 0)
            {
                uiLabel.text = ts.Minutes + "分前";
            }
            else
            {
                // Anything under a minute, including zero, is shown as one minute ago.
                uiLabel.text = "1分前";
            }
        }

        // Colors are applied last because each call prefixes the current text. Applied earlier,
        // the text assignments above would overwrite the color code.
        preFormatColor(goLblQuestName, FONT_COLOR.DEFAULT);
        preFormatColor(goLblSubjagateRequestPoint, FONT_COLOR.DEFAULT);
        // The unit label keeps its prefab text and only gains the color prefix.
        preFormatColor(goLblSubjagateRequestPointUnit, FONT_COLOR.DEFAULT);
        preFormatColor(goLblDate, FONT_COLOR.DEFAULT);
    }

    /// <summary>
    /// Turns a row into the empty-history placeholder. It hides the quest name, icons, frames,
    /// points and date, and raises only the base sprite and the no-history label by the depth
    /// offset.
    /// </summary>
    private void SetNoHistoryColumn(GameObject prefab)
    {
        GameObject goSpriteBase = prefab.transform.FindChild("SprBase").gameObject;
        GameObject goLblQuestName = prefab.transform.FindChild("SprBase/LblQuestName").gameObject;
        GameObject goLblSubjagateRequestPoint = prefab.transform.FindChild("SprBase/SubjagateRequestPoint/LblSubjagateRequestPoint").gameObject;
        GameObject goLblSubjagateRequestPointUnit = prefab.transform.FindChild("SprBase/SubjagateRequestPoint/LblSubjagateRequestPointUnit").gameObject;
        GameObject goLblDate = prefab.transform.FindChild("SprBase/LblDate").gameObject;

        GameObject goLblNoHistory = prefab.transform.FindChild("SprBase/LblNoHistory").gameObject;

        GameObject goCharacterIconStlBase0 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame0/TexCharacterIcon0").gameObject;
        GameObject goCharacterIconStlBase1 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame1/TexCharacterIcon1").gameObject;
        GameObject goCharacterIconStlBase2 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame2/TexCharacterIcon2").gameObject;
        GameObject goSpriteCharacterFrame0 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame0").gameObject;
        GameObject goSpriteCharacterFrame1 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame1").gameObject;
        GameObject goSpriteCharacterFrame2 = prefab.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame2").gameObject;

        UILabel uiLabel = null;
        UISprite uiSprite = null;
        UITexture uiTexture = null;
        
        #region DrawSetUp
        Action<GameObject, FONT_COLOR> preFormatColor = (a, fontColor) =>
        {
            uiLabel = ((GameObject)a).GetComponent("UILabel") as UILabel;
            if (uiLabel != null)
            {
                uiLabel.text = CMessageManager.GetColorCode(fontColor) + uiLabel.text;
            }
        };

        Action<GameObject> depthPlus = (GameObject obj) =>
        {
            int depth = LIST_DEPTH_ADJUSTMENT_VALUE;

            uiLabel = obj.GetComponent("UILabel") as UILabel;
            uiSprite = obj.GetComponent("UISprite") as UISprite;
            uiTexture = obj.GetComponent("UITexture") as UITexture;

            if (uiLabel != null)
                uiLabel.depth += depth;

            if (uiSprite != null)
                uiSprite.depth += depth;

            if (uiTexture != null)
                uiTexture.depth += depth;

            uiLabel = null;
            uiSprite = null;
            uiTexture = null;
        };

        Action<GameObject> hideText = (GameObject obj) =>
        {
            obj.SetActive(false);
        };
        
        #endregion
        
        // Hidden objects keep their depth; only the two widgets that stay visible are adjusted
        // below.
        hideText(goLblQuestName);
        hideText(goCharacterIconStlBase0);
        hideText(goCharacterIconStlBase1);
        hideText(goCharacterIconStlBase2);
        hideText(goSpriteCharacterFrame0);
        hideText(goSpriteCharacterFrame1);
        hideText(goSpriteCharacterFrame2);
        hideText(goLblSubjagateRequestPoint);
        hideText(goLblSubjagateRequestPointUnit);
        hideText(goLblDate);
        
        depthPlus(goSpriteBase);
        depthPlus(goLblNoHistory);

        uiLabel = goLblNoHistory.GetComponent("UILabel") as UILabel;

        preFormatColor(goLblQuestName, FONT_COLOR.DEFAULT);
    }
}
