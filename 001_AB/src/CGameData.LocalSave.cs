/*
 * Keeps player-side data in Application.persistentDataPath and prepares the customer part of the
 * server update request. A recent-quest history of at most five entries and a hunt-request check
 * time use plain BinaryFormatter files. SaveGameData and LoadGameData store one encoded object per
 * SAVE_DATA_TYPE and optional number, and are used here for banner-linked event flags and quest
 * difficulty levels. ResetLocalEventFlag rebuilds the reply event entries from the fixed banner
 * and quest tables through GetReplyQuestList and RemoveLocalBannerData, then mirrors them into
 * CValiableDataMgr. UpdateCustomer clears customerCommandList before refreshing customer data, and
 * SetupSendUpdateEditData copies that list, customer states and any new intercept into the send
 * structure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using UnityEngine;

//全体で使用するゲーム情報ですここに追加しましょう
public static partial class CGameData
{
	//===========================================
	// セーブ用のステージの履歴情報
	//===========================================
	public static void
	AddHistoryList( CHistoryListItem item )
	{
		//==========================================
		// 一時的な報酬クエストなら登録しない
		for (int i = 0; i < GetFixedBannerDataNum(); ++ i)
		{
			// A guerrilla-quest banner whose linkNo equals the item's areaID marks the entry as
			// temporary, so the method returns before touching historyList or the file; a null
			// banner only raises a warning and the scan goes on.
			CFixedBannerData bannerData = CGameData.GetFixedBannerData(i);
			if (bannerData == null)
			{
				Global.Warn();
			}
			else if (bannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST)
			{
				if (bannerData.linkNo == item.areaID)
				{
					return;
				}
			}
		}

		// The newest entry goes to the front and later copies are removed, so the item just added
		// survives over older ones. Example: [A,B,C,D,E] plus C gives [C,A,B,C,D,E], the dedupe
		// pass drops the second C to leave [C,A,B,D,E], and with five entries nothing is trimmed.
		historyList.Insert(0,item);

		int num = historyList.Count;

		for( int i = 0; i < (num-1); i ++ )
		{
			int j = i + 1;
			
			// After a removal num shrinks and j is not advanced, so the element that slid into
			// slot j is compared next; entries are matched with ==, so equality depends on how
			// CHistoryListItem defines it.
			while(j < num)
			{
				// 同じデータのがあったら削除
				if(historyList[i] == historyList[j]) {
					historyList.RemoveAt(j);
					num -= 1;
					continue;
				}
				
				j += 1;
			}
		}

		// 5件以上詰んでたら削除
		if( historyList.Count > 5 )
		{
			// Keeps the first five entries, which are the most recent, and drops everything from
			// index 5 on.
			num = historyList.Count;
			historyList.RemoveRange(5,(num - 5));
		}

		// Each accepted addition is written to disk at once, so the file follows the list after
		// every call.
		SaveLocalHistoryList();
	}

	/// <summary>
	/// Layout is one serialized int count followed by that many serialized items, which
	/// LoadLocalHistoryList reads back in the same order. FileMode.Create truncates an existing
	/// file, and the bytes are built in a MemoryStream and written with a single Write.
	/// </summary>
	public static void
	SaveLocalHistoryList()
	{
		using (FileStream f = new FileStream(Application.persistentDataPath + "/AQB_QuestHistoryList.bin", FileMode.Create))
		{
			using (System.IO.MemoryStream m = new System.IO.MemoryStream())
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Serialize(m, historyList.Count);

				for (int i = 0; i < historyList.Count; i++)
				{
					binaryFormatter.Serialize(m, historyList[i]);
				}
				
				f.Write(m.ToArray(), 0, (int)m.Length);
			}
		}
	}
	
	/// <summary>
	/// The in-memory list is cleared first so that, when the file is absent, the result is an empty
	/// history rather than stale entries; an object that is not a CHistoryListItem is added as null
	/// by the as cast.
	/// </summary>
	public static void
	LoadLocalHistoryList()
	{
		if (historyList != null)
		{
			historyList.Clear();
		}
		
		if (!System.IO.File.Exists(Application.persistentDataPath + "/AQB_QuestHistoryList.bin"))
		{
			return;
		}
		
		using (FileStream f = new FileStream(Application.persistentDataPath + "/AQB_QuestHistoryList.bin",FileMode.Open))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			
			// The leading count says how many objects follow; reading more or fewer would fall out
			// of step with the layout SaveLocalHistoryList writes.
			int num = (int)binaryFormatter.Deserialize(f);
			for (int i = 0; i < num; i++)
			{
				historyList.Add(binaryFormatter.Deserialize(f) as CHistoryListItem);
			}
		}
	}

	/// <summary>
	/// Clears memory and removes the file; File.Delete does not throw when the file is missing.
	/// </summary>
	public static void
	DeleteLocalHistoryList()
	{
		if(historyList != null) {
			historyList.Clear();
		}

		System.IO.File.Delete(Application.persistentDataPath + "/AQB_QuestHistoryList.bin");
	}

	//================================================
	// 前線クエスト用実績状態情報(バナー情報)を作成
	public static List<int>
	GetReplyQuestList( CFixedBannerData fixBannerData )
	{
		// Returns fixed-quest indices, not values read from the quest records, and any category
		// other than AREA or WORLD gives an empty list. Both branches scan quest indices from 20
		// up to GetFixedQuestDataNum() and match on the quest's areaID.
		List<int> list = new List<int>();

		///////////////////////////////////
		// AREA
		if (fixBannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.AREA) 
		{
			int areaNo = fixBannerData.LinkNo;

			CFixedAreaData fixareaData = GetFixedAreaData(areaNo);

			// エリアに属するクエストを探す
			for (int i = 20; i < GetFixedQuestDataNum(); i++)
			{
				CFixedQuestData fixQuestData = CGameData.GetFixedQuestData(i);
			
				if( fixQuestData.areaID == areaNo )
				{
					list.Add(i);
				}
			}
		}
		///////////////////////////////////
		// WORLD
		else if(fixBannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD ) {
			// For WORLD, each area index from 1 whose worldID equals the link number adds its
			// quests, comparing the area index j with the quest's areaID. Example: if areas 3 and
			// 5 belong to the world, the list holds area 3's quest indices followed by area 5's.
			int worldNo = fixBannerData.LinkNo;

			// この地方のエリアを網羅する
			for( int j = 1; j < GetFixedAreaDataNum(); j++ )
			{
				CFixedAreaData fixareaData = CGameData.GetFixedAreaData(j);

				if( fixareaData.worldID == worldNo )
				{
					// エリアに属するクエストを探す
					for (int i = 20; i < GetFixedQuestDataNum (); i++)
					{
						CFixedQuestData fixQuestData = CGameData.GetFixedQuestData(i);
					
						if( fixQuestData.areaID == j )
						{
							list.Add(i);
						}
					}
				}
			}			
		}

		return list;
	}

	//==================================
	// 指定されたバナーIDのデータを削除
	public static void
	RemoveLocalBannerData( List<CReplyEventList.replySave> localData, int bannerID )
	{
		// On each match the entry is removed and the scan restarts from the front by setting i to
		// -1 (the ++ makes it 0) and refreshing size, so every entry with this bannerID goes, not
		// just the first.
		for (int i = 0, size = localData.Count; i < size; i++)
		{
			// 一致したら削除して生成しなおす
			if( localData[i].bannerID == bannerID )
			{
				localData.Remove( localData[i] );
				i = -1;
				size = localData.Count;
			}
		}

		// ValiableDataが残っている場合削除
		if( CValiableDataMgr.REPLY_EVENT.LIST != null )
		{
			// The same banner's entries are also dropped from the in-memory REPLY_EVENT store
			// whenever that store has a list.
			CValiableDataMgr.REPLY_EVENT.RemoveAll(bannerID);
		}	
	}

	//======================================
	// ローカル保存データから実績状態を取得
	public static void 	
	ResetLocalEventFlag(EVENT.CEventCheckData3 m_CheckData3 )
	{
		//============================================
		// すでにリセット完了している場合
		if( isReplyInitialized )
		{
			// The rebuild runs once; later calls return while isReplyInitialized stays true. The
			// flag is set before any work, so a call that fails part-way still counts as done.
			return ;
		}

		//============================================
		// 初回のみ
		isReplyInitialized = true;

		//============================================
		// セーブデータを読み込み
		List<CReplyEventList.replySave> localEventData = CGameData.LoadGameData<List<CReplyEventList.replySave>>(SAVE_DATA_TYPE.REPLY_EVENT_FLAG);

		// 未セーブ状態・バナー情報が未ロード
		if( localEventData == null )
		{
			// A missing or unreadable REPLY_EVENT_FLAG save, for which LoadGameData returns null,
			// starts from an empty list that is saved at the end.
			localEventData = new List<CReplyEventList.replySave>();
		}

		//============================================
		//  バナー情報制作
		for (int i = 0; i < GetFixedBannerDataNum(); ++ i)
		{
			// isSetup limits the removal of this banner's old entries to once per banner, just
			// before its first new entry, so entries added for the same banner in this pass are
			// kept.
			bool isSetup = false;

			// 対象外のバナーはスキップ
			if( i >= 2 && i <= 8 ){
				// Banner indices 2 to 8 inclusive, and index 14 below, are not processed.
				continue;
			}

			if (i == 14)
			{
				continue;
			}

			//===================================
			CFixedBannerData bannerData = CGameData.GetFixedBannerData(i);
			if (bannerData == null)
			{
				Global.Warn();
				continue;
			}

			// エリア・ワールド以外は使用しない
			if( bannerData.linkCategory != CFixedBannerData.LINK_CATEGORY.AREA
			    && bannerData.linkCategory != CFixedBannerData.LINK_CATEGORY.WORLD )
			{
				// Only AREA and WORLD banners yield quest lists in GetReplyQuestList, so other
				// categories are skipped.
				continue;
			}
			//LinkNOが0のものは無視
			if( (bannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.AREA) &&
			   (bannerData.LinkNo == 0 || bannerData.LinkNo == 86 || bannerData.LinkNo == 139) )
			{
				// These link numbers are excluded as they stand: area 0, 86 and 139, and world 8
				// below.
				continue;
			}
			
			if( (bannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD
			     && bannerData.LinkNo == 8 ) )
			{
				continue;
			}

			// 公開終わってるやつは使用しない
			if (CGameData.GetCurrentTime() >= STimeStamp.Parse (bannerData.endTime))
			{
				// Banners whose endTime has passed by GetCurrentTime are skipped, and their saved
				// banner and event entries are left as they are.
				continue;	
			}

			//===================================
			// ローカルに保存されていたら
			CFixedBannerData localBannerData = CGameData.LoadGameData<CFixedBannerData>( SAVE_DATA_TYPE.REPLY_BANNER , i);
			// A banner saved under the same index with equal category, link number and start time
			// counts as unchanged: it is saved again and its event entries are kept without a
			// rebuild. Any difference, or no saved copy, falls through to a rebuild.
			if( localBannerData != null )
			{
				//内容が一致する場合は何もしない
				if (bannerData.linkCategory == localBannerData.linkCategory
					&& bannerData.linkNo == localBannerData.linkNo
					&& bannerData.startTime == localBannerData.startTime)
				{
					CGameData.SaveGameData<CFixedBannerData>(localBannerData,
						SAVE_DATA_TYPE.REPLY_BANNER , i);
				
					continue;
				}
			}

			// セーブとりあえず
			CGameData.SaveGameData<CFixedBannerData>(bannerData,
				SAVE_DATA_TYPE.REPLY_BANNER , i);
			
			//======================================
			// バナーに対応するクエストリスト
			List<int> replyQuestList = GetReplyQuestList( bannerData );

			//いらないものを消して
			for (int eventNum = 0, eventSize = m_CheckData3.CheckList.Count; eventNum < eventSize; ++ eventNum)
			{
				// 管理フラグ発見で無ければスキップ
				if (m_CheckData3.CheckList[eventNum].GalleryType != EVENT.GALLERY_TYPE.MANAGE) {
					// Only events whose GalleryType is MANAGE are matched against the banner's
					// quests.
					continue;
				}
				
				// 管理フラグのクエスト情報を探す
				for (int conditionNum = 0, conditionSize = m_CheckData3.CheckList[eventNum].ConditionData.ConditionList.Count;
				     conditionNum < conditionSize; ++ conditionNum)
				{
					// クエスト情報じゃない場合はスキップ
					if (m_CheckData3.CheckList[eventNum].ConditionData.ConditionList[conditionNum].ConditioID
					    != 1) {
						// Within those events, only conditions with ConditioID 1 are treated as
						// quest conditions, and their Param_0 is compared with the quest indices
						// from GetReplyQuestList.
						continue;
					}
					
					for (int questNum = 0, questSize = replyQuestList.Count; 
					     questNum < questSize; ++ questNum) 
					{
						// エリアに対応してるクエストが見つかった
						if (replyQuestList[questNum] ==
						    m_CheckData3.CheckList[eventNum].ConditionData.ConditionList[conditionNum].Param_0) 
						{
							// 適切に削除 既に存在している場合消す
							if( localEventData != null && !isSetup)
							{
								// Old entries for banner i are removed only once a match is found,
								// right before the first new entry; a changed banner with no
								// matching quest keeps whatever entries it already had.
								RemoveLocalBannerData(localEventData, i );
								isSetup = true;
							}
							//  新しく登録
							CReplyEventList.replySave tempSave = new CReplyEventList.replySave();
							// Each match adds one entry keyed by banner index and EventID with
							// replyFlag false, so an event with several matching conditions or
							// quests gets one entry per match.
							tempSave.bannerID = i;
							tempSave.eventID = m_CheckData3.CheckList[eventNum].EventID;
							tempSave.replyFlag = false;
							localEventData.Add(tempSave);
						}
					}
				}				
				
			}

			replyQuestList.Clear();
		}

		// セーブ
		CGameData.SaveGameData<List<CReplyEventList.replySave>>(localEventData, 
				CGameData.SAVE_DATA_TYPE.REPLY_EVENT_FLAG);

		// バリアブルデータに登録
		CValiableDataMgr.REPLY_EVENT.Update(localEventData);
	}

	//============================================
	// クエスト強さ調整レベルを書き込み
	public static void
	SaveQuestLevel(int questID , int level)
	{
		//============================================
		// クエスト情報・レベル情報はバリアブルデータで使用
		bool isSame = false;
		// Updates the first entry with this questID in place or appends a new one, then saves the
		// whole QUEST_LEVEL list so the file matches memory after the call.
		for (int i = 0; i < CValiableDataMgr.QUEST_LEVEL.Count (); i++)
		{
			if (CValiableDataMgr.QUEST_LEVEL.LIST[i].questID == questID)
			{
				isSame = true;
			
				//============================================
				// 値を更新
				CValiableDataMgr.QUEST_LEVEL.LIST[i].level = level;
				break;
			}
		}

		//============================================
		// 存在しない場合
		if (CValiableDataMgr.QUEST_LEVEL.Count () == 0 || !isSame)
		{
			// Reached when the store is empty or no entry matched the questID.
			CQuestLevelList.levelData tempData = new CQuestLevelList.levelData();
			tempData.questID = questID;
			tempData.level   = level;
			
			//============================================
			// データ追加
			CValiableDataMgr.QUEST_LEVEL.Add(tempData);
		}

		//============================================
		// セーブ
		CGameData.SaveGameData<List<CQuestLevelList.levelData>>(CValiableDataMgr.QUEST_LEVEL.LIST, 
		                                     				 CGameData.SAVE_DATA_TYPE.ADJUST_QUEST_LEVEL);
	}

	//============================================
	// クエスト強さ調整レベルを読み出し
	public static int 
	GetQuestLevel(int questID, int defaultLevel)
	{
		// defaultLevel is returned when no stored entry has this questID.
		int level = defaultLevel;

		// An empty in-memory store is filled from the ADJUST_QUEST_LEVEL save, and the loaded or
		// new empty list is written straight back, so a missing or discarded file is recreated;
		// while the stored list stays empty, this load and save repeat on each call.
		if (CValiableDataMgr.QUEST_LEVEL.Count () == 0)
		{
			// セーブデータから読み込み
			List<CQuestLevelList.levelData> questLevelList = CGameData.LoadGameData<List<CQuestLevelList.levelData>>(SAVE_DATA_TYPE.ADJUST_QUEST_LEVEL);

			if ( questLevelList == null )
			{
				// 未登録の場合
				questLevelList = new List<CQuestLevelList.levelData>();
			}

			CGameData.SaveGameData<List<CQuestLevelList.levelData>>(questLevelList, SAVE_DATA_TYPE.ADJUST_QUEST_LEVEL);
			
			//============================================
			// バリアブルデータに登録
			CValiableDataMgr.QUEST_LEVEL.Update(questLevelList);
		}

		//============================================
		// バリアブルデータからレベル情報を探す
		for (int i = 0; i < CValiableDataMgr.QUEST_LEVEL.Count (); i++)
		{
			// The loop has no break, so if several entries share the questID the last one's level
			// is returned.
			if (CValiableDataMgr.QUEST_LEVEL.LIST[i].questID == questID)
			{
				level = CValiableDataMgr.QUEST_LEVEL.LIST[i].level;
			}
		}

		return level;
	}
	//==============================================
	// クエスト強さ調整 状態
	public static bool
	IsAdjustQuestLevel()
	{
		return isAdjustQuestLevel;
	}

	public static void
	SetIsAdjustQuestLevel( bool flag )
	{
		isAdjustQuestLevel = flag;
	}

	// QP追加状態
	public static bool
	IsAddQP()
	{
		return isAddQP;
	}
	
	public static void
	SetIsAddQP( bool flag )
	{
		isAddQP = flag;
	}

	//==============================================
	// 強さ調整数値を取得
	public static int 
	GetAdjustQuestLevel()
	{
		return adjustQuestLevel;
	}

	public static void
	SetAdjustQuestLevel(int level)
	{
		// Values outside 1 to the intValue of fixed parameter 113 call Global.Assert(false); the
		// check does not return, so the assignment below follows it.
		if (level < 1 || GetFixedParameterData( 113 ).intValue < level) {
			Global.Assert (false);
		}

		adjustQuestLevel = level;
    }

    /// <summary>
    /// The file name is the enum name, then localNo as three zero-padded digits unless it is -1,
    /// then ".sav"; LoadGameData and DeleteGameData build the same name. Example: REPLY_BANNER with
    /// localNo 7 gives "REPLY_BANNER007.sav", and with -1 gives "REPLY_BANNER.sav".
    /// </summary>
    public static void
    SaveGameData<T>(T data, SAVE_DATA_TYPE type, int localNo = -1)
        where T : class
    {

        string path = string.Empty;

        var m = new System.IO.MemoryStream();
        var b = new BinaryFormatter();

        path  = Application.persistentDataPath + "/" + type.ToString()
                + ( localNo == -1 ? string.Empty : localNo.ToString("000") ) + ".sav";

        // The serialized bytes pass through CDataCoder.RijndaelEncode with the key and vector from
        // CGameData before writing, and WriteAllBytes replaces any existing file; LoadGameData
        // reverses these steps with the same key and vector.
        b.Serialize(m, data);
        byte[] d = m.ToArray();
        byte[] e = CDataCoder.RijndaelEncode(d, CGameData.GetCodeKey(), CGameData.GetInitializationVector());

        System.IO.File.WriteAllBytes (path, e);

    }

    public static T 
	LoadGameData<T>(SAVE_DATA_TYPE type, int localNo = -1)
        where T : class
	{
		T loadData = null;
		
		string path = string.Empty;
		
		path  = Application.persistentDataPath + "/" + type.ToString()
                + ( localNo == -1 ? string.Empty : localNo.ToString("000") ) + ".sav";

		// A missing file returns null without touching the disk.
		if( !System.IO.File.Exists( path ) )
		{
			return loadData;
		}

        byte[] loadByte = System.IO.File.ReadAllBytes(path);
        // CryptographicException and SerializationException are swallowed and leave loadData null;
        // other exception types reach the caller.
        try {
            byte[] d = CDataCoder.RijndaelDecode(loadByte, CGameData.GetCodeKey(), CGameData.GetInitializationVector());

            var m = new System.IO.MemoryStream(d);
            var b = new BinaryFormatter();
            loadData = b.Deserialize(m) as T;
        }
        catch (CryptographicException) {
        }
        catch (System.Runtime.Serialization.SerializationException) {
        }

		// データ変換失敗してたら破壊
		if (loadData == null) {
			// Null here covers both failures and a stored object that is not a T (the as cast),
			// and in each case the file is deleted, so the next load reports the data as missing.
			System.IO.File.Delete(path);
		}

		return loadData;
	}

    public static void
    DeleteGameData(SAVE_DATA_TYPE type, int localNo = -1)
	{
		string path = string.Empty;
		path  = Application.persistentDataPath + "/" + type.ToString()
                + ( localNo == -1 ? string.Empty : localNo.ToString("000") ) + ".sav";
        
		// Deleting a save that does not exist does nothing.
		if( !System.IO.File.Exists( path ) )
		{
			return;
		}

        System.IO.File.Delete (path);
	}

	// LocalHuntRequestMessageが存在するかチェック
	public static bool
	IsExistLocalHuntRequestMessage()
	{
		// The file's presence alone means SaveLocalHuntRequestMessage has stored a check time.
		return System.IO.File.Exists(Application.persistentDataPath + "/AQB_HuntRequestMessage.bin");
	}
	
	// LocalHuntRequestMessageを更新する
	public static void
	SaveLocalHuntRequestMessage()
	{
		using (FileStream f = new FileStream(Application.persistentDataPath + "/AQB_HuntRequestMessage.bin", FileMode.Create))
		{
			using (System.IO.MemoryStream m = new System.IO.MemoryStream())
			{
				// Stores only the current game time from GetCurrentTime, replacing any earlier
				// value.
				DateTime now = GetCurrentTime();
				
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Serialize(m, now);
				
				f.Write(m.ToArray(), 0, (int)m.Length);
			}
		}
	}
	
	// 最終確認時刻からの出来事か調べる
	public static bool
	IsNewLocalHuntRequestMessage()
	{
		// LocalHuntRequestMessageが存在するかチェック
		if( IsExistLocalHuntRequestMessage() == false )
		{
			// 無ければ新規扱いしない
			return false;
		}

		// 依頼解放していないのであれば新規扱いしない
		if (!SubjugateRequestUtility.IsSubjugateRequest ()) {
			// Without a saved time, or while SubjugateRequestUtility reports no request, the
			// answer is false before the file is opened.
			return false;
		}
		
		using (FileStream f = new FileStream(Application.persistentDataPath + "/AQB_HuntRequestMessage.bin", FileMode.Open))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();

			DateTime lastCheckTime;

			// The as cast gives null when the stored object is not a DateTime, and that is read as
			// not new.
			DateTime? result = binaryFormatter.Deserialize(f) as DateTime?;
			
			if( result == null )
			{
				return false;
			}
			
			// New means the saved check time is earlier than the request start. Example: a check
			// saved at 09:00 and a request starting at 10:00 give true; once
			// SaveLocalHuntRequestMessage runs at 10:30, the result is false.
			lastCheckTime = result.Value;
			
			// 最終確認時刻よりも前に始まってたら新規扱い
			return lastCheckTime < SubjugateRequestUtility.GetSubjugateRequestStart();
		}
	}

    //====================================================================================================
    //====================================================================================================
    //====================================================================================================
    // デバッグ用
	public static void
	DebugSave(int fileNo)
	{
		// Writes the variable stores in a fixed order with no count or tags; DebugLoad reads them
		// back by position, so any change to this sequence must be made identically in both
		// methods.
		using (FileStream f = new FileStream(Application.persistentDataPath + "/DebugSaveData" + fileNo + ".bin", FileMode.Create))
		{
			using (System.IO.MemoryStream m = new System.IO.MemoryStream())
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				
				binaryFormatter.Serialize(m, CValiableDataMgr.PLAYER);
				binaryFormatter.Serialize(m, CValiableDataMgr.PARTY);
				// numContainer sits between PARTY and CONTAINER and is read back with a ulong
				// cast.
				binaryFormatter.Serialize(m, numContainer);
				binaryFormatter.Serialize(m, CValiableDataMgr.CONTAINER);
				binaryFormatter.Serialize(m, CValiableDataMgr.BASKET);
				binaryFormatter.Serialize(m, CValiableDataMgr.CHARACTER);
                binaryFormatter.Serialize(m, CValiableDataMgr.RECIPE);
				binaryFormatter.Serialize(m, CValiableDataMgr.RECIPE_BOOK);
				binaryFormatter.Serialize(m, CValiableDataMgr.QUEST);
				binaryFormatter.Serialize(m, CValiableDataMgr.MIX);
				binaryFormatter.Serialize(m, CValiableDataMgr.EVENT);
				binaryFormatter.Serialize(m, CValiableDataMgr.AREA);
				binaryFormatter.Serialize(m, CValiableDataMgr.WORLD);
				binaryFormatter.Serialize(m, CValiableDataMgr.CUSTOMER);
				binaryFormatter.Serialize(m, CValiableDataMgr.CUSTOMER_AVAILABLE);
				binaryFormatter.Serialize(m, CValiableDataMgr.BUILDING);
				binaryFormatter.Serialize(m, CValiableDataMgr.CHALLENGE);
				binaryFormatter.Serialize(m, CValiableDataMgr.SUPPORT);
				binaryFormatter.Serialize(m, CValiableDataMgr.DEVELOPMENT);
				binaryFormatter.Serialize(m, CValiableDataMgr.FRIEND);
				binaryFormatter.Serialize(m, CValiableDataMgr.PRESENT);
				binaryFormatter.Serialize(m, CValiableDataMgr.CHALLENGE);
				binaryFormatter.Serialize(m, CValiableDataMgr.DEVELOPMENT);
				binaryFormatter.Serialize(m, CValiableDataMgr.SUPPORT);
				binaryFormatter.Serialize(m, CValiableDataMgr.COSTUME_GALLERY);
				binaryFormatter.Serialize(m, CValiableDataMgr.ITEM);
				binaryFormatter.Serialize(m, CValiableDataMgr.MONSTER);
				binaryFormatter.Serialize(m, CValiableDataMgr.EVENT_CUSTOMER);
				binaryFormatter.Serialize(m, CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE);
				binaryFormatter.Serialize(m, CValiableDataMgr.TIFANAS);
				binaryFormatter.Serialize(m, CValiableDataMgr.QPEXCHANGE);

				f.Write(m.ToArray(), 0, (int)m.Length);
			}
		}
	}

	public static void
	DebugLoad(int fileNo)
	{
		// Reads in DebugSave's order; an object of the wrong type leaves that store null through
		// the as cast, while the numContainer unboxing throws on a mismatch.
		using (FileStream f = new FileStream(Application.persistentDataPath + "/DebugSaveData" + fileNo + ".bin",FileMode.Open))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			
			CValiableDataMgr.PLAYER						= binaryFormatter.Deserialize(f) as CPlayerData;
			CValiableDataMgr.PARTY						= binaryFormatter.Deserialize(f) as CPartyList;
			numContainer								= (ulong)binaryFormatter.Deserialize(f);
			CValiableDataMgr.CONTAINER					= binaryFormatter.Deserialize(f) as CContainerList;
			CValiableDataMgr.BASKET						= binaryFormatter.Deserialize(f) as CBasketList;
			CValiableDataMgr.CHARACTER					= binaryFormatter.Deserialize(f) as CCharacterList;
            CValiableDataMgr.RECIPE						= binaryFormatter.Deserialize(f) as CRecipeData;
			CValiableDataMgr.RECIPE_BOOK				= binaryFormatter.Deserialize(f) as CRecipeBookList;
			CValiableDataMgr.QUEST						= binaryFormatter.Deserialize(f) as CQuestList;
			CValiableDataMgr.MIX						= binaryFormatter.Deserialize(f) as CMixList;
			CValiableDataMgr.EVENT						= binaryFormatter.Deserialize(f) as CEventData;
			CValiableDataMgr.AREA						= binaryFormatter.Deserialize(f) as CAreaList;
			CValiableDataMgr.WORLD						= binaryFormatter.Deserialize(f) as CWorldList;
			CValiableDataMgr.CUSTOMER					= binaryFormatter.Deserialize(f) as CCustomerList;
			CValiableDataMgr.CUSTOMER_AVAILABLE			= binaryFormatter.Deserialize(f) as CCustomerAvailableList;
			CValiableDataMgr.BUILDING					= binaryFormatter.Deserialize(f) as CBuildingList;
			CValiableDataMgr.CHALLENGE					= binaryFormatter.Deserialize(f) as CChallengeList;
			CValiableDataMgr.SUPPORT					= binaryFormatter.Deserialize(f) as CSupportList;
			CValiableDataMgr.DEVELOPMENT				= binaryFormatter.Deserialize(f) as CDevelopmentData;
			CValiableDataMgr.FRIEND						= binaryFormatter.Deserialize(f) as CFriendList;
			CValiableDataMgr.PRESENT					= binaryFormatter.Deserialize(f) as CPresentList;
			CValiableDataMgr.CHALLENGE					= binaryFormatter.Deserialize(f) as CChallengeList;
			CValiableDataMgr.DEVELOPMENT				= binaryFormatter.Deserialize(f) as CDevelopmentData;
			CValiableDataMgr.SUPPORT					= binaryFormatter.Deserialize(f) as CSupportList;
			CValiableDataMgr.COSTUME_GALLERY			= binaryFormatter.Deserialize(f) as CCostumeGalleryData;
			CValiableDataMgr.ITEM						= binaryFormatter.Deserialize(f) as CItemData;
			CValiableDataMgr.MONSTER					= binaryFormatter.Deserialize(f) as CMonsterList;
			CValiableDataMgr.EVENT_CUSTOMER				= binaryFormatter.Deserialize(f) as CEventCustomerList;
			CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE	= binaryFormatter.Deserialize(f) as CEventCustomerAvailableList;
			CValiableDataMgr.TIFANAS					= binaryFormatter.Deserialize(f) as CTifanasList;
			CValiableDataMgr.QPEXCHANGE					= binaryFormatter.Deserialize(f) as CQpExchangeList;
		}
	}
    //====================================================================================================
    //====================================================================================================
    //====================================================================================================
	//
	// ここからはCGameData.CCustomerを利用する接客バリアブル制御　リクエスト送るときにステートとは関係なく全部送る
	//

	//--------------------------------------------------
	// @brief カスタマーバリアブル情報の更新
	public static void
	UpdateCustomer(bool isEventRequest = false)
	{
		//--------------------------------------------------
		// イベントが発生していない場合はスキップ
		if (!GetEventData().GetFlag(21)) {
			// Nothing is updated unless event flag 21 is set in GetEventData().
			return ;
		}

		//--------------------------------------------------
		// 変更されているはずのデータを更新
		customerCommandList.Clear();
		
		// The command list was cleared just before these updates, so commands gathered earlier but
		// not yet copied by SetupSendUpdateEditData are dropped.
		UpdateCustomerData();
		UpdateEventCustomerData();

		//--------------------------------------------------
		// 依頼が出ていない場合、チャレンジの扉を解放
		if (!isEventRequest) {
			// UnlockChallenge runs only when the call is not an event request.
			UnlockChallenge();
		}
	}

	/// <summary>
	/// Runs the normal customer, event customer and intercept checks in that order.
	/// </summary>
	public static void
	CheckCustomer()
	{
		//--------------------------------------------------
		// カスタマーチェック
		CheckCustomerData();
		CheckEventCustomerData();
		CheckInterceptData();
	}

	//--------------------------------------------------
	// @brief	リクエスト更新用の送信クラスに情報を登録
	public static void
	SetupSendUpdateEditData(S_SEND_UPDATE_EDIT_DATA sSend, bool isEventRequest = false)
	{
		//--------------------------------------------------
		// コマンドリストをセット
		int commandNum
			= customerCommandList.Count;

		// Six parallel arrays sized to the command count; element i of each describes command i,
		// taken from the event or normal availability record depending on IsEvent().
		sSend.COMMAND_ID								= new byte[commandNum];
		sSend.CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID = new byte[commandNum];
		sSend.CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID       = new byte[commandNum];
		sSend.CUSTOMER_AVAILABLE_CORE_APPEAR_TIME       = new string[commandNum];
		sSend.CUSTOMER_AVAILABLE_CORE_CLEAR_TIME        = new string[commandNum];
		sSend.CUSTOMER_AVAILABLE_CORE_DELIVER_ID        = new ushort[commandNum];

		for (int i = 0; i < commandNum; ++ i) {
			CGameData.CCustomerCommandData customerCommandData
				= CGameData.customerCommandList[i];
			
			// The command code is narrowed to a byte.
			sSend.COMMAND_ID[i] = (byte)customerCommandData.com;

			if (customerCommandData.IsEvent()) {
				sSend.CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID[i]
					= customerCommandData.eventCustomerAvailableData.GetEventCustomerAvailableID();
				sSend.CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID[i]
					= customerCommandData.eventCustomerAvailableData.GetEventCustomerID();
				sSend.CUSTOMER_AVAILABLE_CORE_APPEAR_TIME[i]
					= customerCommandData.eventCustomerAvailableData.GetAppearDateTime().ToString();
				sSend.CUSTOMER_AVAILABLE_CORE_CLEAR_TIME[i]
				    = customerCommandData.eventCustomerAvailableData.GetClearDateTime().ToString();
				sSend.CUSTOMER_AVAILABLE_CORE_DELIVER_ID[i]
					= customerCommandData.eventCustomerAvailableData.GetDeliverID();
			} else {
				sSend.CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID[i]
				    = customerCommandData.customerAvailableData.GetCustomerAvailableID();
				sSend.CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID[i]
				    = customerCommandData.customerAvailableData.GetCustomerID();
				sSend.CUSTOMER_AVAILABLE_CORE_APPEAR_TIME[i]
				    = customerCommandData.customerAvailableData.GetAppearDateTime().ToString();
				sSend.CUSTOMER_AVAILABLE_CORE_CLEAR_TIME[i]
				    = customerCommandData.customerAvailableData.GetClearDateTime().ToString();
				sSend.CUSTOMER_AVAILABLE_CORE_DELIVER_ID[i]
				    = customerCommandData.customerAvailableData.GetDeliverID();
			}
		}

		// Clearing after the copy means each command is sent once; a second call with no new
		// commands sends empty arrays.
		customerCommandList.Clear();

		//--------------------------------------------------
		// インターセプトが発生していたら送信
		if (IsNewIntercept) {
			// A new intercept sends progress and quest ID from the development data with an empty
			// appear date and a score of 0; otherwise only INTERCEPT_QUEST_ID is set, to 0, and
			// the other intercept fields keep what sSend already held.
			sSend.INTERCEPT_APPEAR_DATE = string.Empty;
			sSend.INTERCEPT_PROGRESS    = GetDevelopmentData().GetInterceptProgress();
			sSend.INTERCEPT_SCORE       = 0;
			sSend.INTERCEPT_QUEST_ID    = GetDevelopmentData().GetInterceptQuestID();
		} else {
			sSend.INTERCEPT_QUEST_ID = 0;
		}
		
		//--------------------------------------------------
		// ノーマルカスタマー
		// 旅の仲間が到着していない場合、送信しない
		int customerSendDataNum = 0;
		// Two passes: the first counts eligible customers to size the arrays and the second fills
		// them, so both must apply the same filters (state not INVALID and fixed flag set) or the
		// fill overruns or leaves slots empty. Index 0 is skipped in both.
		for (int i = 1; i < GetFixedCustomerDataNum (); ++ i) {
			if (CValiableDataMgr.CUSTOMER.LIST[i].GetState() == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.INVALID) {
				continue;
			}

			if (!GetFixedCustomerData(i).flag) {
				continue;
			}
			
			++ customerSendDataNum;
		}

		sSend.CUSTOMER_CORE_CUSTOMER_ID   = new byte[customerSendDataNum];
		sSend.CUSTOMER_CORE_STATE         = new byte[customerSendDataNum];
		sSend.CUSTOMER_CORE_DELIVER_COUNT = new byte[customerSendDataNum];
		sSend.CUSTOMER_CORE_LAST_DELIVER_DATE
		                                  = new string[customerSendDataNum];

		customerSendDataNum = 0;
		for (int i = 1; i < GetFixedCustomerDataNum (); ++ i) {
			CCustomerData customerData = CValiableDataMgr.CUSTOMER.LIST[i];
			
			if (customerData.GetState() == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.INVALID) {
				continue;
			}

			if (!GetFixedCustomerData(i).flag) {
				continue;
			}
			
			// The customer index itself is sent as the ID, narrowed to a byte.
			sSend.CUSTOMER_CORE_CUSTOMER_ID[customerSendDataNum]         = (byte)i;
			sSend.CUSTOMER_CORE_STATE[customerSendDataNum]               = (byte)customerData.GetState();
			sSend.CUSTOMER_CORE_DELIVER_COUNT[customerSendDataNum]       = customerData.GetDeliverCount();
			sSend.CUSTOMER_CORE_LAST_DELIVER_DATE[customerSendDataNum]   = customerData.GetLastDeliverDate().ToString();
			
			++ customerSendDataNum;
		}

		//--------------------------------------------------
		// イベントカスタマー
		customerSendDataNum = 0;
		// Same count-then-fill pattern for event customers: a QUEST unlock condition needs that
		// quest to exist with a clear rank of at least CLEARED, NON needs nothing, and any other
		// value calls Global.Assert(false) and then goes on to the flag check.
		for (int i = 1; i < GetFixedEventCustomerDataNum (); ++ i) {
			CFixedEventCustomerData fixedEventCustomerData
				= GetFixedEventCustomerData(i);
			
			// 表示条件を満たしていない
			if (fixedEventCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.NON) {
			} else if (fixedEventCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST) {
				CQuestData questData
					= GetQuestData(fixedEventCustomerData.unlockConditionTargetValue);
				if (questData == null || questData.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED) {
					continue;
				}
			} else {
				Global.Assert (false);
			}

			// 旅の仲間が到着していない
			if (!fixedEventCustomerData.flag) {
				continue;
			}
			
			++ customerSendDataNum;
		}
		
		sSend.E_CUSTOMER_CORE_E_CUSTOMER_ID   = new byte[customerSendDataNum];
		sSend.E_CUSTOMER_CORE_DELIVER_COUNT   = new byte[customerSendDataNum];
		sSend.E_CUSTOMER_CORE_LAST_DELIVER_DATE
			                                  = new string[customerSendDataNum];

		customerSendDataNum = 0;
		for (int i = 1; i < GetFixedEventCustomerDataNum (); ++ i) {
			CFixedEventCustomerData fixedEventCustomerData
				= GetFixedEventCustomerData(i);
			
			// 表示条件を満たしていない
			if (fixedEventCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.NON) {
			} else if (fixedEventCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST) {
				CQuestData questData
					= GetQuestData(fixedEventCustomerData.unlockConditionTargetValue);
				if (questData == null || questData.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED) {
					continue;
				}
			} else {
				Global.Assert (false);
			}

			// 旅の仲間が到着していない
			if (!fixedEventCustomerData.flag) {
				continue;
			}
			
			// The event customer record comes from the same index i that is sent as its ID.
			CEventCustomerData eventCustomerData = CValiableDataMgr.EVENT_CUSTOMER.LIST[i];
			sSend.E_CUSTOMER_CORE_E_CUSTOMER_ID[customerSendDataNum]    = (byte)i;
			sSend.E_CUSTOMER_CORE_DELIVER_COUNT[customerSendDataNum]    = eventCustomerData.GetDeliverCount();
			sSend.E_CUSTOMER_CORE_LAST_DELIVER_DATE[customerSendDataNum]= eventCustomerData.GetLastDeliverDate().ToString();
			
			++ customerSendDataNum;
		}
		
		//--------------------------------------------------
		// その他
		sSend.IS_EVENT_REQUEST = isEventRequest;
		// Resetting the flag here means a new intercept is included only in the first payload
		// built after it was raised.
		IsNewIntercept = false;
	}

	//--------------------------------------------------
	// @brief	between customer times

	public static bool
	IsEmptyCustomerAvailableData(CCustomerAvailableData customerAvailableData)
	{
		// An appear time equal to INVALID_DATE_TIME marks the slot as empty.
		return customerAvailableData.GetAppearDateTime() == STimeStamp.INVALID_DATE_TIME;
	}
	
	public static bool
	IsRequestingCustomerAvailableData(CCustomerAvailableData customerAvailableData)
	{
		// Requesting means appeared, not yet cleared, and holding a deliver ID that
		// IsDeliverIDValid accepts.
		return !IsEmptyCustomerAvailableData(customerAvailableData)
			&& customerAvailableData.GetClearDateTime() == STimeStamp.INVALID_DATE_TIME
				&& IsDeliverIDValid(customerAvailableData.GetDeliverID());
	}

	public static bool
	IsCoolingDownCustomerAvailableData(CCustomerAvailableData customerAvailableData)
	{
		// Cooling down means appeared and cleared; the deliver ID is not checked.
		return !IsEmptyCustomerAvailableData(customerAvailableData)
			&& customerAvailableData.GetClearDateTime() != STimeStamp.INVALID_DATE_TIME;
	}

	// 真の値が返ってくるとは限りません
	public static System.TimeSpan
	GetRemainTimeSpanCustomerAvailableData(CCustomerAvailableData customerAvailableData)
	{
		// 依頼中
		if (IsRequestingWithEmptyCustomerAvailableData(customerAvailableData)) {
			// Remaining time is the appear time plus the delivery's term in minutes minus the
			// current time. Example: appeared at 10:00 with term 30 and now 10:20 gives 10
			// minutes; at 10:40 it gives minus 10 minutes, except during the tutorial.
			CFixedDeliverData fixedDeliverData
				= GetFixedDeliverData(customerAvailableData.GetDeliverID());

			if (fixedDeliverData == null) {
				// TimeSpan(-1) is one tick below zero and is returned when there is no delivery
				// data or the requesting check fails.
				return new System.TimeSpan(-1);
			}

			System.TimeSpan curRequestTerm
				= new System.TimeSpan(0, fixedDeliverData.term, 0); //単位が分だから

			System.TimeSpan timeLeft
				= customerAvailableData.GetAppearDateTime() + curRequestTerm - GetCurrentTime();
			
			// チュートリアルの最中はマイナス値を返さない
			if (IsInTutorialFlag() && timeLeft.Ticks < 0) {
				// During the tutorial an overdue request reports one positive tick instead of a
				// negative span.
				return new System.TimeSpan(1);
			}

			return timeLeft;
		}

		return new System.TimeSpan(-1);
	}

	public static bool
	IsAchievableCustomerAvailableData(CCustomerAvailableData customerAvailableData)
	{
		List<ulong> qualifiedContainerIDList
			= GetQualifiedContainerIDListCustomerAvailableData(customerAvailableData, true);

		CFixedDeliverData fixedDelivererData
		    = GetFixedDeliverData(customerAvailableData.GetDeliverID());

		// Achievable when the qualified container list has at least RequestedNumber entries.
		// Example: 3 qualifying containers against a RequestedNumber of 2 gives true.
		bool result = qualifiedContainerIDList.Count >= fixedDelivererData.RequestedNumber;

		return result;
	}
}
