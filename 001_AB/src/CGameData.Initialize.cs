/*
 * Builds the class's static game state in two layers: fixed master tables loaded from encoded
 * data, then a freshly seeded save-data set plus per-session volatile fields. Initialize does the
 * whole job in one blocking call. SyncInitialize does the same work as a phase machine that is
 * polled repeatedly, advancing through version data, the fixed-data asset bundle and finally
 * seeding. Both routes end by running InitializeSaveData and InitializeVolatileData, which read
 * table counts and parameters, so the fixed tables must be loaded first. The rest of the file
 * holds enum and ID range checks and thin accessors over the fixed data managers and systemData.
 */
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using Ionic.Zlib;

public static partial class CGameData
{
	/// <summary>
	/// Rebuilds every variable data list from scratch. Each list is cleared before it is filled, so
	/// calling this twice replaces the data instead of appending to it. Most list sizes come from
	/// the fixed table counts, and each entry's position in its list equals the ID it is given, so
	/// later lookups by ID can index the lists directly.
	/// </summary>
	private static void InitializeSaveData()
	{
        // Default player values for a new save: rank 1, experience 0, LP 20, and zero for the
        // money, point and party fields.
        CValiableDataMgr.PLAYER.SetPlayerName("ロロナ");
        CValiableDataMgr.PLAYER.SetRank(1);
        CValiableDataMgr.PLAYER.SetExperience(0);
        CValiableDataMgr.PLAYER.SetLP(20);
        CValiableDataMgr.PLAYER.SetGameMoney(0);
        CValiableDataMgr.PLAYER.SetVirtualMoney(0);
        CValiableDataMgr.PLAYER.SetPamelaPoint(0);
        CValiableDataMgr.PLAYER.SetGachaPoint(0);
        CValiableDataMgr.PLAYER.SetPartyID(0);
        // The default capacity comes from the fixed parameter table and is narrowed to ushort, so
        // a table value above 65535 would wrap.
        CValiableDataMgr.PLAYER.SetContainerCapacity((ushort)GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.DEFAULT_CONTAINER_CAPACITY).intValue);
		// The same value, 255, is written to each of the three slots, 0, 1 and 2.
		CValiableDataMgr.PLAYER.SetLastDeliverEventID((byte)255, 0);
		CValiableDataMgr.PLAYER.SetLastDeliverEventID((byte)255, 1);
		CValiableDataMgr.PLAYER.SetLastDeliverEventID((byte)255, 2);

		CValiableDataMgr.PARTY.LIST.Clear();

		// Creates four parties with IDs 0 to 3, each with MEMBER_0 set to 1.
		for(int i = 0; i < 4; ++i)
		{
			CPartyData data = new CPartyData();
			data.SetPartyID((byte)i);
			data.SetMember((byte)1, CPartyData.MEMBER.MEMBER_0);
			CValiableDataMgr.PARTY.LIST.Add(data);
		}

		// numContainer is reset along with the save lists so no count survives from a previous
		// session.
		numContainer = 0;

		CValiableDataMgr.BASKET.LIST.Clear();

		// Creates five baskets with IDs 0 to 4.
		for(int i = 0; i < 5; ++i)
		{
			CBasketData data = new CBasketData();
			data.SetBasketID((byte)i);
			CValiableDataMgr.BASKET.LIST.Add(data);
		}

		CValiableDataMgr.CHARACTER.LIST.Clear();

		CCharacterData characterData = null;

		// One character entry is made per fixed character row, including row 0, and each starts at
		// level 1.
		for(int i = 0, iNum = GetFixedCharacterDataNum(); i < iNum; ++i)
		{
			characterData = new CCharacterData();
			characterData.SetLevel(1);
			CValiableDataMgr.CHARACTER.LIST.Add(characterData);
		}

		// Only the entry returned for 1 gets its ID and flag 0 set, so it is the only character
		// that starts active. The assert stops on a character table too small to provide that
		// entry.
		characterData = GetCharacterData(1);
		Global.Assert(characterData != null);
		characterData.SetCharacterID(1);
		characterData.SetFlag(0, true);

		// Scans costumes from index 1 and sets the gallery flag for the first one whose
		// characterID and galleryNo are both 1, then stops. If none matches, no gallery flag is
		// set. Null rows fire the assert and are skipped.
		for(int i = 1, iNum = GetFixedCostumeDataNum(); i < iNum; ++i)
		{
			CFixedCostumeData fixedData = GetFixedCostumeData(i);

			if(fixedData == null)
			{
				Global.Assert(false);
				continue;
			}

			if(fixedData.characterID != 1)
			{
				continue;
			}

			if(fixedData.galleryNo != 1)
			{
				continue;
			}

			GetCostumeGalleryData().SetFlag(i, true);
			break;
		}

		// Recipe book entries are created empty, one per fixed row. Any unlocking happens later
		// through UnlockRecipeBoos.
		CValiableDataMgr.RECIPE_BOOK.LIST.Clear();

		for(int i = 0, iNum = GetFixedRecipeBookDataNum(); i < iNum; ++i)
		{
			CRecipeBookData data = new CRecipeBookData();
			CValiableDataMgr.RECIPE_BOOK.LIST.Add(data);
		}

		CValiableDataMgr.QUEST.LIST.Clear();

