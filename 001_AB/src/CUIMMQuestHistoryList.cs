/*
 * Shows a vertical list of previously played quests, one row per history item, with area name,
 * episode ID and quest name, and a suffix on extended quests. GetUserID decides per row whether it
 * can be pressed now. Day-category areas need an area banner whose day mask includes today, and
 * special-category areas need an area or world banner whose time window contains the current time.
 * Every other area is always pressable. Create stores the history list and builds the rows, and
 * the enableTouch setter later reuses that list to recompute which row colliders stay enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CUIMMQuestHistoryList : CUIListRootV_Panel
{
    public new enum COMMAND : int
    {
        UNSELECTED = -2,
        RETURN     = -1,
        SELECT_HISTORY = 0
    }
    /// <summary>
    /// Create keeps a reference to this same list, not a copy.
    /// </summary>
    public new class Description
    {
        public List<CHistoryListItem> historyList;

        public Description(List<CHistoryListItem> historyList)
        {
            this.historyList = historyList;
        }
    }

    /// <summary>
    /// Set by Create. Create must run before enableTouch is set to true, since that setter reads
    /// historyList.Count.
    /// </summary>
    private List<CHistoryListItem> historyList;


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

    public override bool enableTouch
    {
        set
        {
            dragUIPanel.widgetsAreStatic = !value;
            this.outlineBoxCollider.enabled = value;
            
            if(value)
            {
                // Rows are matched to history entries by position. Availability is recomputed from
                // the current time each time touch is turned on, so a row can change between
                // pressable and unpressable across calls.
                for(int historyConut = 0; historyConut < historyList.Count; historyConut++)
                {
                    GameObject obj = itemList[historyConut];
                    if(obj.GetComponent<BoxCollider>())
                    {
                        obj.GetComponent<BoxCollider>().enabled = true;
                        
                        CHistoryListItem historyListItem = historyList[historyConut];
                        int userID = this.GetUserID(historyListItem, historyConut);
                        
                        if(userID == (int)COMMAND.UNSELECTED)
                        {
                            obj.GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                }
            }
            else
            {
                // Turning touch off disables the BoxCollider of whatever children the drag panel
                // has, without consulting the history list.
                foreach(Transform item in this.dragPanel.transform)
                {
                    if(item.GetComponent<BoxCollider>())
                    {
                        item.GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }

            // The scrollbar's foreground and background colliders follow the same flag, so
            // scrolling is blocked while touch is off.
            this.scrollbar.transform.FindChild("Foreground").gameObject.GetComponent<BoxCollider>().enabled = value;
            this.scrollbar.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = value;
        }
        
    }

    public void Create(Description description)
    {
        this.historyList = description.historyList;

        GameObject                                   ListItemPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/HistoryListItem") as GameObject;
        System.Collections.Generic.List<GameObject>  itemList       = new System.Collections.Generic.List<GameObject>();

        for(int i = 0; i < historyList.Count; i++)
        {
            CHistoryListItem historyListItem = this.historyList[i];
            
            // Row text comes from the fixed area table for the item's area ID and from the fixed
            // quest table for its quest ID.
            CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(historyListItem.areaID);
            
            GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(ListItemPrefab) as GameObject;
            
            //Area名を記す
            UILabel lblPageName = obj.transform.FindChild("LblArea").GetComponent<UILabel>();
            lblPageName.text = fixedAreaData.name;
            
            //EpisodeId名を記す
            UILabel lblEpisodeId = obj.transform.FindChild("LblAreaID").GetComponent<UILabel>();
            int episodeID = CUIEpisodeButtonController.GetEpisodeID(historyListItem.areaID);
            if (episodeID > 0)
            {
                lblEpisodeId.text = episodeID.ToString();
            }
            else
            {
                lblEpisodeId.text = string.Empty;
            }

            //Quest名を記す
            UILabel lblQuestName = obj.transform.FindChild("LblQuest").GetComponent<UILabel>();
            lblQuestName.text = CGameData.GetFixedQuestData(historyListItem.questID).name + (historyListItem.isExtended ? "(裏)"  : string.Empty);

            //ボタンが押されたときのユーザーIDをセットする
            int userID = this.GetUserID(historyListItem, i);

            //押せないものに違うスプライトをセット 押せるものと押せないものをユーザーIDで切り分けている為、押せない物は押された時のことを考えないでよい
            obj.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_HISTORY_LIST, userID);
            if(userID == (int)COMMAND.UNSELECTED)
            {
                UISprite lblBG = obj.transform.FindChild("SprBG").GetComponent<UISprite>();
                lblBG.spriteName = "90_btn_list_3";
            }


            itemList.Add(obj);
        }
        
        CUIListRootV_Panel.Description root = new CUIListRootV_Panel.Description (itemList)
            .Position(0, -58)
            .Size(1024, 1100)
            .ItemPadding(5, 5)
            .MaxPerLine(1);
        
        this.Create(root);
        
        SelfClassSetupAnimationIn(typeof(CUIMMQuestHistoryList));
        
    }
    
    /// <summary>
    /// Returns index when the area can be entered at the current game time, and COMMAND.UNSELECTED
    /// (-2) when it cannot. Areas that are neither day nor special category return index without
    /// checking any banner.
    /// </summary>
    private int GetUserID(CHistoryListItem historyListItem, int index) {
        CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(historyListItem.areaID);
        
        bool isDayCategory = fixedAreaData.IsEpisodeCategoryDay();
        if(isDayCategory) {
            // エリアのゲート情報を取得する
            System.DayOfWeek today  = CGameData.GetCurrentTime().DayOfWeek;
            // Sunday takes bit 7 instead of bit 0, so bits 1 to 7 stand for Monday through Sunday:
            // Wednesday (3) gives 1<<3 = 8, and Sunday gives 128.
            int todayFlag = (today == System.DayOfWeek.Sunday) ? (1 << 7) : (1 << (int)today);

            // 本日良いものを探す
            for (int bannerNo = 0; bannerNo < CGameData.GetFixedBannerDataNum(); bannerNo++)
            {
                CFixedBannerData data = CGameData.GetFixedBannerData(bannerNo);
                // A missing banner entry only calls Global.Warn and is skipped.
                if( data == null )
                {
                    Global.Warn();
                    continue;
                }

                if( data.linkCategory != CFixedBannerData.LINK_CATEGORY.AREA )
                {
                    continue;
                }

                if( data.LinkNo != historyListItem.areaID )
                {
                    continue;
                }

                // One matching banner is enough. For example, dayLimit 0x2A (Monday, Wednesday,
                // Friday) ANDed with Wednesday's flag 8 is nonzero, so the row is pressable.
                if ((data.dayLimit & todayFlag) != 0)
                {
                    return index;
                }
            }

            return (int)COMMAND.UNSELECTED;
        }

        bool isSpecialCategory = fixedAreaData.IsEpisodeCategorySpecial();
        if(isSpecialCategory) {
            // エリアのゲート情報を取得する
            System.DateTime currentTime = CGameData.GetCurrentTime();

            // 本日良いものを探す
            for (int bannerNo = 0; bannerNo < CGameData.GetFixedBannerDataNum(); bannerNo++)
            {
                CFixedBannerData data = CGameData.GetFixedBannerData(bannerNo);
                if( data == null )
                {
                    Global.Warn();
                    continue;
                }

                // An area banner must name this item's area and a world banner must name the
                // area's world; banners of any other link category are ignored.
                if( data.linkCategory == CFixedBannerData.LINK_CATEGORY.AREA )
                {
                    if( data.LinkNo != historyListItem.areaID )
                    {
                        continue;
                    }

                    // Special banners are expected to allow every day (255 sets bits 0 to 7), so
                    // only the start and end times decide, both bounds inclusive.
                    Global.Assert(data.dayLimit == 255);
                    if ( STimeStamp.Parse(data.startTime) <= currentTime
                      && currentTime <= STimeStamp.Parse(data.endTime))
                    {
                        return index;
                    }
                }
                else if( data.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD )
                {
                    if( data.LinkNo != fixedAreaData.worldID )
                    {
                        continue;
                    }

                    Global.Assert(data.dayLimit == 255);
                    if ( STimeStamp.Parse(data.startTime) <= currentTime
                        && currentTime <= STimeStamp.Parse(data.endTime))
                    {
                        return index;
                    }
                }
            }

            return (int)COMMAND.UNSELECTED;
        }

        return index;
    }
}
