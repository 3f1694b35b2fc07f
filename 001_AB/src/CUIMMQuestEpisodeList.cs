/*
 * Builds a vertical scrolling list with one button per area that is in the main story or character
 * category, is not area index 85 and is not hidden. Create gathers these rows and hands them to
 * the base list's Create with a fixed layout and the caller's initial scrollbar value. It then
 * sets up the entry animation for this class. Each button carries its area index as its user ID,
 * while OnClick here does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIMMQuestEpisodeList : CUIListRootV_Panel
{
    public new enum COMMAND : int
    {
        UNSELECTED = -2,
        RETURN     = -1,
        SELECT_EPISODE = 0
    };

    public new class Description
    {
        public float initScrollbarValue;
        
        /// <summary>
        /// Returns the same instance so calls can be chained, e.g. new
        /// Description().InitScrollbarValue(0.5f).
        /// </summary>
        public Description InitScrollbarValue(float f)
        {
            this.initScrollbarValue = f;
            return this;
        }
    }

    public override void OnClick(int userId)
    {
    }

    public override void InitSub()
    {
        base.InitSub();
    }

    public override void ExecuteAnimIn()
    {
        base.ExecuteAnimIn();
    }

    public override void ExecuteAnimOut()
    {
        base.ExecuteAnimOut();
    }

    public void Create(Description description)
    {
        GameObject                                   ListItemPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/EpisodeListItem") as GameObject;
        System.Collections.Generic.List<GameObject>  itemList       = new System.Collections.Generic.List<GameObject>();
        
        //ルート(全体マップ)を除いて全て調べる。
        for(int i=1; i<CGameData.GetFixedAreaDataNum(); i++)
        {
            CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(i);

            // Areas are tested in index order, so rows appear in ascending area index. The
            // category test, the fixed exclusion and the hidden state each drop an area before any
            // row object is created.
            if (   fixedAreaData.episodeCategory != DefsFixEnum.E_FIX_DEFS_VARIETY_ID.MAINSTORY
                && fixedAreaData.episodeCategory != DefsFixEnum.E_FIX_DEFS_VARIETY_ID.CHARACTER)
            {
                continue;
            }

            //禁断の迷宮は表示しない
            if (i==85)
            {
                continue;
            }

            DefsFixEnum.E_FIX_DEFS_AREA_STATE	areaState = CGameData.GetAreaData(i).GetState();
            if (areaState == DefsFixEnum.E_FIX_DEFS_AREA_STATE.HIDDEN)
            {
                continue;
            }

            GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(ListItemPrefab) as GameObject;
            
            //ページ名を記す
            UILabel lblPageName = obj.transform.FindChild("LblEpisode").GetComponent<UILabel>();
            lblPageName.text = fixedAreaData.name; 

            //ページIDを記す
            UILabel lblPageId = obj.transform.FindChild("LblEpisodeID").GetComponent<UILabel>();
            int episodeID = CUIEpisodeButtonController.GetEpisodeID(i);
            // An episode ID of zero or below leaves the ID label empty instead of showing the
            // number.
            if (episodeID > 0)
            {
                lblPageId.text = episodeID.ToString(); 
            }
            else
            {
                lblPageId.text = string.Empty;
            }

            //ボタンが押されたときのユーザーIDをセットする
            obj.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_EPISODE_LIST, i);

            itemList.Add(obj);
        }
        
        // One item per line stacks every row vertically, and the scrollbar starts at the value
        // passed in the description.
        CUIListRootV_Panel.Description root = new CUIListRootV_Panel.Description (itemList)
                                                    .Position(0, -58)
                                                    .Size(1024, 1100)
                                                    .ItemPadding(5, 5)
                                                    .MaxPerLine(1)
                                                    .InitScrollbarValue(description.initScrollbarValue);

        this.Create(root);

        SelfClassSetupAnimationIn(typeof(CUIMMQuestEpisodeList));
    }
}
