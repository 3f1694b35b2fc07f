/*
 * Holds the static quest-side state of CGameData and the accessors over it: bounds-checked lookups
 * into the CValiableDataMgr tables, the quest chosen during preparation, sub-quest clear flags,
 * the booty gathered during a quest, and timers based on server time. Each list table follows one
 * pattern: a Num method counts the list, an IsValid method accepts 0 through Num-1, and a Get
 * method asserts and returns null outside that range. Booty adders fill a preallocated slot at the
 * current count and advance the count only once the slot holds a valid item, so getters checked
 * against the count never return a slot that failed to fill. ClearQuestVolatileData resets the
 * per-quest flags, booty and player condition together. Boost and hunt timers compare stored time
 * strings with GetCurrentTime, which extrapolates from the last SetCurrentTime call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;

/// <summary>
/// ゲームデータを保持するクラス
/// </summary>
public static partial class CGameData
{
	//==========================================
    // バリアブルテーブルマスター
    //==========================================
    /// <summary>チャレンジバリアブルテーブルマスター内のデータ数を取得する</summary>
    public static int GetChallengeDataNum()
    {
        // The variable challenge list must have exactly as many entries as
        // GetFixedChallengeDataNum reports. A mismatch only fires the assert, and the real list
        // count is still returned.
        Global.Assert(CValiableDataMgr.CHALLENGE.LIST.Count == GetFixedChallengeDataNum());

        return CValiableDataMgr.CHALLENGE.LIST.Count;
    }

    /// <summary>指定された Index がチャレンジバリアブルテーブルマスターの Index 範囲内にあるかを返す</summary>
    public static bool IsChallengeDataIndexValid(int index)
    {
        // Accepts 0 through count-1, so an empty list rejects every index, including 0. Because it
        // calls GetChallengeDataNum, each validity check also repeats that count assertion.
        if (index < 0 || GetChallengeDataNum() <= index) return false;
        return true;
    }

    /// <summary>指定された Index のチャレンジデータを取得する</summary>
    public static CChallengeData GetChallengeData(int index)
    {
        // An out-of-range index asserts and then returns null instead of throwing, so callers must
        // handle a null result.
        if (!IsChallengeDataIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }

        return CValiableDataMgr.CHALLENGE.LIST[index];
    }    

    /// <summary>サポートバリアブルテーブルマスター内のデータ数を取得する</summary>
    public static int GetSupportDataNum()
    {
        // The support list length is tied to the constant SKILL_COST_ALL_CONSUME. A different
        // length only fires the assert, and that happens again on every IsSupportDataIndexValid
        // call.
        Global.Assert(CValiableDataMgr.SUPPORT.LIST.Count == SKILL_COST_ALL_CONSUME);

        return CValiableDataMgr.SUPPORT.LIST.Count;
    }

    /// <summary>指定された Index がサポートバリアブルテーブルマスターの Index 範囲内にあるかを返す</summary>
    public static bool IsSupportDataIndexValid(int index)
    {
        if (index < 0 || GetSupportDataNum() <= index) return false;
        return true;
    }

    /// <summary>指定された Index のサポートデータを取得する</summary>
    public static CSupportData GetSupportData(int index)
    {
        // Same contract as the challenge lookup: any index outside 0 to GetSupportDataNum()-1
        // asserts and yields null.
        if (!IsSupportDataIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }

        return CValiableDataMgr.SUPPORT.LIST[index];
    }


    //デベロップメントバリアブルテーブルマスター内データを取得する
    public static CDevelopmentData GetDevelopmentData()
    {
        // Returns the one shared development record itself, not a list entry, so any change made
        // through the returned object is visible to every other reader of CValiableDataMgr.
        return CValiableDataMgr.DEVELOPMENT;
    }

    //フレンドバリアブルテーブルマスター内のデータ数を取得する
    public static int GetFriendDataNum()
    {
        // Unlike the challenge, support and monster counts, no expected size is asserted here, so
        // the friend list may have any length, including zero.
        return CValiableDataMgr.FRIEND.LIST.Count;
    }

    /// <summary>指定された Index が助太刀バリアブルテーブルマスターの Index 範囲内にあるかを返す</summary>
    public static bool IsFriendDataIndexValid(int index)
    {
        if (index < 0 || GetFriendDataNum() <= index) return false;

        return true;
    }

    /// <summary>指定された Index のフレンドデータを取得する</summary>
    public static CFriendData GetFriendData(int index)
    {
        // A null result means the index fell outside the current friend list. Because the list
        // length is not fixed, a valid index can become invalid if the list shrinks.
        if (!IsFriendDataIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }

        return CValiableDataMgr.FRIEND.LIST[index];
    }

    //プレゼントバリアブルテーブルマスター内のデータ数を取得する
    public static int GetPresentDataNum()
    {
        return CValiableDataMgr.PRESENT.LIST.Count;
    }

    /// <summary>指定された Index がプレゼントバリアブルテーブルマスターの Index 範囲内にあるかを返す</summary>
    public static bool IsPresentDataIndexValid(int index)
    {
        if (index < 0 || GetPresentDataNum() <= index) return false;

        return true;
    }

    /// <summary>指定された Index のプレゼントデータを取得する</summary>
    public static CPresentData GetPresentData(int index)
    {
        if (!IsPresentDataIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }

        return CValiableDataMgr.PRESENT.LIST[index];
    }

    /// <summary>コスチュームギャラリーバリアブルテーブルマスター内データを取得する</summary>
    public static CCostumeGalleryData GetCostumeGalleryData()
    {
        // The shared costume gallery object is returned by reference, not copied.
        return CValiableDataMgr.COSTUME_GALLERY;
    }

    /// <summary>アイテムバリアブルテーブルマスター内データを取得する</summary>
    public static CItemData GetItemData()
    {
        // The shared item record is handed out directly, so callers change the live table data.
        return CValiableDataMgr.ITEM;
    }

    /// <summary>モンスターバリアブルテーブルマスター内のデータ数を取得する</summary>
    public static int GetMonsterDataNum()
    {
        // The monster table is expected to hold exactly 20 entries. Other counts still return
        // normally, but they fire the assert on every count and validity query.
        Global.Assert(CValiableDataMgr.MONSTER.LIST.Count == 20);
        return CValiableDataMgr.MONSTER.LIST.Count;
    }

    /// <summary>指定された Index がモンスターバリアブルテーブルマスターの Index 範囲内にあるかを返す</summary>
    public static bool IsMonsterDataIndexValid(int index)
    {
        if (index < 0 || GetMonsterDataNum() <= index) return false;
        return true;
    }

    /// <summary>指定された Index のモンスターデータを取得する</summary>
    public static CMonsterData GetMonsterData(int index)
    {
        if (!IsMonsterDataIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }

        return CValiableDataMgr.MONSTER.LIST[index];
    }

    /// <summary>ティファナスバリアブルテーブル数を取得する</summary>
    public static int GetTifanasDataNum()
    {
        return CValiableDataMgr.TIFANAS.LIST.Count;
    }

    /// <summary>指定された Index がティファナスバリアブルテーブルマスターの Index 範囲内にあるかを返す</summary>
    public static bool IsTifanasDataIndexValid(int index)
    {
        if (index < 0 || GetTifanasDataNum() <= index) return false;

        return true;
    }

    /// <summary>指定された Index のティファナスデータを取得する</summary>
    public static CTifanasData GetTifanasData(int index)
    {
        if (!IsTifanasDataIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }

        return CValiableDataMgr.TIFANAS.LIST[index];
    }

    /// <summary>狩猟依頼バリアブルテーブルマスター内データを取得する</summary>
    public static CHuntRequestData GetHuntRequestData()
    {
        // The single hunt request record is returned by reference, the same way as the development
        // and item records.
        return CValiableDataMgr.HUNT_REQUEST;
    }

    /// <summary>返信イベントバリアブルテーブルマスター内側のデータ数を取得する</summary>
    public static int GetReplyEventDataNum()
    {
        return CValiableDataMgr.REPLY_EVENT.LIST.Count;
    }

    /// <summary>指定されたIndex が返信イベントバリアブルテーブルマスターのIndex 範囲内かを返す</summary>
    public static bool IsReplyEventDataIndexValid(int index)
    {
        if (index < 0 || GetReplyEventDataNum() <= index) return false;

        return true;
    }

    #region 返信イベント

    /// <summary>指定された Index の返信イベントデータを取得する</summary>

    public static CReplyEventList.replySave GetReplyEventData(int index)
    {
        // Validation runs against the reply list's current count. The returned replySave is the
        // live entry, so setting its replyFlag directly skips the save that SetReplyEventFlag
        // performs.
        if (!IsReplyEventDataIndexValid(index))
        {
            Global.Assert(false);

            return null;
        }
       
        return CValiableDataMgr.REPLY_EVENT.LIST[index];
    }
    
    /// <summary>指定したイベントの返信フラグを取得する</summary>
    public static bool GetReplyEventFlag(int eventID)
    {
        // Searches by eventID, not by list position, and the first entry with a matching eventID
        // decides the result.
        for (int i = 0; i < GetReplyEventDataNum(); i++)
        {
            if (CValiableDataMgr.REPLY_EVENT.LIST[i].eventID == eventID)
            {
                return CValiableDataMgr.REPLY_EVENT.LIST[i].replyFlag;
            }
        }
        // When no entry carries the eventID, the method reports true, so an unknown event reads as
        // already replied to.
        return true;
    }

    /// <summary>
    /// Sets the flag on the first entry with this eventID that is still false, then persists it.
    /// Returns true only when a flag actually changed. It returns false when no such entry exists
    /// or its flag is already set, and nothing is saved in that case. Example: with an entry
    /// {eventID 7, false}, the first call with 7 sets the flag, saves and returns true; a second
    /// call finds no unset entry and returns false.
    /// </summary>
    public static bool SetReplyEventFlag(int eventID)
    {
        for (int i = 0; i < GetReplyEventDataNum(); i++)
        {
            if (CValiableDataMgr.REPLY_EVENT.LIST[i].eventID == eventID && !CValiableDataMgr.REPLY_EVENT.LIST[i].replyFlag)
            {
                // The save comes right after the change inside the loop, and the return that
                // follows ends the scan, so each call changes at most one entry and writes at most
                // one save.
                CValiableDataMgr.REPLY_EVENT.LIST[i].replyFlag = true;
                
                // ファイル書き込み	
                SaveGameData<List<CReplyEventList.replySave>>(CValiableDataMgr.REPLY_EVENT.LIST, SAVE_DATA_TYPE.REPLY_EVENT_FLAG,-1);

            return true;

            }
        }
        return false;
    }
    #endregion
    /// <summary>QP交換リストバリアブルテーブルマスター内データを取得する</summary>
    public static int GetQpExchangeDataNum()
    {
        // Counts the QP exchange list, which is the upper bound that IsQpExchangeDataIndexValid
        // checks.
        return CValiableDataMgr.QPEXCHANGE.LIST.Count;
    }

    /// <summary>指定されたIndex がQP交換バリアブルテーブルマスターのIndex 範囲内かを返す</summary>
    public static bool IsQpExchangeDataIndexValid(int index)
    {
        if (index < 0 || GetQpExchangeDataNum() <= index) return false;

        return true;
    }

    /// <summary>QP交換リストバリアブルテーブルを取得する</summary>
    public static CQpExchangeData GetQpExchangeData(int index)
    {
        // An index outside 0 to count-1 asserts and returns null, as with the other table lookups.
        if (!IsQpExchangeDataIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }
        return CValiableDataMgr.QPEXCHANGE.LIST[index];
    }

    /// <summary>
    /// フレンドキャラクターデータ取得
    /// </summary>
	public static CFriendCharacterData GetFriendCharacterData()
	{
	    // Returns the shared friendCharacterData object itself, not a copy.
	    return friendCharacterData;
	}

    //==========================================
    // フレンドリスト
    //==========================================
	
    /// <summary>
    /// 助太刀候補のフレンドリストの取得
    /// </summary>
	public static CFriendList GetReserveFriendList()
	{
	    // Callers that keep this reference will see later changes, such as the Clear and Add calls
	    // in MakeFakeReserveFriendList.
	    return reserveFriendList;
	}
	
    /// <summary>
    /// 助太刀候補のフレンドリストを作成する（デバック用）
    /// </summary>
	public static void MakeFakeReserveFriendList()
	{
        // The six arrays are parallel: index i in each one describes the i-th dummy friend, so all
        // must keep the same length (11 here). The loop runs to nameArray.Length and reads the
        // others at the same index, so a shorter array throws IndexOutOfRangeException. Names
        // repeat, so user names are not unique in the list.
        string[] nameArray     = new string[]{"ダミー一郎", "ダミー二郎", "ダミー三郎", "ダミー四郎", "ダミー五郎",
                                              "ダミー六郎",   "ダミー二郎", "ダミー五郎", "ダミー一郎", "ダミー二郎", "ダミー三郎"};
        // Each rank is either 5 or the constant SKILL_COST_ALL_CONSUME, one per dummy friend in
        // the same order as nameArray.
        int[]    rankArray     = new int[]   {5,                5,                   SKILL_COST_ALL_CONSUME,  SKILL_COST_ALL_CONSUME, 5, 
                                              5,                5,                   5,                   5,                   5, SKILL_COST_ALL_CONSUME};
        byte[]   roleArray     = new byte[]  {3,                4,                   2,                   7,                   1,
                                              3,                4,                   1,                   3,                   4, 2};
        // Each friend gets its own four-element ID array passed to SetItemID, with only the first
        // slot set.
        UInt16[][] idArray     = new UInt16[][]{new UInt16[]{119, 0, 0, 0}, new UInt16[]{131, 0, 0, 0}, new UInt16[]{110, 0, 0, 0},
											   new UInt16[]{929, 0, 0, 0}, new UInt16[]{894, 0, 0, 0}, new UInt16[]{119, 0, 0, 0}, 
											   new UInt16[]{131, 0, 0, 0}, new UInt16[]{894, 0, 0, 0}, new UInt16[]{119, 0, 0, 0}, 
											   new UInt16[]{131, 0, 0, 0}, new UInt16[]{110, 0, 0, 0}};	
        // new byte[4] gives four zero levels. Three entries set the first level to 14 instead.
        byte[][]  levelArray   = new byte[][]{new byte[4],              new byte[]{14, 0, 0, 0}, new byte[4], 
                                              new byte[4],              new byte[4],             new byte[4],
                                              new byte[]{14, 0, 0, 0},  new byte[4],             new byte[4],
                                              new byte[]{14, 0, 0, 0},  new byte[4]};
        // Entries with false keep the FRIEND flag off, so the list mixes friends and non-friends.
        bool[]   getFriendArray = new bool[] {true,     true,    false,    false,      true,
                                              true,     true,    true,     true,       true,
                                              false};
		    
        // Clearing first means repeated calls replace the list instead of appending another eleven
        // entries.
        reserveFriendList.Clear();
		
        for (int i = 0; i < nameArray.Length; i++)
        {
            CFriendData friendData = new CFriendData();
            
			// The fresh object is cleared before the setters run, so each entry starts from the
			// same reset state.
			friendData.Clear();
			friendData.SetUserName(nameArray[i]);
			friendData.SetPlayerRank(rankArray[i]);
			friendData.SetCharacterID(roleArray[i]);
			friendData.SetItemID(idArray[i]);
			friendData.SetItemLevel(levelArray[i]);
			// Only the FRIEND flag varies between entries; both request flags are always written
			// as false.
			friendData.SetState( CFriendData.E_STATUS_FLAG.FRIEND, getFriendArray[i]);
			friendData.SetState( CFriendData.E_STATUS_FLAG.BE_REQUESTED, false);
			friendData.SetState( CFriendData.E_STATUS_FLAG.REQUEST, false);
			// The login time comes from Global.Rand(1000) on every call, so it can differ between
			// calls for the same dummy names.
			friendData.SetLoginTime(Global.Rand(1000));
			
            reserveFriendList.Add(friendData);
        }
	}

    //==========================================
    // 助太刀プレイヤーのフレンドデータ
    //==========================================
	
    /// <summary>
    /// 助太刀プレイヤーのフレンドデータの取得
    /// </summary>
	public static CFriendData GetAssistFriendData()
	{
	    // Returns the stored reference. It holds whatever SetAssistFriendData last stored.
	    return assistFriendData;
	}
	
    /// <summary>
    /// 助太刀プレイヤーのフレンドデータの設定
    /// </summary>
	public static void SetAssistFriendData(CFriendData friendData)
	{
	    // Stores the reference as given, with no copy or validation.
	    assistFriendData = friendData;
	}

    //==========================================
    // 再誘不可リスト
    //==========================================
	
    /// <summary>
    /// 再度誘うことができないフレンドを追加する
    /// </summary>
    public static void AddInvalidFriend(String strFriendID)
    {
        // Once the list already holds more than three IDs, the oldest entry (index 0) is dropped
        // before the new one is appended, so the list settles at four entries in first-in,
        // first-out order. Example: with A,B,C,D present, adding E removes A and leaves B,C,D,E.
        // Duplicates are not checked, so one ID can fill several slots.
        if (3 < invalidFriendIDList.Count)
        {
            invalidFriendIDList.RemoveAt(0);
        }
        invalidFriendIDList.Add(strFriendID);
    }
    
    /// <summary>
    /// 指定したフレンドは再度誘うことができないか
    /// </summary>
    public static Boolean IsInvalidFriend(String strFriendID)
    {
        // Uses string == comparison, which is ordinal and case-sensitive. An ID that has been
        // pushed out of the four-entry window by AddInvalidFriend reads as invitable again.
        foreach (String invalidFriendID in invalidFriendIDList)
        {
            if (strFriendID == invalidFriendID)
            {
                return true;
            }
        }
        return false;
    }

    //==========================================
    // クエスト開始データ
    //==========================================

	/// <summary>
    /// クエスト開始前に、クエストが属しているワールドのIDを取得
    /// </summary>
    public static int GetActiveWorldID()
    {
        // Returns whatever SetActiveWorldID stored last, with no validation on either side.
        return activeWorldID;
    }
    
    /// <summary>
    /// クエスト開始前の準備段階で、クエストが属しているワールドのIDを更新
    /// </summary>
    public static void SetActiveWorldID(int worldID)
    {
        activeWorldID = worldID;
    }

    /// <summary>
    /// クエスト開始前に、クエストが属しているエリアのIDを取得
    /// </summary>
    public static int GetActiveAreaID()
    {
        return activeAreaID;
    }

    /// <summary>
    /// クエスト開始前の準備段階で、クエストが属しているエリアのIDを更新
    /// </summary>
    public static void SetActiveAreaID(int areaID)
    {
        activeAreaID = areaID;	
	}

    /// <summary>
    /// クエスト開始前に、クエストのIDを取得
    /// </summary>
    public static int GetSelectedQuestID()
    {
        return selectedQuestID;
    }

    /// <summary>
    /// 狩猟依頼選択用に、クエストのIDを取得
    /// </summary>
    public static int GetActiveQuestID()
    {
        return activeQuestID;
    }

    /// <summary>
    /// クエスト開始前の準備段階で、クエストのIDを更新
    /// </summary>
    public static void SetQuestID (int questID)
    {
        // An invalid quest ID asserts and leaves both selectedQuestID and activeQuestID unchanged.
        if (!IsQuestIDValid(questID))
        {
            Global.Assert(false);
            return;
        }

        // Both IDs are set together here. SetActiveQuestID can later move only activeQuestID, so
        // selectedQuestID keeps the quest picked during preparation.
        selectedQuestID = questID;
		activeQuestID = questID;
    }

    /// <summary>
    /// 狩猟依頼選択直後に、クエストのIDを更新
    /// </summary>
    public static void SetActiveQuestID(int questID)
    {
        // Uses the same IsQuestIDValid gate as SetQuestID. On rejection the previous active ID
        // stays.
        if (!IsQuestIDValid(questID))
        {
            Global.Assert(false);
            return;
        }

        activeQuestID = questID;
    }

    //==========================================
    // クエスト開始直前データ
    //==========================================

    /// <summary>
    /// クエストが拡張モードかどうか取得
    /// </summary>
    public static bool IsExtendedQuestMode()
    {
        return isExtendedQuestMode;
    }

    /// <summary>
    /// クエスト開始前の準備段階で、クエストが拡張モードかどうか更新
    /// </summary>
    public static void SetExtendedQuestMode(bool flag)
    {
        isExtendedQuestMode = flag;
    }

    //==========================================
    // クエストゲーム開始直前データ
    //==========================================

    /// <summary>
    /// クエスト成功条件を取得
    /// </summary>
    public static QUEST_END_CONDITION GetQuestEndCondition()
    {
        return questEndCondition;
    }

    /// <summary>
    /// クエスト開始前のゲーム進行中の段階で、クエスト成功条件を更新
    /// </summary>
    public static void SetQuestEndCondition(QUEST_END_CONDITION condition)
    {
        // A condition rejected by IsQuestEndConditionValid asserts and keeps the previous value.
        if (!IsQuestEndConditionValid(condition))
        {
            Global.Assert(false);
            return;
        }

        questEndCondition = condition;
    }

    /// <summary>
    /// クエスト開始前のゲーム進行中の段階で、クエスト成功条件をクリア
    /// </summary>
    public static void ClearQuestEndCondition()
    {
        // NONE is the reset value that ClearQuestVolatileData restores at the start of each clear.
        questEndCondition = QUEST_END_CONDITION.NONE;
    }

    /// <summary>
    /// 指定クエストをクリアしているかのデータを取得
    /// </summary>
    public static bool IsSubQuestCleared(int index)
    {
        // The index is checked against the flag array's length. An out-of-range index asserts and
        // reads as not cleared.
        if (index < 0 || arrayIsSubQuestCleared.Length <= index) 
        {
            Global.Assert(false);
            return false;
        }

        return arrayIsSubQuestCleared[index];
    }

    /// <summary>
    /// 指定クエストをクリアした時に呼ばれ、該当のフラグをオンにする
    /// </summary>
    public static void SetSubQuestCleared(int index)
    {
        if (index < 0 || arrayIsSubQuestCleared.Length <= index) 
        {
            Global.Assert(false);
            return;
        }

        // This setter can only raise the flag. The only reset in this part of the class is
        // ClearSubQuestCleared.
        arrayIsSubQuestCleared[index] = true;
    }

    /// <summary>
    /// クエスト失敗時に呼ばれ、全フラグをクリアする
    /// </summary>
    private static void ClearSubQuestCleared()
    {
        // Array.Clear sets every bool element to false, including every element of the
        // two-dimensional character array. The critical-hit counter is reset here too, so it
        // follows the sub-quest flags rather than having its own clear.
        Array.Clear(arrayIsSubQuestCleared,                                0, arrayIsSubQuestCleared.Length);
		Array.Clear(arrayIsSubQuestConditionCleared,                       0, arrayIsSubQuestConditionCleared.Length);
 		Array.Clear(arrayIsSubQuestConditionSpecifiedCharacterCleared,     0, arrayIsSubQuestConditionSpecifiedCharacterCleared.Length);
		
        criticalTimes = 0;
    }
    /// <summary>
    /// クエストの制限条件をクリアしているかのデータを取得
    /// </summary>
    public static bool IsSubQuestConditionCleared(int index)
    {
        if (index < 0 || arrayIsSubQuestConditionCleared.Length <= index) 
        {
            Global.Assert(false);
            return false;
        }

        return arrayIsSubQuestConditionCleared[index];
    }
	/// <summary>
    /// 指定クエストの制限条件をクリアしているかをON
    /// </summary>
    public static void SetSubQuestConditionCleared(int index, bool isCleared)
    {
        if (index < 0 || arrayIsSubQuestConditionCleared.Length <= index) 
        {
            Global.Assert(false);
            return;
        }

        // Unlike SetSubQuestCleared, this setter writes the given value, so a condition flag can
        // also be turned back off.
        arrayIsSubQuestConditionCleared[index] = isCleared;
    }
    /// <summary>
    /// クエストの制限条件で、特定キャラクターがしていされた場合それをクリアしているかのデータを取得
    /// </summary>
    public static bool IsSubQuestConditionSpecifiedCharacterCleared(int index, int characterID)
    {
        // The first dimension is the sub-quest index, checked with GetLength(0). The second is
        // indexed directly by characterID, which is checked with IsCharacterIDValid rather than
        // GetLength(1), so every valid character ID must fit within that dimension.
        if (index < 0 || arrayIsSubQuestConditionSpecifiedCharacterCleared.GetLength(0) <= index) 
        {
            Global.Assert(false);
            return false;
        }
		
        if (!IsCharacterIDValid(characterID)) 
        {
            Global.Assert(false);
            return false;
        }
		
        return arrayIsSubQuestConditionSpecifiedCharacterCleared[index, characterID];
    }
	/// <summary>
    /// 制限クエストの、特定キャラクターがしていされた場合それをクリアをON
    /// </summary>
    public static void SetSubQuestConditionSpecifiedCharacterCleared(int index, int characterID, bool isCleared)
    {
        // Uses the same two checks as the getter. A rejected index or character asserts and leaves
        // the array untouched.
        if (index < 0 || arrayIsSubQuestConditionSpecifiedCharacterCleared.GetLength(0) <= index) 
        {
            Global.Assert(false);
            return;
        }
		
        if (!IsCharacterIDValid(characterID)) 
        {
            Global.Assert(false);
            return;
        }

        arrayIsSubQuestConditionSpecifiedCharacterCleared[index, characterID] = isCleared;
    }
	
    //==========================================
    // クエスト中間フラグ
    //==========================================
    /// <summary>
    /// 制限クエスト開始前のゲーム進行中の段階で、クリティカルヒット回数の取得
    /// </summary>
    public static int GetCriticalTimes()
    {
        return criticalTimes;
    }

    /// <summary>
    /// 制限クエスト開始前のゲーム進行中の段階で、クリティカルヒット回数の更新
    /// </summary>
    public static void AddCriticalTimes()
    {
        // The counter grows without any limit. It returns to zero only when ClearSubQuestCleared
        // runs.
        criticalTimes++;
    }

    //==========================================
    // クエスト中間フラグ（持ち込みアイテムを使用したかどうか）
    //==========================================
    /// <summary>
    /// クエスト終了直後に、持ち込みアイテム使用フラグの取得
    /// </summary>
    public static bool IsUsedBasketItem(int index)
    {
        // Index bounds come from the basket flag array's length. Out-of-range reads assert and
        // report unused.
        if (index < 0 || arrayIsUsedBasketItem.Length <= index) 
        {
            Global.Assert(false);
            return false;
        }

        return arrayIsUsedBasketItem[index];
    }

    /// <summary>
    /// クエスト開始前のゲーム進行中の段階で、持ち込みアイテム使用フラグの更新
    /// </summary>
    public static void SetUsedBasketItem(int index)
    {
        if (index < 0 || arrayIsUsedBasketItem.Length <= index) 
        {
            Global.Assert(false);
            return;
        }

        // A one-way flag. It goes back to false only through ClearUsedBasketItem.
        arrayIsUsedBasketItem[index] = true;
    }

    /// <summary>
    /// クエスト開始前のゲーム進行中の段階で、持ち込みアイテム使用フラグのクリア
    /// </summary>
    private static void ClearUsedBasketItem()
    {
        Array.Clear(arrayIsUsedBasketItem, 0, arrayIsUsedBasketItem.Length);
    }

    //==========================================
    // クエスト終了直後データ
    //==========================================

    /// <summary>
    /// クエストの戦利品情報を初期化
    /// </summary>
    private static void InitializeQuestBooty()
    {
        // Initializes the shared booty object in place, so references handed out before the reset
        // still point at the same object.
        questBootyData.Initialize();
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したお金の量を取得
    /// </summary>
    public static int GetQuestBootyMoney()
    {
        return questBootyData.money;
    }

    /// <summary>
    /// クエスト報酬処理時に、クエストで獲得したお金の量を更新
    /// </summary>
    public static void AddQuestBootyMoney(int value)
    {
        // Global.LimAdd is given the whole int range as its bounds.
        Global.LimAdd(ref questBootyData.money, value, int.MaxValue, int.MinValue);
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得した報酬アイテムのリスト数を取得
    /// </summary>
    public static int GetQuestRewardItemNum()
    {
        return questBootyData.numQuestRewardItem;
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得した報酬アイテムのデータを取得
    /// </summary>
    public static CContainerData GetQuestRewardItem(int index)
    {
        // The check is against the filled count, not the array capacity, so slots past the count
        // are never returned even if they hold old data.
        if (index < 0 || index >= questBootyData.numQuestRewardItem)
        {
            Global.Assert(false);
            return null;
        }

        return questBootyData.arrayQuestRewardItem[index];
    }

    /// <summary>
    /// クエスト報酬処理時に、クエストで獲得した報酬アイテムを追加
    /// </summary>
	public static Int32 AddQuestRewardItem(int rewardID)
	{
		// At most five quest reward items are kept. The next free slot is the current count, and a
		// sixth add asserts and returns 0 with nothing written.
		int rewardIndex = questBootyData.numQuestRewardItem;
		if (rewardIndex >= 5)
		{
            Global.Assert(false);
            return 0;
		}
		// SetRewardContainerData fills the preallocated container in place and returns an item ID.
		Int32 itemID      = SetRewardContainerData(questBootyData.arrayQuestRewardItem[rewardIndex] , rewardID, true);

		// On an invalid ID the count stays put. The slot just written is then treated as empty,
		// and the next add overwrites it.
		if (!IsItemIDValid(itemID))
		{
            Global.Assert(false);
            return 0;
		}

		questBootyData.numQuestRewardItem++;
		
		return itemID;
	}

    /// <summary>
    /// クエスト終了処理直後に、指定クエストで獲得した報酬アイテムのリスト数を取得
    /// </summary>
    public static int GetSubQuestRewardItemNum(int subQuestIndex)
    {
        // The sub-quest index is validated by CFixedQuestData, not by the booty arrays' sizes.
        if (!CFixedQuestData.IsSubQuestIndexValid(subQuestIndex))
        {
            Global.Assert(false);
            return 0;
        }

        return questBootyData.arrayNumSubQuestRewardItem[subQuestIndex];
    }

    /// <summary>
    /// クエスト終了処理直後に、指定クエストで獲得した報酬アイテムのデータを取得
    /// </summary>
    public static CContainerData GetSubQuestRewardItem(int subQuestIndex, int index)
    {
        if (!CFixedQuestData.IsSubQuestIndexValid(subQuestIndex))
        {
            Global.Assert(false);
            return null;
        }

        // Each sub-quest has its own filled count, and an item index is valid only below that
        // sub-quest's count.
        if (index < 0 || index >= questBootyData.arrayNumSubQuestRewardItem[subQuestIndex])
        {
            Global.Assert(false);
            return null;
        }

        return questBootyData.arraySubQuestRewardItem[subQuestIndex, index];
    }

    /// <summary>
    /// クエスト報酬処理時に、指定クエストで獲得した報酬アイテムを追加
    /// </summary>
    public static Int32 AddSubQuestRewardItem(int subQuestIndex, int rewardID)
    {
        if (!CFixedQuestData.IsSubQuestIndexValid(subQuestIndex))
        {
            Global.Assert(false);
            return 0;
        }

        // Counts and rows are separate for each sub-quest, with a cap of 5 in each. Example: when
        // sub-quest 2 already holds 5 items, it rejects the add, while sub-quest 0 can still
        // accept one.
        int rewardIndex = questBootyData.arrayNumSubQuestRewardItem[subQuestIndex];
		if (rewardIndex >= 5)
		{
            Global.Assert(false);
            return 0;
		}
		
		// The target container lives in row subQuestIndex, column rewardIndex of the
		// two-dimensional booty array.
		Int32 itemID = SetRewardContainerData(questBootyData.arraySubQuestRewardItem[subQuestIndex, rewardIndex], rewardID, true);

		if (!IsItemIDValid(itemID))
		{
            Global.Assert(false);
            return 0;
		}

        // Advanced only after the item ID passes IsItemIDValid, the same as with the main reward
        // list.
        questBootyData.arrayNumSubQuestRewardItem[subQuestIndex]++;
		
		return itemID;
    }

    /// <summary>
    /// クエスト終了処理直後に、隠し財宝で獲得した腕前システムの追加ポイントのパラメーター数を取得
    /// </summary>
    public static int GetQuestBootyGatherHiddenTreasureNum()
    {
        return questBootyData.numGatherHiddenTreasure;
    }

    /// <summary>
    /// クエスト終了処理直後に、隠し財宝で獲得した腕前システムの追加ポイントの種類を取得
    /// </summary>
    public static REWARD_CATEGORY GetQuestBootyGatherHiddenTreasureCategory(int index)
    {
        // Reads are bounded by the filled count. Unfilled slots give NONE, and the matching value
        // getter gives 0.
        if (index < 0 || index >= questBootyData.numGatherHiddenTreasure)
        {
            Global.Assert(false);
            return REWARD_CATEGORY.NONE;
        }

        return questBootyData.arrayGatherHiddenTreasureCategory[index];
    }

    /// <summary>
    /// クエスト終了処理直後に、隠し財宝で獲得した腕前システムの追加ポイントの数値を取得
    /// </summary>
    public static int GetQuestBootyGatherHiddenTreasureValue(int index)
    {
        if (index < 0 || index >= questBootyData.numGatherHiddenTreasure)
        {
            Global.Assert(false);
            return 0;
        }

        return questBootyData.arrayGatherHiddenTreasureValue[index];
    }

    /// <summary>
    /// クエスト報酬処理時に、隠し財宝の腕前システムの追加ポイントを追加
    /// </summary>
    public static void AddQuestBootyGatherHiddenTreasure(CGameData.REWARD_CATEGORY category, int value)
    {
		// Category and value live in two parallel arrays that share the single count
		// numGatherHiddenTreasure.
		int rewardIndex = questBootyData.numGatherHiddenTreasure;
        if (rewardIndex >= questBootyData.arrayGatherHiddenTreasureCategory.Length)
        {
            Global.Assert(false);
            return;
        }

        // The category is written before the value array's length is checked. If that check fails,
        // the category stays in the slot, but the count does not move, so no getter can reach that
        // entry.
        questBootyData.arrayGatherHiddenTreasureCategory[rewardIndex] = category;
        if (rewardIndex >= questBootyData.arrayGatherHiddenTreasureValue.Length)
        {
            Global.Assert(false);
            return;
        }

        questBootyData.arrayGatherHiddenTreasureValue[rewardIndex] = value;
        questBootyData.numGatherHiddenTreasure++;
    }

    /// <summary>
    /// クエスト終了処理直後に、隠し財宝で獲得したアイテムのリスト数を取得
    /// </summary>
    public static int GetQuestBootyGatherHiddenTreasureItemNum()
    {
        return questBootyData.numGatherHiddenTreasureItem;
    }


    /// <summary>
    /// クエスト終了処理直後に、隠し財宝で獲得したアイテムのデータを取得
    /// </summary>
    public static CContainerData GetQuestBootyGatherHiddenTreasureItem(int index)
    {
        if (index < 0 || index >= questBootyData.numGatherHiddenTreasureItem)
        {
            Global.Assert(false);
            return null;
        }

        return questBootyData.arrayGatherHiddenTreasureItem[index];
    }

    /// <summary>
    /// クエスト報酬処理時に、隠し財宝で獲得したアイテムを追加
    /// </summary>
	public static Int32 AddQuestBootyGatherHiddenTreasureItem(int rewardID, int qualityBase, int qualityBonus,int extendPropertyFrame, int extendPropertyProbability, int extendPropertyProbabilityDetail )
	{
		int rewardIndex = questBootyData.numGatherHiddenTreasureItem;
		// Capacity here comes from the array length, not a fixed 5 as with the reward lists.
		if (rewardIndex >= questBootyData.arrayGatherHiddenTreasureItem.Length)
		{
            Global.Assert(false);
            return 0;
		}

		// SetBootyContainerData receives the quality and extended-property parameters unchanged
		// and returns the item ID that the validity check uses.
		Int32 itemID = SetBootyContainerData(questBootyData.arrayGatherHiddenTreasureItem[rewardIndex], rewardID, qualityBase, qualityBonus, extendPropertyFrame, extendPropertyProbability, extendPropertyProbabilityDetail);
        if (!IsItemIDValid(itemID))
        {
            Global.Assert(false);
            return 0;
        }

		questBootyData.numGatherHiddenTreasureItem++;
		
		return itemID;
    }

    /// <summary>
    /// クエスト終了処理直後に、隠し財宝で獲得したQPの追加回数を取得
    /// </summary>
    public static int GetQuestBootyGatherHiddenTreasureQPNum()
    {
        return questBootyData.numGatherHiddenTreasureQP;
    }

	
    /// <summary>
    /// クエスト報酬処理時に、隠し財宝で獲得したQPを追加
    /// </summary>
	public static Boolean AddQuestBootyGatherHiddenTreasureQP(int value)
	{
		// QP is accepted only while IsAdjustQuestLevel holds. Otherwise the call asserts, returns
		// false and changes nothing.
		if (!IsAdjustQuestLevel())
        {
            Global.Assert(false);
            return false;
		}

		// Plain += with no LimAdd bounds. numGatherHiddenTreasureQP counts additions, not points.
		// Example: adding 30 then 20 leaves the point total at 50 and the count at 2.
		questBootyData.hightresureQPPoint += value;
		questBootyData.numGatherHiddenTreasureQP++;
		
		return true;
    }

    /// <summary>
    /// クエスト終了処理直後に、宝箱で獲得した腕前システムの追加ポイントのパラメーター数を取得
    /// </summary>
    public static int GetQuestBootyGatherTreasureNum()
    {
        return questBootyData.numGatherTreasure;
    }

    /// <summary>
    /// クエスト終了処理直後に、宝箱で獲得した腕前システムの追加ポイントの種類を取得
    /// </summary>
    public static REWARD_CATEGORY GetQuestBootyGatherTreasureCategory(int index)
    {
        if (index < 0 || index >= questBootyData.numGatherTreasure)
        {
            Global.Assert(false);
            return REWARD_CATEGORY.NONE;
        }

        return questBootyData.arrayGatherTreasureCategory[index];
    }

    /// <summary>
    /// クエスト終了処理直後に、宝箱で獲得した腕前システムの追加ポイントの数値を取得
    /// </summary>
    public static int GetQuestBootyGatherTreasureValue(int index)
    {
        if (index < 0 || index >= questBootyData.numGatherTreasure)
        {
            Global.Assert(false);
            return 0;
        }

        return questBootyData.arrayGatherTreasureValue[index];
    }

    /// <summary>
    /// クエスト報酬処理時に、宝箱の腕前システムの追加ポイントを追加
    /// </summary>
    public static void AddQuestBootyGatherTreasure(CGameData.REWARD_CATEGORY category, int value)
    {
		// Same two-array layout as the hidden treasure version, but with its own arrays and count.
		int rewardIndex = questBootyData.numGatherTreasure;
        if (rewardIndex >= questBootyData.arrayGatherTreasureCategory.Length)
        {
            Global.Assert(false);
            return;
        }

        questBootyData.arrayGatherTreasureCategory[rewardIndex] = category;
        if (rewardIndex >= questBootyData.arrayGatherTreasureValue.Length)
        {
            Global.Assert(false);
            return;
        }

        questBootyData.arrayGatherTreasureValue[rewardIndex] = value;
        questBootyData.numGatherTreasure++;
    }

    /// <summary>
    /// クエスト終了処理直後に、宝箱で獲得したアイテムのリスト数を取得
    /// </summary>
    public static int GetQuestBootyGatherTreasureItemNum()
    {
        return questBootyData.numGatherTreasureItem;
    }

    /// <summary>
    /// クエスト終了処理直後に、宝箱で獲得したアイテムのデータを取得
    /// </summary>
    public static CContainerData GetQuestBootyGatherTreasureItem(int index)
    {
        if (index < 0 || index >= questBootyData.numGatherTreasureItem)
        {
            Global.Assert(false);
            return null;
        }

        return questBootyData.arrayGatherTreasureItem[index];
    }

    /// <summary>
    /// クエスト報酬処理時に、宝箱で獲得したアイテムを追加
    /// </summary>
	public static Int32 AddQuestBootyGatherTreasureReward(int rewardID, int qualityBase, int qualityBonus,int extendPropertyFrame, int extendPropertyProbability, int extendPropertyProbabilityDetail )
	{
		// Rejected at array capacity. A failed validity check leaves the slot reusable, because
		// the count is not advanced.
		int rewardIndex = questBootyData.numGatherTreasureItem;
		if (rewardIndex >= questBootyData.arrayGatherTreasureItem.Length)
		{
            Global.Assert(false);
            return 0;
		}

		Int32 itemID      = SetBootyContainerData(questBootyData.arrayGatherTreasureItem[rewardIndex] , rewardID, qualityBase, qualityBonus, extendPropertyFrame, extendPropertyProbability, extendPropertyProbabilityDetail);
        if (!IsItemIDValid(itemID))
        {
            Global.Assert(false);
            return 0;
        }

		questBootyData.numGatherTreasureItem++;
		
		return itemID;
    }

    /// <summary>
    /// クエスト終了処理直後に、宝箱で獲得したQPの追加回数を取得
    /// </summary>
    public static int GetQuestBootyGatherTreasureQPNum()
    {
        return questBootyData.numGatherTreasureQP;
    }

	/// <summary>
    /// クエスト報酬処理時に、宝箱で獲得したQPを追加
    /// </summary>
	public static Boolean AddQuestBootyGatherTreasureRewardQP(int value)
	{
		// Uses the same IsAdjustQuestLevel gate as the hidden treasure and gather QP adders.
		if (!IsAdjustQuestLevel())
        {
            Global.Assert(false);
            return false;
		}

		// treasureQPPoint is the same field that GetQuestBootyTreasurePoint reads and
		// AddQuestBootyTreasurePoint adds to, so both routes feed one total. Only this route
		// raises numGatherTreasureQP.
		questBootyData.treasureQPPoint += value;
		questBootyData.numGatherTreasureQP++;
		
		return true;
    }

    /// <summary>
    /// クエスト終了処理直後に、採取で獲得したアイテムのパラメーター数を取得
    /// </summary>
    public static int GetQuestBootyGatherItemNum()
    {
        return questBootyData.numGatherItem;
    }

    /// <summary>
    /// クエスト終了処理直後に、採取で獲得したアイテムのデータを取得
    /// </summary>
    public static CContainerData GetQuestBootyGatherItem(int index)
    {
        // Returns only slots below numGatherItem. Index 0 asserts when nothing has been gathered.
        if (index < 0 || index >= questBootyData.numGatherItem)
        {
            Global.Assert(false);
            return null;
        }

        return questBootyData.arrayGatherItem[index];
    }

    /// <summary>
    /// クエスト報酬処理時に、採取で獲得したアイテムを追加
    /// </summary>
	public static Int32 AddQuestBootyGatherItem(int rewardID, int qualityBase, int qualityBonus , int extendPropertyFrame, int extendPropertyProbability, int extendPropertyProbabilityDetail )
	{
		int rewardIndex = questBootyData.numGatherItem;
		if (rewardIndex >= questBootyData.arrayGatherItem.Length)
		{
            Global.Assert(false);
            return 0;
		}

		// The gathered-item slot is filled by SetBootyContainerData with the same parameter set as
		// the treasure adders.
		Int32 itemID      = SetBootyContainerData(questBootyData.arrayGatherItem[rewardIndex] , rewardID, qualityBase, qualityBonus , extendPropertyFrame, extendPropertyProbability, extendPropertyProbabilityDetail);
		if (!IsItemIDValid(itemID))
        {
            Global.Assert(false);
            return 0;
        }

		questBootyData.numGatherItem++;
		
		return itemID;
    }


    /// <summary>
    /// クエスト終了処理直後に、採取で獲得したQPの追加回数を取得
    /// </summary>
    public static int GetQuestBootyGatherQPNum()
    {
        return questBootyData.numGatherQP;
    }

    /// <summary>
    /// クエスト報酬処理時に、採取で獲得したQPを追加
    /// </summary>
	public static Boolean AddQuestBootyGatherQP(int value)
	{
		if (!IsAdjustQuestLevel())
        {
            Global.Assert(false);
            return false;
		}

		// gatherQPPoint is shared with AddQuestBootyGatherPoint. That method adds without the
		// level gate and does not raise numGatherQP, so the count can be lower than the number of
		// contributions.
		questBootyData.gatherQPPoint += value;
		questBootyData.numGatherQP++;
		
		return true;
    }

    /// <summary>
    /// クエスト終了処理直後に、モンスタードロップで獲得したアイテムのリスト数を取得
    /// </summary>
    public static int GetQuestBootyMonsterItemNum()
    {
        return questBootyData.numMonsterItem;
    }

    /// <summary>
    /// クエスト終了処理直後に、モンスタードロップで獲得したアイテムのデータを取得
    /// </summary>
    public static CContainerData GetQuestBootyMonsterItem(int index)
    {
        if (index < 0 || index >= questBootyData.numMonsterItem)
        {
            Global.Assert(false);
            return null;
        }

        return questBootyData.arrayMonsterItem[index];
    }

    /// <summary>
    /// クエスト報酬処理時に、モンスタードロップで獲得したアイテムを追加
    /// </summary>
	public static void AddQuestBootyMonsterItem(int itemID, int qualityBase, int qualityBonus ,int extendProperty, int extendPropertyProbability)
	{
		int rewardIndex = questBootyData.numMonsterItem;
		// Monster drops have no return value, so the caller cannot see whether a rejection
		// happened because the array was full or because the item could not be stored.
		if (rewardIndex >= questBootyData.arrayMonsterItem.Length)
		{
            Global.Assert(false);
            return;
		}

		// SetItemContainerData takes an item ID directly instead of a reward ID and reports
		// success as a bool. On failure the count is not advanced.
		if (!SetItemContainerData(questBootyData.arrayMonsterItem[rewardIndex] , itemID, qualityBase, qualityBonus , extendProperty, extendPropertyProbability ))
		{
            Global.Assert(false);
            return;
		}

		questBootyData.numMonsterItem++;
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得した狩りポイントの量を取得
    /// </summary>
    public static int GetQuestBootyHuntPoint()
    {
        return questBootyData.huntPoint;
    }

    /// <summary>
    /// クエスト報酬処理時に、クエストで獲得した狩りポイントの量を更新
    /// </summary>
    public static void AddQuestBootyHuntPoint(int value)
    {
        // Hunt points accumulate through LimAdd over the whole int range, like money.
        Global.LimAdd(ref questBootyData.huntPoint, value, int.MaxValue, int.MinValue);
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したサバイバルポイントの量を取得
    /// </summary>
    public static int GetQuestBootySurvivalPoint()
    {
        return questBootyData.survivalPoint;
    }

    /// <summary>
    /// クエスト報酬処理時に、クエストで獲得したサバイバルポイントの量を更新
    /// </summary>
    public static void AddQuestBootySurvivalPoint(int value)
    {
        // Same accumulation rule as the hunt points, on the survival total.
        Global.LimAdd(ref questBootyData.survivalPoint, value, int.MaxValue, int.MinValue);
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したダメージポイントの量を取得
    /// </summary>
    public static int GetQuestBootyDamagePoint()
    {
        return questBootyData.damagePoint;
    }

    /// <summary>
    /// クエスト報酬処理時に、クエストで獲得したダメージポイントの量を更新
    /// </summary>
    public static void AddQuestBootyDamagePoint(int value)
    {
        // Same accumulation rule, on the damage total.
        Global.LimAdd(ref questBootyData.damagePoint, value, int.MaxValue, int.MinValue);
    }

	/// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を取得
    /// </summary>
    public static int GetQuestBootyDefeatQPPoint()
    {
        return questBootyData.defeatQPPoint;
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を更新
    /// </summary>
    public static void AddQuestBootyDefeatQPPoint(int value)
    {
        // Defeat QP is its own total and has no addition counter.
        Global.LimAdd(ref questBootyData.defeatQPPoint, value, int.MaxValue, int.MinValue);
    }


    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を取得
    /// </summary>
    public static int GetQuestBootyTurnPoint()
    {
        return questBootyData.turnQPPoint;
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を更新
    /// </summary>
    public static void AddQuestBootyTurnPoint(int value)
    {
        // Turn QP is a separate total that ClearQuestVolatileData resets through
        // InitializeQuestBooty.
        Global.LimAdd(ref questBootyData.turnQPPoint, value, int.MaxValue, int.MinValue);
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を取得
    /// </summary>
    public static int GetQuestBootyGatherPoint()
    {
        return questBootyData.gatherQPPoint;
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を更新
    /// </summary>
    public static void AddQuestBootyGatherPoint(int value)
    {
        // Adds to the same field as AddQuestBootyGatherQP, but with no IsAdjustQuestLevel check
        // and no count increment.
        Global.LimAdd(ref questBootyData.gatherQPPoint, value, int.MaxValue, int.MinValue);
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を取得
    /// </summary>
    public static int GetQuestBootyTreasurePoint()
    {
        return questBootyData.treasureQPPoint;
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を更新
    /// </summary>
    public static void AddQuestBootyTreasurePoint(int value)
    {
        // Adds to the same total as AddQuestBootyGatherTreasureRewardQP, but goes through LimAdd
        // instead of plain +=.
        Global.LimAdd(ref questBootyData.treasureQPPoint, value, int.MaxValue, int.MinValue);
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を取得
    /// </summary>
    public static int GetQuestBootyHighTreasurePoint()
    {
        return questBootyData.hightresureQPPoint;
    }

    /// <summary>
    /// クエスト終了処理直後に、クエストで獲得したQPの量を更新
    /// </summary>
    public static void AddQuestBootyHighTreasurePoint(int value)
    {
        // hightresureQPPoint is also the field that AddQuestBootyGatherHiddenTreasureQP adds to.
        Global.LimAdd(ref questBootyData.hightresureQPPoint, value, int.MaxValue, int.MinValue);
    }

    //==========================================
    // クエストゲーム終了直後プレイヤー状況データ
    //==========================================
    /// <summary>
    /// クエスト終了直後のプレイヤー状況を初期化
    /// </summary>
    private static void InitializeQuestPlayerCondition()
    {
        // Reset in place on the shared object that GetQuestPlayerCondition hands out.
        questPlayerCondition.Initialize();
    }

    /// <summary>
    /// クエスト終了直後のプレイヤー状況を取得
    /// </summary>
    public static CQuestPlayerCondition GetQuestPlayerCondition()
    {
        return questPlayerCondition;
    }

    /// <summary>
    /// クエスト終了直後のデータをクリア
    /// </summary>
    public static void ClearQuestVolatileData()
    {
        // Resets, in order: the end condition to NONE; the sub-quest, condition and character
        // flags together with the critical count; the basket flags; the booty; and the player
        // condition. The quest, world, area and next-scene IDs are left untouched.
        ClearQuestEndCondition();
        ClearSubQuestCleared();
        ClearUsedBasketItem();
        InitializeQuestBooty();
        InitializeQuestPlayerCondition();
    }
	
    /// <summary>
    /// 次のゲーム状態IDを取得
    /// </summary>
    public static SceneDefs.SCENE_ID GetNextSceneID()
    {
        return nextSceneID;
    }

    /// <summary>
    /// 次のゲーム状態IDを更新
    /// </summary>
    public static void SetNextSceneID(SceneDefs.SCENE_ID _nextSceneID)
    {
        // An invalid scene asserts and is replaced by NUM, the same value ClearNextSceneID stores,
        // so a rejected ID reads the same as a cleared one.
        if (!SceneDefs.isValidGameState(_nextSceneID))
        {
            Global.Assert(false);
            _nextSceneID = SceneDefs.SCENE_ID.NUM;
        }

        nextSceneID = _nextSceneID;
    }

    /// <summary>
    /// 次のゲーム状態IDをクリア
    /// </summary>
    public static void ClearNextSceneID()
    {
        nextSceneID = SceneDefs.SCENE_ID.NUM;
    }

    /// <summary>
    /// ユーザー操作～イベント終了まで、状態遷移IDの一時記憶用
    /// </summary>
    public static int GetLastEventID()
    {
        // Returns the event ID last passed to SetLastEventID. No validation happens here or in the
        // setter.
        return CGameData.lastEventID;
    }

    /// <summary>
    /// ユーザー操作～イベント終了まで、状態遷移IDの一時記憶用
    /// </summary>
	public static void SetLastEventID(int _lastEventID)
	{
		// Overwrites the stored ID without checks. Only the most recent value is kept.
		CGameData.lastEventID = _lastEventID;
	}

    /// <summary>
    /// イベント終了直後に、開放したクエストのIDを取得
    /// </summary>
	public static int GetUnlockedQuestID()
	{
		return CGameData.unlockedQuestID;
	}

	/// <summary>
    /// ターンなどのイベント終了直後に、開放したクエストのIDを更新
    /// </summary>
	public static void SetUnlockedQuestID(int id)
	{
		// Stores the ID unchecked. GetUnlockedQuestID returns it until the next call.
		CGameData.unlockedQuestID = id;
	}
	
    //==========================================
    // 討伐/掲示板/クエスト/現在の進捗状況
    //==========================================

    /// <summary>
    /// ゲーム進行中に、討伐クエストの選択状況のデータを取得
    /// </summary>
    public static Boolean IsInterceptQuest()
    {
        return CGameData.isInterceptQuest;
    }

    /// <summary>
    /// 討伐クエストの選択時に、討伐クエストの選択状況のデータを更新
    /// </summary>
    public static void SetInterceptQuest(Boolean value)
    {
        // The intercept flag is independent of the subjugate flag, and nothing here keeps the two
        // exclusive.
        CGameData.isInterceptQuest = value;
    }

    /// <summary>
    /// ゲーム進行中に、掲示板クエストの選択状況のデータを取得
    /// </summary>
    public static Boolean IsSubjugateQuest()
    {
        return CGameData.isSubjugateQuest;
    }

    /// <summary>
    /// 掲示板クエストの選択時に、掲示板クエストの選択状況のデータを更新
    /// </summary>
    public static void SetSubjugateQuest(Boolean value)
    {
        // Set unchecked, and independent of isInterceptQuest and isSubjugateQuestHistory.
        CGameData.isSubjugateQuest = value;
    }

    /// <summary>
    /// 掲示板クエストの履歴の選択状況のデータを取得
    /// </summary>
    public static bool IsSubjugateQuestHistory()
    {
        return CGameData.isSubjugateQuestHistory;
    }
	
    /// <summary>
    /// 掲示板クエストの履歴データを更新
    /// </summary>
    public static void SetSubjugateQuestHistory(bool value)
    {
        isSubjugateQuestHistory = value;
    }
	
	/// <summary>
	/// 狩猟依頼履歴リストを取得する
        /// </summary>
    public static CHuntRequestHistoryList GetHuntRequestHistoryList()
    {
        return huntRequestHistoryList;
    }
    /// <summary>
    /// 狩猟依頼履歴リストを更新
    /// </summary>
    public static void SetHuntRequestHistoryList(CHuntRequestHistoryList _huntRequestHistoryList)
    {
        // Replaces the reference outright. Lists obtained earlier from GetHuntRequestHistoryList
        // keep pointing at the old object.
        huntRequestHistoryList = _huntRequestHistoryList;
    }


    /// <summary>
    /// ゲーム進行中に、選択中の狩猟依頼履歴IDを取得
    /// </summary>
    public static int GetActiveHuntRequestID()
    {
        return CGameData.activeHuntRequestID;
    }
    /// <summary>
    /// クエスト開始直前に、選択中の狩猟依頼履歴IDを更新
    /// </summary>
    public static void SetActiveHuntRequestID(int huntRequestID)
    {
        // Stored without validation against the hunt request data.
        CGameData.activeHuntRequestID = huntRequestID;
    }


    public static void NextReserveFriendListID()
	{
        // Cycles the ID through 0, 1, 2. Example: 2 + 1 = 3, and 3 % 3 gives 0.
        CGameData.reserveFriendListID = (CGameData.reserveFriendListID + 1) % 3;
	}
	
    public static CFriendList GetReserveFriendListID()
	{
	    // Returns the same reserveFriendList object as GetReserveFriendList. reserveFriendListID
	    // is not read here.
	    return reserveFriendList;
	}

	//==========================================
    // サーバー情報
    //==========================================
	
	
	/// <summary>
    /// サーバー時刻を設定する
    /// </summary>
    public static void SetCurrentTime(DateTime _serverTime)
    {
        // Pairs the server time with the local clock at the same moment. GetCurrentTime later adds
        // the local time elapsed since this call to the stored server time.
        CGameData.startServerTime = _serverTime;
        CGameData.startSystemTime = System.DateTime.Now;
    }

    public static DateTime GetCurrentTime()
    {
        System.TimeSpan timediff = System.DateTime.Now - CGameData.startSystemTime;
        // Rebuilding field by field keeps precision down to the millisecond and drops any finer
        // ticks. The result has DateTimeKind.Unspecified.
        DateTime date = new DateTime(CGameData.startServerTime.Year, CGameData.startServerTime.Month, CGameData.startServerTime.Day, CGameData.startServerTime.Hour, CGameData.startServerTime.Minute, CGameData.startServerTime.Second, CGameData.startServerTime.Millisecond);
        // Example: server time set to 12:00:00, then read 90.5 seconds later, gives 12:01:30.5.
        date = date.AddSeconds(timediff.TotalSeconds);
        return date;
    }
		
    //==========================================
    // プレイヤー情報
    //==========================================
	
    /// <summary>
    /// 獲得履歴リストを返す
    /// </summary>
	public static List<CHistoryListItem> GetHistoryList() 
    {
		// Returns the live list, so callers can add to or remove from the shared history directly.
		return historyList;
	}

	//==========================================
    // ブーストデータ
    //==========================================
    /// <summary>
    /// EXPブースト残り時間を更新
    /// </summary>
    public static void SetExpBoostTime(string time)
    {
        // The string is stored as given. It is checked and parsed only when GetExpBoostTimeRemain
        // runs.
        CGameData.expBoostTime = time;
	}
    /// <summary>
    /// EXPブースト残り時間を返す
    /// </summary>
    public static string GetExpBoostTime()
    {
        return CGameData.expBoostTime;
	}
    /// <summary>
    /// EXPブースト残り時間を返す
    /// </summary>
    public static TimeSpan GetExpBoostTimeRemain()
    {
        // An invalid time string yields TimeSpan(-1), a single negative tick, the same value used
        // for an expired boost.
        if (STimeStamp.IsInvalidTimeStr(GetExpBoostTime()))
        {
            return new TimeSpan(-1);
        }
        // Example: expiry at 12:30 with a current time of 12:00 gives 30 minutes. With a current
        // time of 12:31 the difference is negative, and -1 tick is returned instead.
        TimeSpan timeremain = STimeStamp.Parse(GetExpBoostTime()) - GetCurrentTime();
        if (timeremain.Ticks < 0)
        {
            return new TimeSpan(-1);
        }
        return timeremain;
	}

    /// <summary>
    /// EXPブースト回復割合を更新
    /// </summary>
    public static void SetExpBoostValue(int value)
    {
        // Stored unchecked. Nothing ties this value to whether the boost time has expired.
        CGameData.expBoostValue = value;
	}
    /// <summary>
    /// EXPブースト回復割合を返す
    /// </summary>
    public static int GetExpBoostValue()
    {
        return CGameData.expBoostValue;
	}


    /// <summary>
    /// LPセービング残り時間を更新
    /// </summary>
    public static void SetLPSavingTime(string time)
    {
        CGameData.lpSavingTime = time;
	}
    /// <summary>
    /// LPセービング残り時間を返す
    /// </summary>
    public static string GetLPSavingTime()
    {
        return CGameData.lpSavingTime;
	}
    /// <summary>
    /// LPセービング残り時間を返す
    /// </summary>
    public static TimeSpan GetLPSavingTimeRemain()
    {
        // Same sentinel rule as the EXP boost: an invalid string or a time already passed both
        // give -1 tick.
        if(STimeStamp.IsInvalidTimeStr(GetLPSavingTime()))
        {
            return new TimeSpan(-1);
        }
        TimeSpan timeremain = STimeStamp.Parse(GetLPSavingTime()) - GetCurrentTime();
        if (timeremain.Ticks < 0)
        {
            return new TimeSpan(-1);
        }
        return timeremain;
	}

    /// <summary>
    /// LPセービング減少数を更新
    /// </summary>
    public static void SetLPSavingValue(int value)
    {
        // Stored as given. Callers that need an active saving should check GetLPSavingTimeRemain
        // separately.
        CGameData.lpSavingValue = value;
	}
    /// <summary>
    /// LPセービング減少数を返す
    /// </summary>
    public static int GetLPSavingValue()
    {
        return CGameData.lpSavingValue;
	}


	/// <summary>
    /// アイテム品質ブースト残り時間を更新
    /// </summary>
    public static void SetItemQualityBoostTime(string time)
    {
        CGameData.itemQualityBoostTime = time;
	}
    /// <summary>
    /// アイテム品質ブースト残り時間を返す
    /// </summary>
    public static string GetItemQualityBoostTime()
    {
        return CGameData.itemQualityBoostTime;
	}
    /// <summary>
    /// アイテム品質ブースト残り時間を返す
    /// </summary>
    public static TimeSpan GetItemQualityBoostTimeRemain()
    {
        // Same sentinel rule: an invalid string or a past expiry returns -1 tick, otherwise the
        // time remaining.
        if (STimeStamp.IsInvalidTimeStr(GetItemQualityBoostTime()))
        {
            return new TimeSpan(-1);
        }
        TimeSpan timeremain = STimeStamp.Parse(GetItemQualityBoostTime()) - GetCurrentTime();
        if (timeremain.Ticks < 0)
        {
            return new TimeSpan(-1);
        }
        return timeremain;
	}

    /// <summary>
    /// アイテム品質ブースト回復割合を更新
    /// </summary>
    public static void SetItemQualityBoostValue(int value)
    {
        // The value is kept apart from the isItemQualityBoost flag. Neither setter updates the
        // other.
        CGameData.itemQualityBoostValue = value;
	}
    /// <summary>
    /// アイテム品質ブースト回復割合を返す
    /// </summary>
    public static int GetItemQualityBoostValue()
    {
        return CGameData.itemQualityBoostValue;
	}

    public static bool IsItemQualityBoost()
    {
        // This flag is set only through SetItemQualityBoost and does not depend on the stored
        // boost time.
        return CGameData.isItemQualityBoost;
    }

	public static void SetItemQualityBoost(bool value)
    {
        // Stored as given, with no link to the item quality boost time or value.
        CGameData.isItemQualityBoost = value;
	}


    public static void SetHuntRequestTime(int id, string time)
    {
        // Four slots, 0 to 3. An ID of 4 or more asserts and stores nothing.
        if (id >= 4)
        {
            Global.Assert(false);
            return;
        }
        CGameData.huntRequestTime[id] = time;
	}
    public static string GetHuntRequestTime(int id)
    {
        // An ID of 4 or more asserts and then reads slot 0 instead of failing.
        if (id >= 4)
        {
            Global.Assert(false);
            id = 0;
        }
        return huntRequestTime[id];
	}

}
