/*
 * Builds a vertical list of campaign banners from fixed banner IDs and keeps each banner's
 * remaining-time label up to date. Create makes one list item per supported banner, tags its
 * button with a command ID and stores the item's remaining-time label in bannerLastNumList.
 * UpdateLimitTime then walks the same ID list and rewrites those labels. Both methods look up
 * bannerLastNumList by the position in bannerIDList, so Create must run first and must add exactly
 * one label per ID. DestroySub shuts down CUIBannerStlLoader, which supplies the banner textures,
 * after the base teardown.
 */
using System.Collections.Generic;
using static DefsFixEnum;
using UnityEngine;

public class CUICampaignList : CUIListRootV_Panel
{
    /// <summary>
    /// Button user IDs. RETURN implicitly takes -1, right after UNSELECTED. World banners add
    /// SELECT_WORLD to their LinkNo, so world link 5 becomes 1005. UNSELECTED is assigned to a
    /// banner's button once its time has run out.
    /// </summary>
    public enum COMMAND
    {
        UNSELECTED = -2,
        RETURN,
        SELECT_AREA = 0,
        SELECT_WORLD = 1000,
    }

    public class Description
    {
        public List<int> bannerIDList;

        public Description(List<int> bannerIDList)
        {
            this.bannerIDList = bannerIDList;
        }
    }

    private List<int> bannerIDList;
    /// <summary>
    /// Parallel to bannerIDList: entry i belongs to bannerIDList[i]. Unsupported banners get a
    /// fresh UILabel created with new, so the indices stay aligned.
    /// </summary>
    private List<UILabel> bannerLastNumList = new List<UILabel>();

    public override void OnClick(int userId)
    {
    }

    public override void InitSub()
    {
        base.InitSub();
    }

    protected override void DestroySub()
    {
        base.DestroySub();
        CUIBannerStlLoader.Terminate();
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
        bannerIDList = description.bannerIDList;
        GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/CampaignListItem") as GameObject;

        List<GameObject> itemList = new List<GameObject>();
        for (int i = 0; i < bannerIDList.Count; i++)
        {
            CFixedBannerData fixedBannerData = CGameData.GetFixedBannerData(bannerIDList[i]);

            // Only area, guerrilla quest and world banners get a list item. Any other category is
            // logged and warned, gets its own label entry so the index stays matched, and is
            // skipped.
            switch (fixedBannerData.linkCategory)
            {
                case CFixedBannerData.LINK_CATEGORY.AREA:
                case CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST:
                case CFixedBannerData.LINK_CATEGORY.WORLD:
                    break;

                default:
                    Debug.Log("linkCategory = " + fixedBannerData.linkCategory);
                    Global.Warn();
                    bannerLastNumList.Add(new UILabel());
                    continue;
            }

            GameObject itemObject = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
            // Area and guerrilla banners pass LinkNo as the user ID and world banners pass LinkNo
            // + 1000. For example, LinkNo 3 gives 3 or 1003.
            itemObject.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_CAMPAIGN_LIST, fixedBannerData.LinkNo + (fixedBannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD ? (int)CUICampaignList.COMMAND.SELECT_WORLD : 0));
            UILabel lastNumLabel = itemObject.transform.FindChild("LblLastNum").GetComponent<UILabel>();
            bannerLastNumList.Add(lastNumLabel);

            // 残り時間表示なしの判定
            if (0 == string.Compare("2001-01-02 00:00:00", fixedBannerData.startTime))
            {
                // A banner whose startTime string exactly equals the timestamp literal above has
                // its number label and caption blanked here. UpdateLimitTime still writes into the
                // number label later.
                UILabel lastLabel = itemObject.transform.FindChild("LblLast").GetComponent<UILabel>();
                lastNumLabel.text = string.Empty;
                lastLabel.text = string.Empty;
            }

            UITexture stlBanner = itemObject.transform.FindChild("stlBanner").GetComponent<UITexture>();
            stlBanner.mainTexture = CUIBannerStlLoader.GetTexture(bannerIDList[i]);

            itemList.Add(itemObject);
        }

        // Wraps the built items in a single-column list (MaxPerLine 1) and hands it to the base
        // class's Create overload.
        CUIListRootV_Panel.Description desc = new CUIListRootV_Panel.Description(itemList).
            Position(-24f, -53f).
            Size(1024f, 1200f).
            ItemPadding(0f, 0f).
            MaxPerLine(1);
        Create(desc);

