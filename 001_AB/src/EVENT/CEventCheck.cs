/*
 * Loads the event trigger table that matches the version from CEventManager, converts older
 * formats into CEventCheckData3 entries in m_CheckList, and answers queries against that list.
 * Check(trigger) walks the list for the first event with that trigger whose release, occurrence
 * flag and every condition pass. The gallery methods filter the same list by gallery settings and
 * occurrence flags. Load or SetAsset must run first, since every query reads m_CheckList and an
 * empty list simply finds nothing. Lookups by event ID use the first entry with that ID.
 */
namespace EVENT
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// イベント発生契機チェック
    /// 読み込んだチェックデータから、発生契機と条件を満たすイベントを探す
    /// </summary>
    public class CEventCheck : MonoBehaviour
    {
        /// <summary>イベントチェックデータ（管理バージョンにより、どれか一つのみ）</summary>
        [SerializeField]
        private CEventCheckData m_CheckData;
        [SerializeField]
        private CEventCheckData2 m_CheckData2;
        [SerializeField]
        private CEventCheckData3 m_CheckData3;

        /// <summary>
        /// 読み込んだチェックデータを最新版の形式にそろえたもの（検索用）
        /// </summary>
        private List<CEventCheckData3.CheckData> m_CheckList = new List<CEventCheckData3.CheckData>();

        /// <summary>
        /// アセットデータ（弱参照）
        /// </summary>
        private Object m_Asset;

        /// <summary>
        /// データの作成
        /// 管理バージョンによって読み込むデータが異なる
        /// </summary>
        public bool Load()
        {
            // The version picks the asset: 3.0 and above use EventCheck3, 2.0 and above use
            // EventCheck2, and anything older uses the base table.
            VERSION versionNo = CEventManager.GetVersionNo();

            string path = "Event/Check/EventCheck";     // PATH：\Assets\Resources\Event\Check\EventCheck
            if (VERSION.VER_3_0 <= versionNo)
            {
                path = "Event/Check/EventCheck3";
            }
            else if (VERSION.VER_2_0 <= versionNo)
            {
                path = "Event/Check/EventCheck2";
            }

            // Object.Instantiate clones the loaded resource, so the list is built from a copy.
            m_Asset = UnityEngine.Object.Instantiate(Resources.Load(path));
            if (m_Asset == null)
            {
                Debug.LogWarning("イベントチェックデータアセットの読み込みに失敗しました");
                return false;
            }

            // SetAsset reads the version again, so the type cast there matches the path chosen
            // above.
            SetAsset(m_Asset);
            return true;
        }

        /// <summary>
        /// データをアセットから読み込んでセットする
        /// </summary>
        /// <param name="objectAsset">管理バージョンのアップで読み込ませるデータを変更した時のために、Objectで指定</param>
        public void SetAsset(Object objectAsset)
        {
            VERSION versionNo = CEventManager.GetVersionNo();

            // Clearing first means reloading replaces the list instead of appending duplicates.
            m_CheckList.Clear();
            if (VERSION.VER_3_0 <= versionNo)
            {
                m_CheckData3 = objectAsset as CEventCheckData3;
                Global.Assert(m_CheckData3 != null, "イベントチェックデータVer.3がありません");
                if (m_CheckData3 != null)
                {
                    m_CheckList.AddRange(m_CheckData3.CheckList);
                }
            }
            else if (VERSION.VER_2_0 <= versionNo)
            {
                m_CheckData2 = objectAsset as CEventCheckData2;
                Global.Assert(m_CheckData2 != null, "イベントチェックデータVer.2がありません");
                if (m_CheckData2 != null)
                {
                    foreach (CEventCheckData2.CheckData d in m_CheckData2.CheckList)
                    {
                        // Ver.2 rows also carry a title and sort number, which are copied after
                        // conversion; Ver.1 rows get only the shared fields.
                        CEventCheckData3.CheckData c = ToCheckData(d.EventID, d.Trigger, d.bGallery, d.GalleryType, d.GalleryCharacter, d.ConditionData, d.ReleaseType);
                        c.Title = d.Title;
                        c.SortNo = d.SortNo;
                        m_CheckList.Add(c);
                    }
                }
            }
            else
            {
                m_CheckData = objectAsset as CEventCheckData;
                Global.Assert(m_CheckData != null, "イベントチェックデータがありません");
                if (m_CheckData != null)
                {
                    foreach (CEventCheckData.CheckData d in m_CheckData.CheckList)
                    {
                        m_CheckList.Add(ToCheckData(d.EventID, d.Trigger, d.bGallery, d.GalleryType, d.GalleryCharacter, d.ConditionData, d.ReleaseType));
                    }
                }
            }
        }

        /// <summary>
        /// 発生契機に該当し、条件を満たすイベントを探す（データの並び順で最初に見つかった物）
        /// </summary>
        /// <param name="trigger">発生契機</param>
        /// <returns>イベントID。見つからない場合は-1</returns>
        public int Check(TRIGGER_TYPE trigger)
        {
            // Entries with another trigger are skipped before any condition is evaluated, so only
            // events for this trigger cost condition checks.
            foreach (CEventCheckData3.CheckData checkData in m_CheckList)
            {
                if (checkData.Trigger != trigger)
                {
                    continue;
                }
                if (IsSatisfied(checkData))
                {
                    return checkData.EventID;
                }
            }
            // Reached when the list is empty or no entry for this trigger passes.
            return -1;
        }

        /// <summary>
        /// 指定されたイベントの発生条件が満たされているかをチェックする
        /// </summary>
        /// <param name="eventID">イベントID（データに無い物は失敗）</param>
        public bool Check(int eventID)
        {
            // Unlike Check(trigger), this ignores the trigger; only release, occurrence and
            // conditions are tested.
            CEventCheckData3.CheckData checkData = Find(eventID);
            if (checkData == null)
            {
                return false;
            }
            return IsSatisfied(checkData);
        }

        /// <summary>
        /// チェックデータに存在するイベントか
        /// </summary>
        public bool IsExist(int eventID)
        {
            return Find(eventID) != null;
        }

        /// <summary>
        /// ギャラリーに表示するイベントか
        /// </summary>
        public bool IsValidGallery(int eventID)
        {
            CEventCheckData3.CheckData checkData = Find(eventID);
            if (checkData == null)
            {
                return false;
            }
            // Both the gallery flag and the gallery release state must hold.
            return checkData.bGallery && checkData.IsReleaseGallery();
        }

        /// <summary>
        /// イベントの発生契機を返す（データに無い物はNONE）
        /// </summary>
        public TRIGGER_TYPE GetTrigger(int eventID)
        {
            CEventCheckData3.CheckData checkData = Find(eventID);
            if (checkData == null)
            {
                return TRIGGER_TYPE.NONE;
            }
            return checkData.Trigger;
        }

        /// <summary>
        /// イベントのタイトルを返す
        /// </summary>
        public string GetTitle(int eventID)
        {
            CEventCheckData3.CheckData checkData = Find(eventID);
            // A missing entry and a null Title both give an empty string, never null.
            if (checkData == null || checkData.Title == null)
            {
                return string.Empty;
            }
            return checkData.Title;
        }

        //!< 発生契機テーブル(Ver.1)
        public List<CEventCheckData.CheckData> GetCheckDataList()
        {
            // These return the raw version-specific lists. SetAsset fills only the field for the
            // current version, so the others give null unless the serialized field already holds
            // data.
            return (m_CheckData != null) ? m_CheckData.CheckList : null;
        }

        //!< 発生契機テーブル(Ver.2)
        public List<CEventCheckData2.CheckData> GetCheckDataList2()
        {
            return (m_CheckData2 != null) ? m_CheckData2.CheckList : null;
        }

        //!< 発生契機テーブル(Ver.3)
        public List<CEventCheckData3.CheckData> GetCheckDataList3()
        {
            return (m_CheckData3 != null) ? m_CheckData3.CheckList : null;
        }

        /// <summary>
        /// ギャラリーに表示するイベントのうち、発生済みの物の数
        /// </summary>
        public int GetGalleryNum()
        {
            int num = 0;
            foreach (CEventCheckData3.CheckData checkData in m_CheckList)
            {
                // IsValidGallery looks the ID up again, so duplicate IDs are each counted but
                // judged by the first entry.
                if (IsValidGallery(checkData.EventID) && CGameData.GetEventData().GetFlag(checkData.EventID))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// ギャラリーに表示するイベントの総数
        /// </summary>
        public int GetGalleryMaxNum()
        {
            int num = 0;
            foreach (CEventCheckData3.CheckData checkData in m_CheckList)
            {
                if (IsValidGallery(checkData.EventID))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// ギャラリー分類ごとのイベント一覧（ソート順番号順）
        /// </summary>
        /// <param name="galleryType">調べたい分類.</param>
        /// <param name="bCheckOccurrence">発生済みかのチェックを行うかどうか. false=全て</param>
        /// <param name="characterNo">キャラクター. -1=全て</param>
        public List<int> GetEventList(GALLERY_TYPE galleryType, bool bCheckOccurrence, int characterNo)
        {
            List<CEventCheckData3.CheckData> hitList = new List<CEventCheckData3.CheckData>();
            foreach (CEventCheckData3.CheckData checkData in m_CheckList)
            {
                // Filters in order: gallery type and gallery validity, then character, then
                // occurrence flag.
                if (checkData.GalleryType != galleryType || !IsValidGallery(checkData.EventID))
                {
                    continue;
                }
                if (0 <= characterNo && checkData.GalleryCharacter != characterNo)
                {
                    continue;
                }
                if (bCheckOccurrence && !CGameData.GetEventData().GetFlag(checkData.EventID))
                {
                    continue;
                }
                hitList.Add(checkData);
            }

            // 同じ番号は元の並び順のまま
            List<CEventCheckData3.CheckData> sorted = new List<CEventCheckData3.CheckData>();
            foreach (CEventCheckData3.CheckData checkData in hitList)
            {
                // Stable insertion sort by SortNo: each entry goes after the last one with an
                // equal or lower number. With sorted SortNos 1, 3, 3, a new 3 lands at index 3 and
                // a new 2 at index 1. In an empty list FindLastIndex returns -1, and the entry
                // goes to index 0.
                int index = sorted.FindLastIndex(d => d.SortNo <= checkData.SortNo);
                sorted.Insert(index + 1, checkData);
            }
            return sorted.ConvertAll(d => d.EventID);
        }

        /// <summary>
        /// 一覧から、謎めぐりタイトル番号（月号+部）が一致するイベントだけを取り出す
        /// </summary>
        public List<int> GetEventSecondList(List<int> parentList, int secondListNo)
        {
            List<int> list = new List<int>();
            foreach (int eventID in parentList)
            {
                // IDs missing from the data are dropped, and the order of parentList is kept.
                CEventCheckData3.CheckData checkData = Find(eventID);
                if (checkData != null && checkData.SecondListNo == secondListNo)
                {
                    list.Add(eventID);
                }
            }
            return list;
        }

        /// <summary>
        /// イベントIDのデータを探す
        /// </summary>
        private CEventCheckData3.CheckData Find(int eventID)
        {
            // Returns the first entry with this ID, or null.
            return m_CheckList.Find(d => d.EventID == eventID);
        }

        /// <summary>
        /// 公開中で、未発生で、全ての条件を満たすか
        /// </summary>
        private bool IsSatisfied(CEventCheckData3.CheckData checkData)
        {
            // Checks run cheapest first: release state, then the occurrence flag, then each
            // condition, stopping at the first failure.
            if (!checkData.IsRelease())
            {
                return false;
            }
            // 発生済みのイベントは再度発生させない
            if (CGameData.GetEventData().GetFlag(checkData.EventID))
            {
                return false;
            }
            // All conditions must hold, so an event with no conditions passes. The count comes
            // from GetConditionCount, not from the list length.
            for (int i = 0; i < checkData.GetConditionCount(); i++)
            {
                if (!IsSatisfied(checkData.ConditionData.ConditionList[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 個別の条件を満たすか
        /// </summary>
        private bool IsSatisfied(CEventConditionData.Condition c)
        {
            // Param_0 is the main operand for each check. WORK and ITEM checks use Param_0 as the
            // key and Param_1 as the value, and GRID_EQ compares x with Param_0 and y with
            // Param_1.
            switch ((CHECK_ID)c.ConditioID)
            {
                case CHECK_ID.NONE:
                    return true;

                // クエスト
                case CHECK_ID.QUEST_EQ:
                    return CGameData.GetActiveQuestID() == c.Param_0;
                case CHECK_ID.QUEST_LOCKED:
                    return GetClearRank(c.Param_0) == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED;
                case CHECK_ID.QUEST_UNLOCKED:
                    return GetClearRank(c.Param_0) == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED;
                case CHECK_ID.QUEST_UNCLEARED:
                    // Relies on the clear rank order: anything below CLEARED, including LOCKED and
                    // UNLOCKED, counts as uncleared.
                    return GetClearRank(c.Param_0) < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED;
                case CHECK_ID.QUEST_CLEARED:
                    return DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED <= GetClearRank(c.Param_0);

                // 移動先
                case CHECK_ID.AREA_EQ:
                    return CGameData.GetActiveAreaID() == c.Param_0;
                case CHECK_ID.MAP_EQ:
                    // Map and grid checks read the fixed area data for the area the player is in
                    // now.
                    return CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).worldID == c.Param_0;
                case CHECK_ID.GRID_EQ:
                    SVectorI2 grid = CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).displayPosition;
                    // Both coordinates must match; matching x alone fails.
                    return grid.x == c.Param_0 && grid.y == c.Param_1;

                // フラグ
                case CHECK_ID.FLAG_OFF:
                    return !CGameData.GetEventData().GetFlag(c.Param_0);
                case CHECK_ID.FLAG_ON:
                    // FLAG checks use Param_0 as a flag ID in the same event flag store that marks
                    // events as occurred.
                    return CGameData.GetEventData().GetFlag(c.Param_0);

                // 冒険者ランク
                case CHECK_ID.PLAYER_RANK_MT:
                    // MT checks are inclusive (Param_0 of 2 and rank 2 passes); LT checks are
                    // strict.
                    return c.Param_0 <= CGameData.GetPlayerData().GetRank();
                case CHECK_ID.PLAYER_RANK_LT:
                    return CGameData.GetPlayerData().GetRank() < c.Param_0;
                case CHECK_ID.PLAYER_RANK_EQ:
                    return CGameData.GetPlayerData().GetRank() == c.Param_0;

                // ワーク
                case CHECK_ID.WORK_MT:
                    return c.Param_1 <= CGameData.GetEventData().GetValue(c.Param_0);
                case CHECK_ID.WORK_LT:
                    return CGameData.GetEventData().GetValue(c.Param_0) < c.Param_1;
                case CHECK_ID.WORK_EQ:
                    return CGameData.GetEventData().GetValue(c.Param_0) == c.Param_1;

                // アイテム
                case CHECK_ID.ITEM_HAVE_MT:
                    // Counts are numbers of containers holding the item, one per container.
                    return c.Param_1 <= GetItemNum(c.Param_0, false);
                case CHECK_ID.ITEM_HAVE_LT:
                    return GetItemNum(c.Param_0, false) < c.Param_1;
                case CHECK_ID.ITEM_HAVE_EQ:
                    return GetItemNum(c.Param_0, false) == c.Param_1;
                case CHECK_ID.SPECIES_ITEM_HAVE_MT:
                    return c.Param_1 <= GetItemNum(c.Param_0, true);

                // パーティ
                case CHECK_ID.CHARA_PARTY_IN:
                    return IsPartyMember(c.Param_0);
                case CHECK_ID.CHARA_PARTY_NOT_IN:
                    return !IsPartyMember(c.Param_0);

                // チャレンジ
                case CHECK_ID.CHALLENGE_CLEAR_NUM_MT:
                    // Challenge checks compare the player's total cleared challenge count with
                    // Param_0.
                    return c.Param_0 <= CGameData.GetPlayerData().GetChallengeClearNum();
                case CHECK_ID.CHALLENGE_CLEAR_NUM_LT:
                    return CGameData.GetPlayerData().GetChallengeClearNum() < c.Param_0;
                case CHECK_ID.CHALLENGE_CLEAR_NUM_EQ:
                    return CGameData.GetPlayerData().GetChallengeClearNum() == c.Param_0;

                // バナー
                case CHECK_ID.CAMPAIGN_BANNER_EXIST:
                    // Passes when at least Param_0 banners of that kind are currently in their
                    // display window.
                    return c.Param_0 <= GetBannerNum(false);
                case CHECK_ID.HUNT_REQUEST_BANNER_EXIST:
                    return c.Param_0 <= GetBannerNum(true);
            }

            // Reached only for a condition ID no case handles; such a condition fails and so
            // blocks its event.
            Global.Assert(false, "イベント条件IDが不正です > " + c.ConditioID);
            return false;
        }

        /// <summary>
        /// クエストのクリアランク
        /// </summary>
        private DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK GetClearRank(int questID)
        {
            return CGameData.GetQuestData(questID).GetClearRank();
        }

        /// <summary>
        /// 所持アイテム数（bGroup:派生元のアイテムIDが一致する物を数える）
        /// </summary>
        private int GetItemNum(int itemID, bool bGroup)
        {
            int num = 0;
            for (int i = 0; i < CGameData.GetContainerDataNum(); i++)
            {
                // Walks every container the player has, so the cost grows with the container
                // count.
                int id = CGameData.GetContainerDataFromListIndex(i).GetItemID();
                if (bGroup)
                {
                    // With bGroup, each item is mapped to its base item ID before comparing, so
                    // variants of the same base count together.
                    id = CGameData.GetFixedItemData(id).GetBaseItemID();
                }
                if (id == itemID)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// 現在のパーティにキャラクターがいるか
        /// </summary>
        private bool IsPartyMember(int characterID)
        {
            // Compares against the members of the party the player currently has selected.
            foreach (byte id in CGameData.GetPartyData(CGameData.GetPlayerData().GetPartyID()).GetMember())
            {
                if (id == characterID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 表示期間中のバナー数（bHuntRequest:討伐依頼のバナーのみ／それ以外のバナーのみ）
        /// </summary>
        private int GetBannerNum(bool bHuntRequest)
        {
            int num = 0;
            System.DateTime now = CGameData.GetCurrentTime();
            // The loop starts at index 1, so the banner at index 0 is never counted.
            for (int i = 1; i < CGameData.GetFixedBannerDataNum(); i++)
            {
                CFixedBannerData banner = CGameData.GetFixedBannerData(i);
                // bHuntRequest true keeps only hunt-request banners; false keeps every other
                // category.
                if ((banner.linkCategory == CFixedBannerData.LINK_CATEGORY.HUNT_REQUEST) != bHuntRequest)
                {
                    continue;
                }
                // Both ends of the window are inclusive: a banner whose end time equals now still
                // counts.
                if (STimeStamp.Parse(banner.startTime) <= now && now <= STimeStamp.Parse(banner.endTime))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// 旧形式のデータを最新版の形式にそろえる
        /// </summary>
        private static CEventCheckData3.CheckData ToCheckData(int eventID, TRIGGER_TYPE trigger, bool bGallery, GALLERY_TYPE galleryType,
            byte galleryCharacter, CEventConditionData conditionData, RELEASE_TYPE releaseType)
        {
            CEventCheckData3.CheckData c = new CEventCheckData3.CheckData();
            // Clear gives every field its default before the shared fields are copied in, so
            // fields the old formats lack, such as Title and SortNo, keep those defaults.
            c.Clear();
            c.EventID = eventID;
            c.Trigger = trigger;
            c.bGallery = bGallery;
            c.GalleryType = galleryType;
            c.GalleryCharacter = galleryCharacter;
            c.ConditionData = conditionData;
            c.ReleaseType = releaseType;
            return c;
        }
    }
}
