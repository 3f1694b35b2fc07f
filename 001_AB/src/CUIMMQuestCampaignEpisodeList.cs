/*
 * Builds a vertically scrolling list of campaign episodes for one world. Create walks the fixed
 * areas whose world matches the id taken from the Description, makes one list item per area,
 * labels it with the area name and picks a state marker from the clear ranks of that area's
 * quests. Each item is tagged with its area index, and the items go to the base panel's Create
 * with a fixed layout before the in-animation is set up.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIMMQuestCampaignEpisodeList
    : CUIListRootV_Panel
{
    /// <summary>
    /// Command values start at RETURN = -1, so SELECT_EPISODE takes 0.
    /// </summary>
    public enum COMMAND : int
    {
        RETURN = -1,
        SELECT_EPISODE,
    };

    private int worldID = -1;

    public CUIMMQuestCampaignEpisodeList()
        : base()
    {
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

    /// <summary>
    /// Settings for Create. InitScrollbarValue returns the same instance so it can be chained after
    /// the constructor.
    /// </summary>
    public class Description
    {
        public int worldID = -1;
        public float initScrollbarValue;

        public Description(int worldID)
        {
            this.worldID = worldID;
        }

        public Description InitScrollbarValue(float f)
        {
            this.initScrollbarValue = f;
            return this;
        }
    }

    public void Create(Description description)
    {
        worldID = description.worldID;

        GameObject prefabEpisodeListItem = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/CampaignEpisodeListItem") as GameObject;
        List<GameObject> goList = new List<GameObject>();

        // The loop starts at 1, so area index 0 is never listed. Areas of other worlds are
        // skipped, which leaves the items in area index order.
        for(int fixedAreaDataIdx = 1; fixedAreaDataIdx < CGameData.GetFixedAreaDataNum(); ++fixedAreaDataIdx)
        {
            CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(fixedAreaDataIdx);
            if(fixedAreaData.worldID != worldID)
            {// このワールドのエリアではない
                continue;
            }

            GameObject item = CSingleton<CInstanceManager>.Instance.Instantiate(prefabEpisodeListItem) as GameObject;

            // エピソード名表示
            UILabel lblEpisode = item.transform.FindChild("LblEpisode").GetComponent<UILabel>();
            lblEpisode.text = fixedAreaData.name;

            // State表示切替
            {
                bool hasNew = false;
                bool hasNoClear = false;
                bool allClear = true;
                bool allPerfect = true;
                bool replyRoot = false;
                // The flags are reset for each area. Quest progress is read with the same index as
                // the fixed quest data.
                for(int fixedQuestDataIdx = 1, fixedQuestDataNum = CGameData.GetFixedQuestDataNum(); fixedQuestDataIdx < fixedQuestDataNum; ++fixedQuestDataIdx)
                {
                    CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(fixedQuestDataIdx);
                    CQuestData questData = CGameData.GetQuestData(fixedQuestDataIdx);

                    if(fixedQuestData.areaID != fixedAreaDataIdx)
                    {// このエリアのクエストではない
                        continue;
                    }

                    // Each quest chooses between its reply rank and its normal rank on its own.
                    // The sub-condition check below makes the same choice.
                    replyRoot = questData.IsReplyQuest();
                    DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK clearRank = (replyRoot) ? questData.GetReplyClearRank() : questData.GetClearRank();
                    // The rank is read before this check, but a boss-next quest sets no flag.
                    if(CUIMapController.IsBossNextQuest(fixedQuestDataIdx))
                    {// ボス該当は処理免除
                        continue;
                    }

                    // One unlocked quest is enough for NEW, so the scan of this area's quests
                    // stops here.
                    if(clearRank == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED)
                    {// new
                        hasNew = true;
                        allClear = false;
                        break;
                    }
                    else if(clearRank == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED || (int)clearRank == 0)
                    {// 未クリア
                        hasNoClear = true;
                        allClear = false;
                    }
                    else if(clearRank == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)
                    {// クリア済み
                        // Only the first three sub-conditions are checked. The first one not
                        // cleared sets allPerfect to false and ends only this inner loop.
                        for(int subConditionIdx = 0; subConditionIdx < 3; ++subConditionIdx)
                        {
                            if((int)fixedQuestData.arraySubCondition[subConditionIdx] == 0)
                            {// サブ条件なし
                                continue;
                            }

                            // サブ条件の状況を確認
                            bool loadSaveData = false;
                            if(( (replyRoot)
                              && (!questData.IsReplySubQuestCleared(subConditionIdx, loadSaveData)))
                            || (!(replyRoot)
                              && (!questData.IsSubQuestCleared(subConditionIdx, loadSaveData))))
                            {// パーフェクトではない
                                allPerfect = false;
                                break;
                            }
                        }
                    }
                }

                GameObject goState = item.transform.FindChild("SprState").gameObject;
                UISprite sprState = goState.GetComponent<UISprite>();
                // NEW wins over all cleared, and all cleared wins over hiding the marker. An area
                // with no counted quests keeps allClear and allPerfect true, so it shows the
                // perfect marker.
                if(hasNew)
                {// NEW
                    goState.SetActive(true);
                    sprState.spriteName = "03_mrk_map_new";
                    sprState.width = 92;
                }
                else if(allClear)
                {// 全クリア
                    goState.SetActive(true);
                    sprState.spriteName = (allPerfect) ? "03_mrk_map_parfect" : "03_mrk_map_clear";
                    sprState.width = 128;
                }
                else if(hasNoClear)
                {// 全クリアではない
                    goState.SetActive(false);
                }
                else
                {// 想定外の状態
                    Global.Warn();
                }
            }

            CUIButtonClickAnimation script = item.GetComponent<CUIButtonClickAnimation>();
            // The area index becomes the item's user id under this panel's parts id, so a click
            // can be traced back to its area.
            script.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_CAMPAIGN_EPISODE_LIST, fixedAreaDataIdx);

            goList.Add(item);
        }

        // Places one item per line in a 1024 by 1100 view at (0, -58) with a padding of 5 each
        // way. The scrollbar starts at the value passed in the Description.
        CUIListRootV_Panel.Description desc = new CUIListRootV_Panel.Description(goList).Position(0, -58).Size(1024, 1100).ItemPadding(5, 5).MaxPerLine(1)
            .InitScrollbarValue(description.initScrollbarValue)
            ;
        Create(desc);

        SelfClassSetupAnimationIn(typeof(CUIMMQuestCampaignEpisodeList));
    }
}