        SelfClassSetupAnimationIn(typeof(CUICampaignList));
    }

    /// <summary>
    /// Computes an end time per banner and writes the time left into bannerLastNumList[i]. Area and
    /// world banners end at the next midnight when dayLimit is below 255, otherwise at their own
    /// endTime. Guerrilla banners end when the first schedule window that contains now closes.
    /// </summary>
    public void UpdateLimitTime()
    {
        System.DateTime currentTime = CGameData.GetCurrentTime();

        for (int i = 0; i < bannerIDList.Count; i++)
        {
            CFixedBannerData fixedBannerData = CGameData.GetFixedBannerData(bannerIDList[i]);

            // エリアバナーまたはワールドバナーの場合はバナー表示の残り時間で計算する.
            System.DateTime endTime = currentTime;
            // endTime starts as currentTime. If a guerrilla banner has no matching open window,
            // endTime stays at now, so the span left is about zero.
            if ((fixedBannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.AREA) ||
                (fixedBannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD))
            {
                bool limited = (fixedBannerData.dayLimit < 255);
                if (limited)
                {
                    // １日フラグが設定されている場合は日付の変わる瞬間を終了時間として扱う.
                    endTime = currentTime.AddDays(1);
                    // Truncates to the start of the next day. At 14:30, endTime becomes 00:00 the
                    // next day, leaving 9 h 30 m, which is shown as 9 hours.
                    endTime = new System.DateTime(endTime.Year, endTime.Month, endTime.Day);
                }
                else
                {
                    // 無制限の場合はバナーの終了時間を採用（getter側で考慮する）.
                    endTime = STimeStamp.Parse(fixedBannerData.endTime);
                }
            }
            // 長期制限ゲリラ（期間限定ゲリラクエストのシステム）.
            else if (fixedBannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST)
            {
                // ゲリラスケジュールデータ取得.
                for (int j = 0; j < CGameData.GetFixedGuerrillaScheduleDataNum(); j++)
                {
                    // Schedule rows for other banners are skipped, as are rows excluded by their
                    // weekday bits or outside their date range. The first remaining row whose
                    // daily window contains now sets endTime and ends the scan.
                    CFixedGuerrillaScheduleData fixedGuerrillaScheduleData = CGameData.GetFixedGuerrillaScheduleData(j);

                    // バナーIDが同じでないと計算しない.
                    if (fixedGuerrillaScheduleData.bannerID != bannerIDList[i])
                    {
                        continue;
                    }

                    // 曜日起動フラグで現在の曜日と適合しない場合はスキップ.
                    bool limited = (fixedGuerrillaScheduleData.dayLimit < 255);
                    if (limited)
                    {
                        // 曜日起動フラグの立ち方を考慮して現在はのゲリライベント起動フラグを含むかどうか判定する.
                        System.DayOfWeek wDay = currentTime.DayOfWeek;
                        // 日曜日は128、それ以外は曜日の番号だけシフトしたビット.
                        int dayOfWeekFlag = (wDay == 0) ? 128 :
                                                          1 << (int)wDay;
                        // Weekday bits are Monday 2, Tuesday 4, and so on up to Saturday 64, with
                        // Sunday 128. For example, dayLimit 130 (128 + 2) matches only on Sundays
                        // and Mondays.
                        if ((fixedGuerrillaScheduleData.dayLimit & dayOfWeekFlag) == 0)
                        {
                            continue;
                        }
                    }

                    // 期間指定が 0000-00-00 の場合には無効とみなす.
                    bool isEmptyStartDay = (0 == string.Compare("0000-00-00", fixedGuerrillaScheduleData.startDay));
                    bool isEmptyEndDay = (0 == string.Compare("0000-00-00", fixedGuerrillaScheduleData.endDay));
                    bool inTerm = false;
                    // 期間の指定がなければスキップ.
                    if (isEmptyStartDay && isEmptyEndDay)
                    {
                        continue;
                    }
                    // 期間の終了日が指定されていなければ 開始日<=現在日をチェックする.
                    else if (isEmptyEndDay)
                    {
                        System.DateTime conditional = System.DateTime.ParseExact(fixedGuerrillaScheduleData.startDay, "yyyy-MM-dd", null);
                        System.DateTime startDay2359 = new System.DateTime(conditional.Year, conditional.Month, conditional.Day, 0, 0, 0);
                        inTerm = startDay2359 <= currentTime;

                    }
                    // 期間の開始日が指定されていなければ 現在日<=終了日をチェックする.
                    else if (isEmptyStartDay)
                    {
                        System.DateTime conditional = System.DateTime.ParseExact(fixedGuerrillaScheduleData.endDay, "yyyy-MM-dd", null);
                        // With only an end day, the row stays valid through 23:59:59 of that day,
                        // inclusive.
                        System.DateTime endDay2359 = new System.DateTime(conditional.Year, conditional.Month, conditional.Day, 23, 59, 59);
                        inTerm = currentTime <= endDay2359;
                    }
                    // 指定があれば 開始日<=現在日<=終了日をチェックする.
                    else
                    {
                        System.DateTime conditional = System.DateTime.ParseExact(fixedGuerrillaScheduleData.startDay, "yyyy-MM-dd", null);
                        System.DateTime startDay2359 = new System.DateTime(conditional.Year, conditional.Month, conditional.Day, 0, 0, 0);
                        conditional = System.DateTime.ParseExact(fixedGuerrillaScheduleData.endDay, "yyyy-MM-dd", null);
                        System.DateTime endDay2359 = new System.DateTime(conditional.Year, conditional.Month, conditional.Day, 23, 59, 59);
                        // With both bounds set, now must fall between midnight of the start day
                        // and 23:59:59 of the end day, both inclusive.
                        inTerm = (startDay2359 <= currentTime) && (currentTime <= endDay2359);
                    }

                    // 期間内でなければスキップ.
                    if (!inTerm)
                    {
                        continue;
                    }


                    // 投入時間と終了時間の設定は現在日にはめ込んで（期間は無視して現在はの時刻範囲を取り出す）考慮する.
                    System.DateTime conditionalStart = System.DateTime.ParseExact(fixedGuerrillaScheduleData.startTime, "HH:mm:ss", null);
                    // Only the clock part of startTime and endTime is used, placed on today's
                    // date. A 12:00:00–13:00:00 row matches from 12:00:00 up to but not including
                    // 13:00:00. A window whose end clock is not after its start clock never
                    // matches.
                    System.DateTime startTime = new System.DateTime(currentTime.Year, currentTime.Month, currentTime.Day, conditionalStart.Hour, conditionalStart.Minute, conditionalStart.Second);
                    System.DateTime conditionalEnd = System.DateTime.ParseExact(fixedGuerrillaScheduleData.endTime, "HH:mm:ss", null);
                    System.DateTime endTime2 = new System.DateTime(currentTime.Year, currentTime.Month, currentTime.Day, conditionalEnd.Hour, conditionalEnd.Minute, conditionalEnd.Second);

                    // 現在が投入時間から終了時間の間にある場合.
                    if ((startTime <= currentTime) && (currentTime < endTime2))
                    {
                        // 終了時間を記録してループアウトする.
                        endTime = endTime2;
                        break;
                    }
                }
            }
            else
            {
                // For other categories the label is left as it was.
                Global.Warn();
                continue;
            }

            // The clock is read again here rather than reusing currentTime.
            System.TimeSpan delta = (endTime - CGameData.GetCurrentTime());
            UILabel lastNumLabel = bannerLastNumList[i];
            // A negative span shows the ended text and sets the button on the label's parent
            // object to UNSELECTED.
            if (delta.Ticks < 0)
            {
                lastNumLabel.text = "終了";
                lastNumLabel.transform.parent.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_CAMPAIGN_LIST, (int)CUICampaignList.COMMAND.UNSELECTED);
            }
            else if (365 < delta.Days)
            {
                // 表示を変更しない（ボタンの更新ではどれかがこの状況の時があるので）.
            }
            else if (0 < delta.Days)
            {
                // Only the largest non-zero unit is shown. 2 days 5 hours shows 2 days, 3 hours 10
                // minutes shows 3 hours, and under a minute the seconds are shown, including 0.
                // Spans over 365 days leave the label unchanged.
                lastNumLabel.text = delta.Days + "日";
            }
            else if (0 < delta.Hours)
            {
                lastNumLabel.text = delta.Hours + "時間";
            }
            else if (0 < delta.Minutes)
            {
                lastNumLabel.text = delta.Minutes + "分";
            }
            else
            {
                lastNumLabel.text = delta.Seconds + "秒";
            }
        }
    }
}