		// Quests flagged DEFAULT_UNLOCKED in the fixed table start at EASY_CLEARED for
		// bootyOpenRank. Every other quest, and any quest with a null fixed row, starts at
		// NOT_CLEARED. The remaining Init arguments are the same constants for every quest.
		for(int i = 0, iNum = GetFixedQuestDataNum(); i < iNum; ++i)
		{
			CQuestData data = new CQuestData();
			CFixedQuestData fixedData = GetFixedQuestData(i);
			DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK bootyOpenRank = (fixedData != null && fixedData.unlockCondition == UNLOCK_CONDITION.DEFAULT_UNLOCKED) ? DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.EASY_CLEARED : DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.NOT_CLEARED;
			data.Init((short)i, bootyOpenRank, 0, DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED, 63);

			CValiableDataMgr.QUEST.LIST.Add(data);
		}

		CValiableDataMgr.MIX.LIST.Clear();
        // The count of pots that start enabled is read from the fixed parameter whose ID is
        // SKILL_COST_ALL_CONSUME.
        int stateUnlocked = GetFixedParameterData(SKILL_COST_ALL_CONSUME).intValue;

		// The pot count is re-read from MIXPOT_MAX on each pass. For example, with MIXPOT_MAX 6
		// and stateUnlocked 2, pots 0 and 1 are ENABLE with kinds 1 and 2, and pots 2 to 5 are
		// UNKOWN with kinds 3 to 6.
		for(int i = 0; i < GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MIXPOT_MAX).intValue; ++i)
		{
			CMixData data = new CMixData();
			data.SetState((i < stateUnlocked) ? DefsFixEnum.E_FIX_DEFS_MIX_STATE.ENABLE : DefsFixEnum.E_FIX_DEFS_MIX_STATE.UNKOWN);
			data.SetPotKind((byte)(i + 1));
			CValiableDataMgr.MIX.LIST.Add(data);
		}

		// This call comes only after both the recipe book and mix lists have been rebuilt.
		UnlockRecipeBoos();

		CValiableDataMgr.AREA.LIST.Clear();

		// Areas flagged DEFAULT_UNLOCKED start as ENABLE_UNSEEN. All others, including null rows,
		// start as INITIAL.
		for(int i = 0, iNum = GetFixedAreaDataNum(); i < iNum; ++i)
		{
			CAreaData data = new CAreaData();
			CFixedAreaData fixedData = GetFixedAreaData(i);
			DefsFixEnum.E_FIX_DEFS_AREA_STATE state = (fixedData != null && fixedData.unlockCondition == UNLOCK_CONDITION.DEFAULT_UNLOCKED) ? DefsFixEnum.E_FIX_DEFS_AREA_STATE.ENABLE_UNSEEN : DefsFixEnum.E_FIX_DEFS_AREA_STATE.INITIAL;
			data.Init((ushort)i, state);
			CValiableDataMgr.AREA.LIST.Add(data);
		}

		// Area 1 is then forced to UNLOCKED whatever its fixed row says. This needs at least two
		// areas, or indexing the list throws.
		CValiableDataMgr.AREA.LIST[1].SetState(DefsFixEnum.E_FIX_DEFS_AREA_STATE.UNLOCKED);

		CValiableDataMgr.WORLD.LIST.Clear();

		// Every world starts HIDDEN. Below, world 1 is forced to UNLOCKED, which likewise needs at
		// least two world rows.
		for(int i = 0, iNum = GetFixedWorldDataNum(); i < iNum; ++i)
		{
			CWorldData data = new CWorldData();
			data.Init((byte)i, DefsFixEnum.E_FIX_DEFS_WORLD_STATE.HIDDEN);
			CValiableDataMgr.WORLD.LIST.Add(data);
		}

		CValiableDataMgr.WORLD.LIST[1].SetState(DefsFixEnum.E_FIX_DEFS_WORLD_STATE.UNLOCKED);

		CValiableDataMgr.BUILDING.LIST.Clear();

        for (int i = 0, iNum = GetFixedFacilityDataNum(); i < iNum; ++i)
		{
			CBuildingData data = new CBuildingData();
			CFixedFacilityData fixedData = GetFixedFacilityData(i);
			// A facility starts at LV1 only if its fixed row has initialExistenceFlag set.
			// Otherwise it starts HIDDEN.
			DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state = (fixedData != null && fixedData.initialExistenceFlag) ? DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1 : DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN;
			data.Init((byte)i, state);
			CValiableDataMgr.BUILDING.LIST.Add(data);
		}

		CValiableDataMgr.CUSTOMER.LIST.Clear();

		for(int i = 0, iNum = GetFixedCustomerDataNum(); i < iNum; ++i)
		{
			CCustomerData data = new CCustomerData();
			CFixedCustomerData fixedData = GetFixedCustomerData(i);
			// Every customer starts HIDDEN. A FACILITY-category customer is re-initialised at LV1
			// when its linked facility exists from the start. If the linked facility row is
			// missing, the assert fires and the customer stays HIDDEN.
			data.Init((byte)i, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN, 0, STimeStamp.INVALID_DATE_TIME);

			if(fixedData != null && fixedData.category == CFixedCustomerData.CATEGORY.FACILITY)
			{
				CFixedFacilityData fixedFacilityData = GetFixedFacilityData(fixedData.facilityID);

				if(fixedFacilityData == null)
				{
					Global.Assert(false);
				}
				else if(fixedFacilityData.initialExistenceFlag)
				{
					data.Init((byte)i, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1, 0, STimeStamp.INVALID_DATE_TIME);
				}
			}

			CValiableDataMgr.CUSTOMER.LIST.Add(data);
		}


		CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.Clear();

        // The slot count here is the SKILL_COST_ALL_CONSUME constant itself, not the parameter
        // value looked up with it at the mix step.
        for (int i = 0; i < SKILL_COST_ALL_CONSUME; ++i)
		{
			CCustomerAvailableData data = new CCustomerAvailableData();
			data.SetCustomerAvailableID((byte)(i));
			CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.Add(data);
		}

        // Customer 3 is forced to LV1 after the loop, overriding what the fixed data gave it. This
        // requires at least four customer rows.
        CValiableDataMgr.CUSTOMER.LIST[3].SetState(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1);

		CValiableDataMgr.CHALLENGE.LIST.Clear();

		// Challenge 0 is added but always stays HIDDEN. Any other challenge whose first unlock
		// condition category is NONE becomes UNCLEARED straight away.
		for(int i = 0, iNum = GetFixedChallengeDataNum(); i < iNum; ++i)
		{
			CChallengeData data = new CChallengeData();
			data.Init((byte)i, DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.HIDDEN, STimeStamp.INVALID_DATE_TIME);
			CValiableDataMgr.CHALLENGE.LIST.Add(data);

			if(i == 0)
			{
				continue;
			}

			CFixedChallengeData fixedChallengeData = GetFixedChallengeData(i);

			if(fixedChallengeData.arrayUnlockConditionCategory[0] == CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.NONE)
			{
				data.SetState(DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.UNCLEARED);
			}
		}

		CValiableDataMgr.MONSTER.LIST.Clear();

        // The monster list has a fixed size of 20, independent of the fixed monster table.
        for (int i = 0; i < 20; ++i)
		{
			CMonsterData data = new CMonsterData();
			data.Init((byte)i, 0);
			CValiableDataMgr.MONSTER.LIST.Add(data);
		}

		CValiableDataMgr.EVENT_CUSTOMER.LIST.Clear();

		for(int i = 0, iNum = GetFixedEventCustomerDataNum(); i < iNum; ++i)
		{
			CEventCustomerData data = new CEventCustomerData();
			data.Init((byte)i, 0, STimeStamp.INVALID_DATE_TIME);
			CValiableDataMgr.EVENT_CUSTOMER.LIST.Add(data);
		}

		CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST.Clear();
        // The event customer availability list has a fixed size of 60 slots, IDs 0 to 59.
        for (int i = 0; i < 60; ++i)
		{
			CEventCustomerAvailableData data = new CEventCustomerAvailableData();
			data.SetEventCustomerAvailableID((byte)(i));
			CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST.Add(data);
		}

		// One store entry is made per general store row, each with a zero count and an invalid
		// timestamp.
		CValiableDataMgr.TIFANAS.LIST.Clear();
		for (int i = 0, iNum = GetFixedGeneralStoreDataNum(); i < iNum; ++i)
		{
			CTifanasData data = new CTifanasData();
			data.Init((byte)i, 0, STimeStamp.INVALID_DATE_TIME);
			CValiableDataMgr.TIFANAS.LIST.Add(data);
        }

		CValiableDataMgr.QPEXCHANGE.LIST.Clear();
		for (int i = 0, iNum = GetFixedQpExchangeDataNum(); i < iNum; ++i)
		{
			CQpExchangeData data = new CQpExchangeData();
			data.Init((byte)i, 0, STimeStamp.INVALID_DATE_TIME);
			CValiableDataMgr.QPEXCHANGE.LIST.Add(data);
		}
	}

	/// <summary>
	/// Resets session-only state that is not part of the save lists: friend selection, quest flow
	/// flags, quest result arrays, boost timers and history. It is called right after
	/// InitializeSaveData on both initialisation routes.
	/// </summary>
	private static void InitializeVolatileData()
	{
		friendCharacterData = new CFriendCharacterData();
		reserveFriendList = new CFriendList();
		assistFriendData = null;
		invalidFriendIDList = new List<string>();

		activeWorldID = 1;
		selectedQuestID = 0;
		activeQuestID = 0;
		isExtendedQuestMode = false;
		isAdjustQuestLevel = false;
		adjustQuestLevel = 1;
		isAddQP = true;
		arrayIsSubQuestCleared = new bool[3];
		arrayIsSubQuestConditionCleared = new bool[18];
		// The second dimension is sized from the fixed character count, so the character table
		// must already be loaded. The result is 18 conditions per character.
		arrayIsSubQuestConditionSpecifiedCharacterCleared = new bool[18, GetFixedCharacterDataNum()];
		criticalTimes = 0;
		arrayIsUsedBasketItem = new bool[5];
		questBootyData = new CQuestBootyData();
		questPlayerCondition = new CQuestPlayerCondition();

		nextSceneID = SceneDefs.SCENE_ID.NUM;
		lastEventID = 0;

		unlockedQuestID = 0;
		isInterceptQuest = false;
		isSubjugateQuest = false;
		isSubjugateQuestHistory = false;

		huntRequestHistoryList = new CHuntRequestHistoryList();
		// Uses -1 for activeHuntRequestID, unlike the other IDs here, which reset to 0.
		activeHuntRequestID = -1;

		reserveFriendListID = 0;

		historyList = new List<CHistoryListItem>();
		// The history list is created empty before LoadLocalHistoryList runs, so that call always
		// has a list to work with.
		LoadLocalHistoryList();

		// Both the start system time and the start server time begin at the local clock.
		startSystemTime = DateTime.Now;
		startServerTime = DateTime.Now;

		// The boost and saving times are reset to an all-zero date-time string in the same text
		// format, and their values are reset to 0.
		expBoostTime = "0000-00-00 00:00:00";
		expBoostValue = 0;
		lpSavingTime = "0000-00-00 00:00:00";
		lpSavingValue = 0;
		itemQualityBoostTime = "0000-00-00 00:00:00";
		itemQualityBoostValue = 0;
		isItemQualityBoost = false;

		// Four hunt request time strings are created, each holding the same zeroed text.
		huntRequestTime = new string[4];

		for(int i = 0; i < 4; ++i)
		{
			huntRequestTime[i] = "0000-00-00 00:00:00";
		}
	}

	/// <summary>
	/// Phase machine meant to be polled, for example once per frame. Each call does at most one
	/// step and returns false until seeding finishes, then true. For example, the first call in
	/// CHECK starts the version enumerator and returns false. Later calls step that enumerator. The
	/// call that finds it exhausted swaps in the fixed-data enumerator in the same call. Version
	/// data, then fixed data, then INITIALIZE.
	/// </summary>
	public static bool SyncInitialize()
	{
		switch(initializePhase)
		{
		case INITIALIZE_PHASE.CHECK:
			// Returns true at once when a previous run or Initialize already finished, so nothing
			// is loaded again.
			if(isInitialized)
			{
				return true;
			}

			// loadEnumrator is shared across phases. Each loading phase replaces it with the next
			// phase's enumerator.
			loadEnumrator = CVersionData.LoadVersionDataAssetBundle();
			initializePhase = INITIALIZE_PHASE.LOAD_VERSION_DATA;
			break;

		case INITIALIZE_PHASE.LOAD_VERSION_DATA:
			if(!loadEnumrator.MoveNext())
			{
				loadEnumrator = LoadFixedDataAssetBundle();
				initializePhase = INITIALIZE_PHASE.LOAD_FIXED_DATA;
			}
			break;

		case INITIALIZE_PHASE.LOAD_FIXED_DATA:
			// When the fixed-data enumerator is done, a CGameDataAssetBundleManager is found or
			// created. Its first load is then started and AfterLoadFixedDataAssetBundle is
			// registered as its callback before the phase moves to INITIALIZE.
			if(!loadEnumrator.MoveNext())
			{
				// テーブル毎のアセットバンドルを読み込む(CGameDataAssetBundleManagerが順に読む)
				if(UnityEngine.Object.FindObjectOfType(typeof(CGameDataAssetBundleManager)) == null)
				{
					new UnityEngine.GameObject("CGameDataAssetBundleManager").AddComponent<CGameDataAssetBundleManager>();
				}
				FirstLoadFixedDataAssetBundle();
				CGameDataAssetBundleManager.AfterLoadFunction = AfterLoadFixedDataAssetBundle;
				initializePhase = INITIALIZE_PHASE.INITIALIZE;
			}
			break;

		// This is the same seeding tail as Initialize: save data first, then volatile data, then
		// area 1, quest 100, and the friend character ID cleared.
		case INITIALIZE_PHASE.INITIALIZE:
			InitializeSaveData();
			InitializeVolatileData();

            SetActiveAreaID(1);
            SetQuestID(100);

			GetFriendCharacterData().ClearCharacterID();

			isInitialized = true;
			return true;
		}

		// The loading phases fall through to here, so they report false even on the call that
		// advances the phase.
		return false;
	}

	/// <summary>
	/// Blocking alternative to SyncInitialize. It does nothing once initialized. Otherwise it reads
	/// every fixed table through ReadEncodedData from its FixedData path and then seeds the save
	/// and volatile data.
	/// </summary>
	public static void Initialize()
	{
		if(isInitialized)
		{
			return;
		}

		// Version data is set up first, before any fixed table is read.
		CVersionData.Initialize();

		fixedWorldDataManager = ReadEncodedData<CFixedWorldDataManager>("FixedData/FixedWorldData");
		fixedAreaDataManager = ReadEncodedData<CFixedAreaDataManager>("FixedData/FixedAreaData");
		fixedItemDataManager = ReadEncodedData<CFixedItemDataManager>("FixedData/FixedItemData");
		fixedMonsterDataManager = ReadEncodedData<CFixedMonsterDataManager>("FixedData/FixedMonsterData");
		fixedCharacterDataManager = ReadEncodedData<CFixedCharacterDataManager>("FixedData/FixedCharacterData");
		fixedSkillDataManager = ReadEncodedData<CFixedSkillDataManager>("FixedData/FixedSkillData");
		fixedPropertyDataManager = ReadEncodedData<CFixedPropertyDataManager>("FixedData/FixedPropertyData");
		fixedRecipeDataManager = ReadEncodedData<CFixedRecipeDataManager>("FixedData/FixedRecipeData");
		fixedQuestDataManager = ReadEncodedData<CFixedQuestDataManager>("FixedData/FixedQuestData");
		fixedPanelDataManager = ReadEncodedData<CFixedPanelDataManager>("FixedData/FixedPanelData");
		fixedInfluenceDataManager = ReadEncodedData<CFixedInfluenceDataManager>("FixedData/FixedInfluenceData");
		fixedRewardDataManager = ReadEncodedData<CFixedRewardDataManager>("FixedData/FixedRewardData");
		fixedFaunaDataManager = ReadEncodedData<CFixedFaunaDataManager>("FixedData/FixedFaunaData");
		fixedQualityDataManager = ReadEncodedData<CFixedQualityDataManager>("FixedData/FixedQualityData");
		fixedRecipeBookDataManager = ReadEncodedData<CFixedRecipeBookDataManager>("FixedData/FixedRecipeBookData");
		fixedMaterialDataManager = ReadEncodedData<CFixedMaterialDataManager>("FixedData/FixedMaterialData");
		fixedPotDataManager = ReadEncodedData<CFixedPotDataManager>("FixedData/FixedPotData");
		fixedNarrationDataManager = ReadEncodedData<CFixedNarrationDataManager>("FixedData/FixedNarrationData");
		fixedBannerDataManager = ReadEncodedData<CFixedBannerDataManager>("FixedData/FixedBannerData");
		fixedHighwayDataManager = ReadEncodedData<CFixedHighwayDataManager>("FixedData/FixedHighwayData");
		fixedRegionDataManager = ReadEncodedData<CFixedRegionDataManager>("FixedData/FixedRegionData");
		fixedCustomerDataManager = ReadEncodedData<CFixedCustomerDataManager>("FixedData/FixedCustomerData");
        fixedSkillEffectDataManager = ReadEncodedData<CFixedSkillEffectDataManager>("FixedData/FixedSkillEffectData");
        fixedCardEffectDataManager = ReadEncodedData<CFixedCardEffectDataManager>("FixedData/FixedCardEffectData");
        fixed3DEffectDataManager = ReadEncodedData<CFixed3DEffectDataManager>("FixedData/Fixed3DEffectData");
		fixedUIEffectDataManager = ReadEncodedData<CFixedUIEffectDataManager>("FixedData/FixedUIEffectData");
		fixedPurchaseServiceDataManager = ReadEncodedData<CFixedPurchaseServiceDataManager>("FixedData/FixedPurchaseServiceData");
		fixedPurchaseItemDataManager = ReadEncodedData<CFixedPurchaseItemDataManager>("FixedData/FixedPurchaseItemData");
		fixedFacilityDataManager = ReadEncodedData<CFixedFacilityDataManager>("FixedData/FixedFacilityData");
		fixedParameterDataManager = ReadEncodedData<CFixedParameterDataManager>("FixedData/FixedParameterData");
		fixedGrowthCurveDataManager = ReadEncodedData<CFixedGrowthCurveDataManager>("FixedData/FixedGrowthCurveData");
		fixedItemRankDataManager = ReadEncodedData<CFixedItemRankDataManager>("FixedData/FixedItemRankData");
		fixedMixResultDataManager = ReadEncodedData<CFixedMixResultDataManager>("FixedData/FixedMixResultData");
		fixedGachaDataManager = ReadEncodedData<CFixedGachaDataManager>("FixedData/FixedGachaData");
		fixedGachaRankDataManager = ReadEncodedData<CFixedGachaRankDataManager>("FixedData/FixedGachaRankData");
		fixedChallengeDataManager = ReadEncodedData<CFixedChallengeDataManager>("FixedData/FixedChallengeData");
		fixedCharacteristicDataManager = ReadEncodedData<CFixedCharacteristicDataManager>("FixedData/FixedCharacteristicData");
		fixedCostumeDataManager = ReadEncodedData<CFixedCostumeDataManager>("FixedData/FixedCostumeData");
		fixedLoginBonusDataManager = ReadEncodedData<CFixedLoginBonusDataManager>("FixedData/FixedLoginBonusData");
		fixedURLDataManager = ReadEncodedData<CFixedURLDataManager>("FixedData/FixedURLData");
        fixedMonsterModelDataManager = ReadEncodedData<CFixedMonsterModelDataManager>("FixedData/FixedMonsterModelData");
		// The deliver manager is filled from the FixedRequestData path, not from a path named
		// after its own type.
		fixedDeliverDataManager = ReadEncodedData<CFixedDeliverDataManager>("FixedData/FixedRequestData");
		fixedDegreeDataManager = ReadEncodedData<CFixedDegreeDataManager>("FixedData/FixedDegreeData");
		fixedMapProductDataManager = ReadEncodedData<CFixedMapProductDataManager>("FixedData/FixedMapProductData");
		fixedGroundDataManager = ReadEncodedData<CFixedGroundDataManager>("FixedData/FixedGroundData");
		fixedEventCustomerDataManager = ReadEncodedData<CFixedEventCustomerDataManager>("FixedData/FixedEventCustomerData");
		fixedEventDeliverDataManager = ReadEncodedData<CFixedEventDeliverDataManager>("FixedData/FixedEventDeliverData");
		fixedEventRequestDataManager = ReadEncodedData<CFixedEventRequestDataManager>("FixedData/FixedEventRequestData");
		fixedEventCharacterDataManager = ReadEncodedData<CFixedEventCharacterDataManager>("FixedData/FixedEventCharacterData");
		fixedMapCompositionDataManager = ReadEncodedData<CFixedMapCompositionDataManager>("FixedData/FixedMapCompositionData");
		fixedRewardGroupDataManager = ReadEncodedData<CFixedRewardGroupDataManager>("FixedData/FixedRewardGroupData");
		fixedPurchaseLimitedDataManager = ReadEncodedData<CFixedPurchaseLimitedDataManager>("FixedData/FixedPurchaseLimitedData");
		fixedGuerrillaScheduleDataManager = ReadEncodedData<CFixedGuerrillaScheduleDataManager>("FixedData/FixedGuerrillaScheduleData");
		fixedExchangeDataManager = ReadEncodedData<CFixedExchangeDataManager>("FixedData/FixedExchangeData");
		fixedGeneralStoreDataManager = ReadEncodedData<CFixedGeneralStoreDataManager>("FixedData/FixedGeneralStoreData");
		fixedCollaborationDataManager = ReadEncodedData<CFixedCollaborationDataManager>("FixedData/FixedCollaborationData");
		fixedCollaborationSerialCodeDataManager = ReadEncodedData<CFixedCollaborationSerialCodeDataManager>("FixedData/FixedCollaborationSerialCodeData");
		fixedBootyDataManager = ReadEncodedData<CFixedBootyDataManager>("FixedData/FixedBootyData");
		fixedHuntDataManager = ReadEncodedData<CFixedHuntDataManager>("FixedData/FixedHuntData");
		fixedHuntPointRewardDataManager = ReadEncodedData<CFixedHuntPointRewardDataManager>("FixedData/FixedHuntPointRewardData");
		fixedHuntRankingRewardDataManager = ReadEncodedData<CFixedHuntRankingRewardDataManager>("FixedData/FixedHuntRankingRewardData");
		fixedPrizeCodeDataManager = ReadEncodedData<CFixedPrizeCodeDataManager>("FixedData/FixedPrizeCodeData");
		fixedSortListDataManager = ReadEncodedData<CFixedSortListDataManager>("FixedData/FixedSortListData");
		fixedSortPropertyDataManager = ReadEncodedData<CFixedSortPropertyDataManager>("FixedData/FixedSortPropertyData");
		fixedHuntGradeDataManager = ReadEncodedData<CFixedHuntGradeDataManager>("FixedData/FixedHuntGradeData");	
		fixedHuntRelationDataManager = ReadEncodedData<CFixedHuntRelationDataManager>("FixedData/FixedHuntRelationData");
		fixedPamelaShopDataManager = ReadEncodedData<CFixedPamelaShopDataManager>("FixedData/FixedPamelaShopData");
		fixedQuestStartTimeDataManager = ReadEncodedData<CFixedQuestStartTimeDataManager>("FixedData/FixedQuestStartTimeData");
		fixedQpExchangeDataManager = ReadEncodedData<CFixedQpExchangeDataManager>("FixedData/FixedQpExchangeData");

		// Seeding must follow the table loads, because it reads counts and parameters from these
		// managers.
		InitializeSaveData();
		InitializeVolatileData();

        SetActiveAreaID(1);
        SetQuestID(100);

		GetFriendCharacterData().ClearCharacterID();

		isInitialized = true;
	}

	public static bool IsInitialized()
	{
		return isInitialized;
	}
	
	/// <summary>
	/// Clears only the initialized flag and returns the phase to CHECK. Loaded tables and save
	/// lists stay in memory until the next initialisation overwrites them. The next SyncInitialize
	/// then starts again from version loading.
	/// </summary>
	public static void Terminate() 
	{
		isInitialized = false;

        initializePhase = INITIALIZE_PHASE.CHECK;
    }

	/// <summary>
	/// This check and the next two exclude both the INVALID and NUM members, so only values
	/// strictly between them pass.
	/// </summary>
	public static bool IsUnlockConditionValid(UNLOCK_CONDITION condition)
	{
		return (UNLOCK_CONDITION.INVALID < condition && condition < UNLOCK_CONDITION.NUM);
	}

	public static bool IsRewardCategoryValid(REWARD_CATEGORY category)
	{
		return (REWARD_CATEGORY.INVALID < category && category < REWARD_CATEGORY.NUM);
	}

	public static bool IsSpeciesIDValid(SPECIES value)
	{
		return (SPECIES.INVALID < value && value < SPECIES.NUM);
	}

	/// <summary>
	/// Unlike the three checks above, NON counts as valid here.
	/// </summary>
	public static bool IsColorChargeValid(COLOR_CHARGE value)
	{
		return (COLOR_CHARGE.NON <= value && value < COLOR_CHARGE.NUM);
	}

	/// <summary>
	/// Returns 1 when the defender is one step above the attacker and -1 when it is one step below.
	/// Stepping above 5 gives WHITE and stepping below 1 gives BLACK. Any other pairing, or NON on
	/// either side, returns 0. For example, attacker value 3 scores 1 against value 4 and -1
	/// against value 2.
	/// </summary>
	public static int GetColorChargeSuperiority(COLOR_CHARGE attacker, COLOR_CHARGE defender)
	{
		if(attacker == COLOR_CHARGE.NON || defender == COLOR_CHARGE.NON)
		{
			return 0;
		}

		const int WEAK_OFFSET = 1;
		COLOR_CHARGE strong = ((int)attacker + WEAK_OFFSET <= 5) ? ((COLOR_CHARGE)((int)attacker + WEAK_OFFSET)) : COLOR_CHARGE.WHITE;

		if(defender == strong)
		{
			return 1;
		}

		// The weak check runs only after the strong check fails, so a defender matching both would
		// return 1.
		COLOR_CHARGE weak = ((int)attacker - WEAK_OFFSET >= 1) ? ((COLOR_CHARGE)((int)attacker - WEAK_OFFSET)) : COLOR_CHARGE.BLACK;

		if(defender == weak)
		{
			return -1;
		}

		return 0;
	}

	public static bool IsAttributeValid(ATTRIBUTE value)
	{
		return (ATTRIBUTE.NON <= value && value < ATTRIBUTE.NUM);
	}

	/// <summary>
	/// Accepts only FIRE and the members after it, so NON and anything before FIRE are rejected.
	/// </summary>
	public static bool IsAttributeElementalValid(ATTRIBUTE value)
	{
		return (ATTRIBUTE.FIRE <= value && value < ATTRIBUTE.NUM);
	}

    public static bool IsReactingValid(REACTING value)
    {
        return (REACTING.NON <= value && value < REACTING.NUM);
    }

    public static bool IsReactingIDValid(REACTING value)
    {
        return (REACTING.HIGH_TEMP <= value && value < REACTING.NUM);
    }

    public static bool IsStrengtheningValid(STRENGTHENING value)
    {
        return (STRENGTHENING.NON <= value && value < STRENGTHENING.NUM);
    }

    public static bool IsStrengtheningIDValid(STRENGTHENING value)
    {
        return (STRENGTHENING.RESIST_POISON <= value && value < STRENGTHENING.NUM);
    }

    public static bool IsStatusValid(STATUS value)
	{
		return (STATUS.NON <= value && value < STATUS.NUM);
	}

	public static bool IsStatusAilmentValid(STATUS value)
	{
		return (STATUS.POISON <= value && value < STATUS.NUM);
	}

	/// <summary>
	/// Uses TEMP_ADD_NUM as its upper bound rather than NUM.
	/// </summary>
	public static bool IsStatusAilmentEffectValid(STATUS value)
	{
		return (STATUS.POISON <= value && value < STATUS.TEMP_ADD_NUM);
	}

	public static bool IsParameterValid(PARAMETER parameter)
	{
		return (PARAMETER.NON <= parameter && parameter < PARAMETER.NUM);
	}

	public static bool IsParameterIDValid(PARAMETER parameter)
	{
		return (PARAMETER.HP <= parameter && parameter < PARAMETER.NUM);
	}

	/// <summary>
	/// This range includes TP, unlike the other checks, whose upper bounds are exclusive.
	/// </summary>
	public static bool IsTemporaryChangeableParameter(PARAMETER parameter)
	{
		return (PARAMETER.AT <= parameter && parameter <= PARAMETER.TP);
	}

	/// <summary>
	/// The upper bound is NUM_ADD, so values from NUM up to NUM_ADD pass this check but fail
	/// IsParameterIDValid.
	/// </summary>
	public static bool IsParameterEffectValid(PARAMETER parameter)
	{
		return (PARAMETER.HP <= parameter && parameter < PARAMETER.NUM_ADD);
	}

	public static bool IsTerrainEffectValid(TERRAIN_EFFECT value)
	{
		return (TERRAIN_EFFECT.NON <= value && value < TERRAIN_EFFECT.NUM);
	}

	public static bool IsTerrainEffectIDValid(TERRAIN_EFFECT value)
	{
		return (TERRAIN_EFFECT.HP <= value && value < TERRAIN_EFFECT.NUM);
	}

	/// <summary>
	/// The comparison is with the literal 0, so only values from 1 up to NUM minus 1 pass.
	/// </summary>
	public static bool IsQuestEndConditionValid(QUEST_END_CONDITION condition)
	{
		return (condition > 0 && condition < QUEST_END_CONDITION.NUM);
	}

	//暗号化鍵の取得
	public static byte[] GetCodeKey()
	{
		// These four key and IV methods forward directly to systemData. This class keeps no copy
		// of the arrays itself.
		return systemData.GetCodeKey();
	}

	//初期化ベクトルの取得
	public static byte[] GetInitializationVector()
	{
		return systemData.GetInitializationVector();
	}

	//暗号化鍵の設定
	public static void SetCodeKey( byte[] arrayCodeKey )
	{
		systemData.SetCodeKey( arrayCodeKey );
	}
	
	//初期化ベクトルの設定
	public static void SetInitializationVector( byte[] arrayInitializationVector )
	{
		systemData.SetInitializationVector( arrayInitializationVector );
	}

	/// <summary>
	/// Row 0 of each table is not a valid ID. With 10 world rows, only IDs 1 to 9 pass. The same
	/// rule applies to the checks below.
	/// </summary>
	public static bool IsWorldIDValid(int id)
	{
		return (id > 0 && id < fixedWorldDataManager.GetNum());
	}

	public static int GetFixedWorldDataNum()
	{
		return fixedWorldDataManager.GetNum();
	}

	public static CFixedWorldData GetFixedWorldData(int index)
	{
		// Accessors like this one pass the index straight to the manager, and the index is the
		// same number as the ID.
		return fixedWorldDataManager.GetData(index);
	}

	public static bool IsAreaIDValid(int id)
	{
		return (id > 0 && id < fixedAreaDataManager.GetNum());
	}

	public static int GetFixedAreaDataNum()
	{
		return fixedAreaDataManager.GetNum();
	}

	public static CFixedAreaData GetFixedAreaData(int index)
	{
		return fixedAreaDataManager.GetData(index);
	}

    public static bool IsItemIDValid(int id)
    {
        return (id > 0 && id < fixedItemDataManager.GetNum());
    }

    public static int GetFixedItemDataNum()
    {
        return fixedItemDataManager.GetNum();
    }

    public static CFixedItemData GetFixedItemData(int index)
    {
        return fixedItemDataManager.GetData(index);
    }

    public static bool IsMonsterIDValid(int id)
    {
        return (id > 0 && id < fixedMonsterDataManager.GetNum());
    }

    public static int GetFixedMonsterDataNum()
    {
        return fixedMonsterDataManager.GetNum();
    }

    public static CFixedMonsterData GetFixedMonsterData(int index)
    {
        return fixedMonsterDataManager.GetData(index);
    }

    public static bool IsCharacterIDValid(int id)
    {
        return (id > 0 && id < fixedCharacterDataManager.GetNum());
    }

    public static int GetFixedCharacterDataNum()
    {
        return fixedCharacterDataManager.GetNum();
    }

    public static CFixedCharacterData GetFixedCharacterData(int index)
    {
        return fixedCharacterDataManager.GetData(index);
    }

    public static bool IsSkillIDValid(int id)
    {
        return (id > 0 && id < fixedSkillDataManager.GetNum());
    }

    public static int GetFixedSkillDataNum()
    {
        return fixedSkillDataManager.GetNum();
    }

    public static CFixedSkillData GetFixedSkillData(int index)
    {
        return fixedSkillDataManager.GetData(index);
    }

    public static bool IsPropertyIDValid(int id)
    {
        return (id > 0 && id < fixedPropertyDataManager.GetNum());
    }

    public static int GetFixedPropertyDataNum()
    {
        return fixedPropertyDataManager.GetNum();
    }

    public static CFixedPropertyData GetFixedPropertyData(int index)
    {
        return fixedPropertyDataManager.GetData(index);
    }

    public static bool IsRecipeIDValid(int id)
    {
        // The recipe check differs from the others: ID 0 is accepted.
        return (id >= 0 && id < fixedRecipeDataManager.GetNum());
    }

    public static int GetFixedRecipeDataNum()
    {
        return fixedRecipeDataManager.GetNum();
    }

    public static CFixedRecipeData GetFixedRecipeData(int index)
    {
        return fixedRecipeDataManager.GetData(index);
    }

    public static bool IsQuestIDValid(int id)
    {
        return (id > 0 && id < fixedQuestDataManager.GetNum());
    }

	public static int GetFixedQuestDataNum()
	{
		return fixedQuestDataManager.GetNum();
	}

    public static CFixedQuestData GetFixedQuestData(int index)
    {
        return fixedQuestDataManager.GetData(index);
    }

    public static bool IsPanelIDValid(int id)
    {
        return (id > 0 && id < fixedPanelDataManager.GetNum());
    }

    public static int GetFixedPanelDataNum()
    {
        return fixedPanelDataManager.GetNum();
    }

    public static CFixedPanelData GetFixedPanelData(int index)
    {
        return fixedPanelDataManager.GetData(index);
    }

    public static bool IsInfluenceIDValid(int id)
    {
        return (id > 0 && id < fixedInfluenceDataManager.GetNum());
    }

    public static int GetFixedInfluenceDataNum()
    {
        return fixedInfluenceDataManager.GetNum();
    }

    public static CFixedInfluenceData GetFixedInfluenceData(int index)
    {
        return fixedInfluenceDataManager.GetData(index);
    }

	/// <summary>
	/// Reward IDs follow the same rule, valid from 1 up to the row count minus 1.
	/// </summary>
	public static bool IsRewardIDValid(int id)
	{
		return (id > 0 && id < fixedRewardDataManager.GetNum());
	}

	public static int GetFixedRewardDataNum()
	{
		return fixedRewardDataManager.GetNum();
	}

	public static CFixedRewardData GetFixedRewardData(int index)
	{
		return fixedRewardDataManager.GetData(index);
	}

	public static bool IsFaunaIDValid(int id)
	{
		return (id > 0 && id < fixedFaunaDataManager.GetNum());
	}

	public static int GetFixedFaunaDataNum()
	{
		return fixedFaunaDataManager.GetNum();
	}

	public static CFixedFaunaData GetFixedFaunaData(int index)
	{
		return fixedFaunaDataManager.GetData(index);
	}

	public static bool IsQualityIDValid(int id)
	{
		return (id > 0 && id < fixedQualityDataManager.GetNum());
	}

	public static int GetFixedQualityDataNum()
	{
		return fixedQualityDataManager.GetNum();
	}

	public static CFixedQualityData GetFixedQualityData(int index)
	{
		return fixedQualityDataManager.GetData(index);
	}

	public static bool IsRecipeBookIDValid(int id)
	{
		return (id > 0 && id < fixedRecipeBookDataManager.GetNum());
	}

	public static int GetFixedRecipeBookDataNum()
	{
		return fixedRecipeBookDataManager.GetNum();
	}

	public static CFixedRecipeBookData GetFixedRecipeBookData(int index)
	{
		return fixedRecipeBookDataManager.GetData(index);
	}

	/// <summary>
	/// Material IDs follow the same rule: row 0 is rejected and the upper bound is the manager's
	/// row count.
	/// </summary>
	public static bool IsMaterialIDValid(int id)
	{
		return (id > 0 && id < fixedMaterialDataManager.GetNum());
	}

	public static int GetFixedMaterialDataNum()
	{
		// The count includes row 0, so it is one more than the number of valid IDs.
		return fixedMaterialDataManager.GetNum();
	}

}
