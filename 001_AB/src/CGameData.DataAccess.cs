/*
 * Gives one static entry point for both fixed game tables and the player's changeable save data.
 * Fixed tables are reached through per-table managers, each with an ID range check, a row count
 * and a row getter that does no checking of its own. Save data lives in CValiableDataMgr lists;
 * each list has a count, an index check and a getter that asserts and returns null on a bad index.
 * New containers get IDs from the shared numContainer counter, and the temporary variants use the
 * largest ID plus one and push that counter forward. Basket slots refer to containers by ID, with
 * ulong.MaxValue marking an empty slot, and ClearContainerData empties any slot that still points
 * at a removed container.
 */
using UnityEngine;

public static partial class CGameData
{
	/// <summary>
	/// Passes the index straight to the material manager with no range check here, so what an
	/// out-of-range index returns depends on that manager's GetData.
	/// </summary>
	public static CFixedMaterialData GetFixedMaterialData(int index)
	{
		return fixedMaterialDataManager.GetData(index);
	}
	/// <summary>
	/// Valid pot IDs run from 1 to count minus one, so ID 0 is rejected even when the table has
	/// rows: with 5 rows, only IDs 1 to 4 pass. A negative ID fails at the first test, before
	/// GetNum is read.
	/// </summary>
	public static bool IsPotIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedPotDataManager.GetNum()));
	}
	/// <summary>
	/// GetNum's result is cast to int so that it compares directly with the signed int IDs and
	/// indexes used throughout this class.
	/// </summary>
	public static int GetFixedPotDataNum()
	{
		return (int)fixedPotDataManager.GetNum();
	}
	/// <summary>
	/// Does no range check of its own; pair it with IsPotIDValid when the ID is not already known
	/// to be in range.
	/// </summary>
	public static CFixedPotData GetFixedPotData(int index)
	{
		return fixedPotDataManager.GetData(index);
	}
	/// <summary>
	/// Narration IDs follow the same rule as pot IDs, so 0 is never a valid narration ID.
	/// </summary>
	public static bool IsNarrationIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedNarrationDataManager.GetNum()));
	}
	public static int GetFixedNarrationDataNum()
	{
		return (int)fixedNarrationDataManager.GetNum();
	}
	public static CFixedNarrationData GetFixedNarrationData(int index)
	{
		return fixedNarrationDataManager.GetData(index);
	}
	/// <summary>
	/// Unlike pot and narration, banner IDs start at 0: with 3 rows, IDs 0, 1 and 2 all pass. Each
	/// table in this class uses either &gt; 0 or &gt;= 0, so check which one applies before
	/// treating 0 as valid or as empty.
	/// </summary>
	public static bool IsBannerIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedBannerDataManager.GetNum()));
	}
	public static int GetFixedBannerDataNum()
	{
		return (int)fixedBannerDataManager.GetNum();
	}
	public static CFixedBannerData GetFixedBannerData(int index)
	{
		return fixedBannerDataManager.GetData(index);
	}
	public static bool IsHighwayIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedHighwayDataManager.GetNum()));
	}
	public static int GetFixedHighwayDataNum()
	{
		return (int)fixedHighwayDataManager.GetNum();
	}
	public static CFixedHighwayData GetFixedHighwayData(int index)
	{
		return fixedHighwayDataManager.GetData(index);
	}
	public static bool IsRegionIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedRegionDataManager.GetNum()));
	}
	public static int GetFixedRegionDataNum()
	{
		return (int)fixedRegionDataManager.GetNum();
	}
	public static CFixedRegionData GetFixedRegionData(int index)
	{
		return fixedRegionDataManager.GetData(index);
	}
	public static bool IsCustomerIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedCustomerDataManager.GetNum()));
	}
	public static int GetFixedCustomerDataNum()
	{
		return (int)fixedCustomerDataManager.GetNum();
	}
	public static CFixedCustomerData GetFixedCustomerData(int index)
	{
		return fixedCustomerDataManager.GetData(index);
	}
	public static bool IsSkillEffectIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedSkillEffectDataManager.GetNum()));
	}
	public static int GetFixedSkillEffectDataNum()
	{
		return (int)fixedSkillEffectDataManager.GetNum();
	}
	/// <summary>
	/// The skill, card, 3D and UI effect getters all return CFixedEffectData but read four separate
	/// managers, so an ID is only checked against the count of the table it is used with.
	/// </summary>
	public static CFixedEffectData GetFixedSkillEffectData(int index)
	{
		return fixedSkillEffectDataManager.GetData(index);
	}
	public static bool IsCardEffectIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedCardEffectDataManager.GetNum()));
	}
	public static int GetFixedCardEffectDataNum()
	{
		return (int)fixedCardEffectDataManager.GetNum();
	}
	public static CFixedEffectData GetFixedCardEffectData(int index)
	{
		return fixedCardEffectDataManager.GetData(index);
	}
	public static bool Is3DEffectIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixed3DEffectDataManager.GetNum()));
	}
	public static int GetFixed3DEffectDataNum()
	{
		return (int)fixed3DEffectDataManager.GetNum();
	}
	public static CFixedEffectData GetFixed3DEffectData(int index)
	{
		return fixed3DEffectDataManager.GetData(index);
	}
	public static bool IsUIEffectIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedUIEffectDataManager.GetNum()));
	}
	public static int GetFixedUIEffectDataNum()
	{
		return (int)fixedUIEffectDataManager.GetNum();
	}
	public static CFixedEffectData GetFixedUIEffectData(int index)
	{
		return fixedUIEffectDataManager.GetData(index);
	}
	public static bool IsPurchaseServiceIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedPurchaseServiceDataManager.GetNum()));
	}
	public static int GetFixedPurchaseServiceDataNum()
	{
		return (int)fixedPurchaseServiceDataManager.GetNum();
	}
	public static CFixedPurchaseServiceData GetFixedPurchaseServiceData(int index)
	{
		return fixedPurchaseServiceDataManager.GetData(index);
	}
	/// <summary>
	/// Purchase item IDs accept 0, while the purchase service IDs just above reject it.
	/// </summary>
	public static bool IsPurchaseItemIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedPurchaseItemDataManager.GetNum()));
	}
	public static int GetFixedPurchaseItemDataNum()
	{
		return (int)fixedPurchaseItemDataManager.GetNum();
	}
	public static CFixedPurchaseItemData GetFixedPurchaseItemData(int index)
	{
		return fixedPurchaseItemDataManager.GetData(index);
	}
	public static bool IsFacilityIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedFacilityDataManager.GetNum()));
	}
	public static int GetFixedFacilityDataNum()
	{
		return (int)fixedFacilityDataManager.GetNum();
	}
	public static CFixedFacilityData GetFixedFacilityData(int index)
	{
		return fixedFacilityDataManager.GetData(index);
	}
	public static bool IsParameterIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedParameterDataManager.GetNum()));
	}
	public static int GetFixedParameterDataNum()
	{
		return (int)fixedParameterDataManager.GetNum();
	}
	public static CFixedParameterData GetFixedParameterData(int index)
	{
		return fixedParameterDataManager.GetData(index);
	}
	/// <summary>
	/// AddContainerData and AddTemporaryContainerData run this check before reading a curve, so a
	/// growth type of 0 always means no curve and zero starting experience.
	/// </summary>
	public static bool IsGrowthCurveIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedGrowthCurveDataManager.GetNum()));
	}
	public static int GetFixedGrowthCurveDataNum()
	{
		return (int)fixedGrowthCurveDataManager.GetNum();
	}
	public static CFixedGrowthCurveData GetFixedGrowthCurveData(int index)
	{
		return fixedGrowthCurveDataManager.GetData(index);
	}
	/// <summary>
	/// The container builders below read rank rows through GetFixedItemRankData with the item's
	/// rank as given, without calling this check first.
	/// </summary>
	public static bool IsItemRankIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedItemRankDataManager.GetNum()));
	}
	public static int GetFixedItemRankDataNum()
	{
		return (int)fixedItemRankDataManager.GetNum();
	}
	public static CFixedItemRankData GetFixedItemRankData(int index)
	{
		return fixedItemRankDataManager.GetData(index);
	}
	public static bool IsMixResultIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedMixResultDataManager.GetNum()));
	}
	public static int GetFixedMixResultDataNum()
	{
		return (int)fixedMixResultDataManager.GetNum();
	}
	public static CFixedMixResultData GetFixedMixResultData(int index)
	{
		return fixedMixResultDataManager.GetData(index);
	}
	public static bool IsGachaIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedGachaDataManager.GetNum()));
	}
	public static int GetFixedGachaDataNum()
	{
		return (int)fixedGachaDataManager.GetNum();
	}
	public static CFixedGachaData GetFixedGachaData(int index)
	{
		return fixedGachaDataManager.GetData(index);
	}
	public static bool IsGachaRankIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedGachaRankDataManager.GetNum()));
	}
	public static int GetFixedGachaRankDataNum()
	{
		return (int)fixedGachaRankDataManager.GetNum();
	}
	public static CFixedGachaRankData GetFixedGachaRankData(int index)
	{
		return fixedGachaRankDataManager.GetData(index);
	}
	public static bool IsChallengeIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedChallengeDataManager.GetNum()));
	}
	public static int GetFixedChallengeDataNum()
	{
		return (int)fixedChallengeDataManager.GetNum();
	}
	public static CFixedChallengeData GetFixedChallengeData(int index)
	{
		return fixedChallengeDataManager.GetData(index);
	}
	public static bool IsCharacteristicIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedCharacteristicDataManager.GetNum()));
	}
	public static int GetFixedCharacteristicDataNum()
	{
		return (int)fixedCharacteristicDataManager.GetNum();
	}
	public static CFixedCharacteristicData GetFixedCharacteristicData(int index)
	{
		return fixedCharacteristicDataManager.GetData(index);
	}
	public static bool IsCostumeIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedCostumeDataManager.GetNum()));
	}
	public static int GetFixedCostumeDataNum()
	{
		return (int)fixedCostumeDataManager.GetNum();
	}
	public static CFixedCostumeData GetFixedCostumeData(int index)
	{
		return fixedCostumeDataManager.GetData(index);
	}
	public static bool IsLoginBonusIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedLoginBonusDataManager.GetNum()));
	}
	public static int GetFixedLoginBonusDataNum()
	{
		return (int)fixedLoginBonusDataManager.GetNum();
	}
	public static CFixedLoginBonusData GetFixedLoginBonusData(int index)
	{
		return fixedLoginBonusDataManager.GetData(index);
	}
	/// <summary>
	/// URL IDs accept 0, unlike most of the tables above.
	/// </summary>
	public static bool IsURLIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedURLDataManager.GetNum()));
	}
	public static int GetFixedURLDataNum()
	{
		return (int)fixedURLDataManager.GetNum();
	}
	public static CFixedURLData GetFixedURLData(int index)
	{
		return fixedURLDataManager.GetData(index);
	}
	public static bool IsMonsterModelIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedMonsterModelDataManager.GetNum()));
	}
	public static int GetFixedMonsterModelDataNum()
	{
		return (int)fixedMonsterModelDataManager.GetNum();
	}
	public static CFixedMonsterModelData GetFixedMonsterModelData(int index)
	{
		return fixedMonsterModelDataManager.GetData(index);
	}
	public static bool IsDeliverIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedDeliverDataManager.GetNum()));
	}
	public static int GetFixedDeliverDataNum()
	{
		return (int)fixedDeliverDataManager.GetNum();
	}
	public static CFixedDeliverData GetFixedDeliverData(int index)
	{
		return fixedDeliverDataManager.GetData(index);
	}
	public static bool IsDegreeIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedDegreeDataManager.GetNum()));
	}
	public static int GetFixedDegreeDataNum()
	{
		return (int)fixedDegreeDataManager.GetNum();
	}
	public static CFixedDegreeData GetFixedDegreeData(int index)
	{
		return fixedDegreeDataManager.GetData(index);
	}
	public static bool IsMapProductIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedMapProductDataManager.GetNum()));
	}
	public static int GetFixedMapProductDataNum()
	{
		return (int)fixedMapProductDataManager.GetNum();
	}
	/// <summary>
	/// Returns the int that the map product manager's GetData yields for the index, not a row
	/// object like the neighbouring getters.
	/// </summary>
	public static int GetFixedMapProductData(int index)
	{
		return fixedMapProductDataManager.GetData(index);
	}
	public static bool IsGroundIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedGroundDataManager.GetNum()));
	}
	public static int GetFixedGroundDataNum()
	{
		return (int)fixedGroundDataManager.GetNum();
	}
	public static CFixedGroundData GetFixedGroundData(int index)
	{
		return fixedGroundDataManager.GetData(index);
	}
	public static bool IsEventCustomerIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedEventCustomerDataManager.GetNum()));
	}
	public static int GetFixedEventCustomerDataNum()
	{
		return (int)fixedEventCustomerDataManager.GetNum();
	}
	public static CFixedEventCustomerData GetFixedEventCustomerData(int index)
	{
		return fixedEventCustomerDataManager.GetData(index);
	}
	public static bool IsEventDeliverIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedEventDeliverDataManager.GetNum()));
	}
	public static int GetFixedEventDeliverDataNum()
	{
		return (int)fixedEventDeliverDataManager.GetNum();
	}
	public static CFixedEventDeliverData GetFixedEventDeliverData(int index)
	{
		return fixedEventDeliverDataManager.GetData(index);
	}
	public static bool IsEventRequestIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedEventRequestDataManager.GetNum()));
	}
	public static int GetFixedEventRequestDataNum()
	{
		return (int)fixedEventRequestDataManager.GetNum();
	}
	public static CFixedEventRequestData GetFixedEventRequestData(int index)
	{
		return fixedEventRequestDataManager.GetData(index);
	}
	public static bool IsEventCharacterIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedEventCharacterDataManager.GetNum()));
	}
	public static int GetFixedEventCharacterDataNum()
	{
		return (int)fixedEventCharacterDataManager.GetNum();
	}
	public static CFixedEventCharacterData GetFixedEventCharacterData(int index)
	{
		return fixedEventCharacterDataManager.GetData(index);
	}
	public static bool IsMapCompositionIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedMapCompositionDataManager.GetNum()));
	}
	public static int GetFixedMapCompositionDataNum()
	{
		return (int)fixedMapCompositionDataManager.GetNum();
	}
	public static CFixedMapCompositionData GetFixedMapCompositionData(int index)
	{
		return fixedMapCompositionDataManager.GetData(index);
	}
	public static bool IsRewardGroupIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedRewardGroupDataManager.GetNum()));
	}
	public static int GetFixedRewardGroupDataNum()
	{
		return (int)fixedRewardGroupDataManager.GetNum();
	}
	public static CFixedRewardGroupData GetFixedRewardGroupData(int index)
	{
		return fixedRewardGroupDataManager.GetData(index);
	}
	public static bool IsPurchaseLimitedIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedPurchaseLimitedDataManager.GetNum()));
	}
	public static int GetFixedPurchaseLimitedDataNum()
	{
		return (int)fixedPurchaseLimitedDataManager.GetNum();
	}
	public static CFixedPurchaseLimitedData GetFixedPurchaseLimitedData(int index)
	{
		return fixedPurchaseLimitedDataManager.GetData(index);
	}
	public static bool IsGuerrillaScheduleIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedGuerrillaScheduleDataManager.GetNum()));
	}
	public static int GetFixedGuerrillaScheduleDataNum()
	{
		return (int)fixedGuerrillaScheduleDataManager.GetNum();
	}
	public static CFixedGuerrillaScheduleData GetFixedGuerrillaScheduleData(int index)
	{
		return fixedGuerrillaScheduleDataManager.GetData(index);
	}
	public static bool IsExchangeIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedExchangeDataManager.GetNum()));
	}
	public static int GetFixedExchangeDataNum()
	{
		return (int)fixedExchangeDataManager.GetNum();
	}
	public static CFixedExchangeData GetFixedExchangeData(int index)
	{
		return fixedExchangeDataManager.GetData(index);
	}
	public static bool IsPamelaShopIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedPamelaShopDataManager.GetNum()));
	}
	public static int GetFixedPamelaShopDataNum()
	{
		return (int)fixedPamelaShopDataManager.GetNum();
	}
	public static CFixedPamelaShopData GetFixedPamelaShopData(int index)
	{
		return fixedPamelaShopDataManager.GetData(index);
	}
	public static bool IsQuestStartTimeIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedQuestStartTimeDataManager.GetNum()));
	}
	public static int GetFixedQuestStartTimeDataNum()
	{
		return (int)fixedQuestStartTimeDataManager.GetNum();
	}
	public static CFixedQuestStartTimeData GetFixedQuestStartTimeData(int index)
	{
		return fixedQuestStartTimeDataManager.GetData(index);
	}
	public static bool IsGeneralStoreIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedGeneralStoreDataManager.GetNum()));
	}
	public static int GetFixedGeneralStoreDataNum()
	{
		return (int)fixedGeneralStoreDataManager.GetNum();
	}
	public static CFixedGeneralStoreData GetFixedGeneralStoreData(int index)
	{
		return fixedGeneralStoreDataManager.GetData(index);
	}
	/// <summary>
	/// Qp exchange IDs reject 0, while the exchange, shop, quest start time and general store
	/// tables just above accept it.
	/// </summary>
	public static bool IsQpExchangeIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedQpExchangeDataManager.GetNum()));
	}
	public static int GetFixedQpExchangeDataNum()
	{
		return (int)fixedQpExchangeDataManager.GetNum();
	}
	public static CFixedQpExchangeData GetFixedQpExchangeData(int index)
	{
		return fixedQpExchangeDataManager.GetData(index);
	}
	public static bool IsCollaborationIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedCollaborationDataManager.GetNum()));
	}
	public static int GetFixedCollaborationDataNum()
	{
		return (int)fixedCollaborationDataManager.GetNum();
	}
	public static CFixedCollaborationData GetFixedCollaborationData(int index)
	{
		return fixedCollaborationDataManager.GetData(index);
	}
	public static bool IsCollaborationSerialCodeIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedCollaborationSerialCodeDataManager.GetNum()));
	}
	public static int GetFixedCollaborationSerialCodeDataNum()
	{
		return (int)fixedCollaborationSerialCodeDataManager.GetNum();
	}
	public static CFixedCollaborationSerialCodeData GetFixedCollaborationSerialCodeData(int index)
	{
		return fixedCollaborationSerialCodeDataManager.GetData(index);
	}
	public static bool IsBootyIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedBootyDataManager.GetNum()));
	}
	public static int GetFixedBootyDataNum()
	{
		return (int)fixedBootyDataManager.GetNum();
	}
	public static CFixedBootyData GetFixedBootyData(int index)
	{
		return fixedBootyDataManager.GetData(index);
	}
	public static bool IsHuntIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedHuntDataManager.GetNum()));
	}
	public static int GetFixedHuntDataNum()
	{
		return (int)fixedHuntDataManager.GetNum();
	}
	public static CFixedHuntData GetFixedHuntData(int index)
	{
		return fixedHuntDataManager.GetData(index);
	}
	public static bool IsHuntPointRewardIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedHuntPointRewardDataManager.GetNum()));
	}
	public static int GetFixedHuntPointRewardDataNum()
	{
		return (int)fixedHuntPointRewardDataManager.GetNum();
	}
	public static CFixedHuntPointRewardData GetFixedHuntPointRewardData(int index)
	{
		return fixedHuntPointRewardDataManager.GetData(index);
	}
	/// <summary>
	/// Hunt ranking reward IDs accept 0, whereas hunt point reward and hunt grade IDs reject it.
	/// </summary>
	public static bool IsHuntRankingRewardIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedHuntRankingRewardDataManager.GetNum()));
	}
	public static int GetFixedHuntRankingRewardDataNum()
	{
		return (int)fixedHuntRankingRewardDataManager.GetNum();
	}
	public static CFixedHuntRankingRewardData GetFixedHuntRankingRewardData(int index)
	{
		return fixedHuntRankingRewardDataManager.GetData(index);
	}
	public static bool IsPrizeCodeIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedPrizeCodeDataManager.GetNum()));
	}
	public static int GetFixedPrizeCodeDataNum()
	{
		return (int)fixedPrizeCodeDataManager.GetNum();
	}
	public static CFixedPrizeCodeData GetFixedPrizeCodeData(int index)
	{
		return fixedPrizeCodeDataManager.GetData(index);
	}
	public static bool IsSortListIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedSortListDataManager.GetNum()));
	}
	public static int GetFixedSortListDataNum()
	{
		return (int)fixedSortListDataManager.GetNum();
	}
	public static CFixedSortListData GetFixedSortListData(int index)
	{
		return fixedSortListDataManager.GetData(index);
	}
	public static bool IsSortPropertyIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedSortPropertyDataManager.GetNum()));
	}
	public static int GetFixedSortPropertyDataNum()
	{
		return (int)fixedSortPropertyDataManager.GetNum();
	}
	public static CFixedSortPropertyData GetFixedSortPropertyData(int index)
	{
		return fixedSortPropertyDataManager.GetData(index);
	}
	public static bool IsHuntGradeIDValid(int id)
	{
		return ((id > 0) && (id < (int)fixedHuntGradeDataManager.GetNum()));
	}
	public static int GetFixedHuntGradeDataNum()
	{
		return (int)fixedHuntGradeDataManager.GetNum();
	}
	public static CFixedHuntGradeData GetFixedHuntGradeData(int index)
	{
		return fixedHuntGradeDataManager.GetData(index);
	}
	public static bool IsHuntRelationIDValid(int id)
	{
		return ((id >= 0) && (id < (int)fixedHuntRelationDataManager.GetNum()));
	}
	public static int GetFixedHuntRelationDataNum()
	{
		return (int)fixedHuntRelationDataManager.GetNum();
	}
	public static CFixedHuntRelationData GetFixedHuntRelationData(int index)
	{
		return fixedHuntRelationDataManager.GetData(index);
	}

	/// <summary>
	/// Returns the player object held by CValiableDataMgr directly, with no lookup or validation.
	/// </summary>
	public static CPlayerData GetPlayerData()
	{
		return CValiableDataMgr.PLAYER;
	}

	/// <summary>
	/// The party list is expected to hold exactly four entries. The assertion reports any other
	/// size, but the real count is still returned and used as the bound.
	/// </summary>
	public static int GetPartyDataNum()
	{
		Global.Assert(CValiableDataMgr.PARTY.LIST.Count == 4);
		return CValiableDataMgr.PARTY.LIST.Count;
	}

	/// <summary>
	/// Accepts 0 to count minus one. Because it calls GetPartyDataNum, every check also runs that
	/// size assertion.
	/// </summary>
	public static bool IsPartyDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetPartyDataNum()));
	}
	
	/// <summary>
	/// On a bad index it asserts and returns null rather than throwing, so callers must be ready
	/// for null.
	/// </summary>
	public static CPartyData GetPartyData(int index)
	{
		if (!IsPartyDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.PARTY.LIST[index];
	}

	/// <summary>
	/// The container list has no fixed size, so unlike the party and basket counts this one asserts
	/// nothing.
	/// </summary>
	public static int GetContainerDataNum()
	{
		return CValiableDataMgr.CONTAINER.LIST.Count;
	}

	public static bool IsContainerDataListIndexValid(int index)
	{
		return ((index >= 0) && (index < GetContainerDataNum()));
	}

	/// <summary>
	/// Looks up by position in the list, not by container ID. Positions shift when
	/// ClearContainerData removes an entry, so a stored position can later point at a different
	/// container.
	/// </summary>
	public static CContainerData GetContainerDataFromListIndex(int index)
	{
		if (!IsContainerDataListIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.CONTAINER.LIST[index];
	}

	/// <summary>
	/// Looks a container up by its ID. After CValiableDataMgr.IsValidContainerID accepts the ID, it
	/// scans the list in order and returns the first match. An ID that passes the check but matches
	/// no entry returns null without asserting.
	/// </summary>
	public static CContainerData GetContainerData(ulong containerIndex)
	{
		if (!CValiableDataMgr.IsValidContainerID(containerIndex))
		{
			Global.Assert(false);
			return null;
		}

		foreach(CContainerData data in CValiableDataMgr.CONTAINER.LIST)
		{
			if (data.GetContainerID() == containerIndex)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// Builds a container for a fixed item and returns its new ID, taken from numContainer, which
	/// is then advanced. The assertion on safety fires unless the caller passes true. An unknown
	/// item ID asserts and returns ulong.MaxValue without adding anything or touching numContainer.
	/// </summary>
	public static ulong AddContainerData(int itemID, int quality = 50, bool safety = false)
	{
		Global.Assert(safety);

		CFixedItemData fixedItemData = GetFixedItemData(itemID);
		if (fixedItemData == null)
		{
			Global.Assert(false);
			return ulong.MaxValue;
		}

		CContainerData data = new CContainerData();
		data.SetContainerID(numContainer);
		data.SetItemID((ushort)itemID);

		// Non-equipment items are capped at 100; equipment is capped at its rank's maxLevel. For
		// example, a rank with maxLevel 30 turns the default quality of 50 into level 30.
		int maxQuality = 100;
		if (CFixedItemData.IsItemCategoryEquipment(fixedItemData.category))
		{
			maxQuality = GetFixedItemRankData(fixedItemData.rank).maxLevel;
		}
		
		// Only the upper bound is clamped, so any quality below the cap reaches the byte cast
		// unchanged.
		if (quality > maxQuality)
		{
			quality = maxQuality;
		}
		data.SetLevel((byte)quality);

		// Starting experience is read at index maxQuality of the growth curve, not at the clamped
		// quality, so equipment capped at 30 gets arrayExperience[30] whatever quality was asked
		// for. If the growth type is not a valid curve ID, experience stays 0, and the assertion
		// expects that only for non-equipment items.
		int addExperience = 0;
		int expTableId = fixedItemData.levelGrowthType;
		if (IsGrowthCurveIDValid(expTableId))
		{
			CFixedGrowthCurveData grotthData = CGameData.GetFixedGrowthCurveData(expTableId);
			if (grotthData != null)
			{
				addExperience = grotthData.arrayExperience[maxQuality];
			}
			else {
				Global.Assert(false);
			}
		}
		else {
			Global.Assert(!CFixedItemData.IsItemCategoryEquipment(fixedItemData.category));
		}
		data.SetExperience((uint)addExperience);

		// The container is added only after all its fields are set. The value returned is the one
		// from before the increment: with numContainer at 12, the call returns 12 and leaves the
		// counter at 13.
		CValiableDataMgr.CONTAINER.LIST.Add(data);

		ulong index = numContainer;
		numContainer++;
		return index;
	}

	/// <summary>
	/// Builds a container whose ID is one more than the largest ID currently in the list, and moves
	/// numContainer past that ID when needed. On an empty list the first ID is 1. AddContainerData
	/// therefore does not issue the same ID again.
	/// </summary>
	public static ulong AddTemporaryContainerData(int itemID, int quality = 50)
	{
		CFixedItemData fixedItemData = GetFixedItemData(itemID);
		if (fixedItemData == null)
		{
			Global.Assert(false);
			return ulong.MaxValue;
		}

		CContainerData data = new CContainerData();

		// Finds the largest ID in the list. With IDs 3 and 7 present, index ends at 7 and becomes
		// 8 after the increment.
		ulong index = 0;
		foreach(CContainerData cd in CValiableDataMgr.CONTAINER.LIST)
		{
			if (cd.GetContainerID() > index)
			{
				index = cd.GetContainerID();
			}
		}
		index++;
		// If numContainer is 5, it moves to 9, so the next AddContainerData issues 9 rather than
		// reusing 8. If it is already 10, it is left as it is.
		if (numContainer <= index)
		{
			numContainer = index + 1;
		}

		data.SetContainerID(index);
		data.SetItemID((ushort)itemID);

		// Level and experience follow the same cap and growth-curve rules as AddContainerData, but
		// this overload has no safety assertion.
		int maxQuality = 100;
		if (CFixedItemData.IsItemCategoryEquipment(fixedItemData.category))
		{
			maxQuality = GetFixedItemRankData(fixedItemData.rank).maxLevel;
		}
		if (quality > maxQuality)
		{
			quality = maxQuality;
		}
		data.SetLevel((byte)quality);
		
		int addExperience = 0;
		int expTableId = fixedItemData.levelGrowthType;
		if (IsGrowthCurveIDValid(expTableId))
		{
			CFixedGrowthCurveData grotthData = CGameData.GetFixedGrowthCurveData(expTableId);
			if (grotthData != null)
			{
				addExperience = grotthData.arrayExperience[maxQuality];
			}
			else {
				Global.Assert(false);
			}
		}
		else {
			Global.Assert(!CFixedItemData.IsItemCategoryEquipment(fixedItemData.category));
		}
		data.SetExperience((uint)addExperience);
		
		CValiableDataMgr.CONTAINER.LIST.Add(data);

		return index;
	}

	/// <summary>
	/// Adds a copy of the given container under a fresh ID from numContainer. The object passed in
	/// is not put into the list, and the copy's ID overwrites the one copied from it. Global.Warn
	/// is called on every use.
	/// </summary>
	public static ulong AddContainerData(CContainerData containerData)
	{
		Global.Warn();

		CContainerData newData = new CContainerData();
		newData.Copy(containerData);
		newData.SetContainerID(numContainer);

		CValiableDataMgr.CONTAINER.LIST.Add(newData);

		ulong index = numContainer;
		numContainer++;
		return index;
	}

	/// <summary>
	/// Copies the given container and assigns it max-ID-plus-one, the same rule as the item-ID
	/// overload above, so it shares that overload's handling of numContainer.
	/// </summary>
	public static ulong AddTemporaryContainerData(CContainerData tempContainerData)
	{
		CContainerData newData = new CContainerData();
		newData.Copy(tempContainerData);

		// The ID copied from tempContainerData plays no part in choosing the new ID; only the IDs
		// already in the list decide it.
		ulong index = 0;
		foreach(CContainerData cd in CValiableDataMgr.CONTAINER.LIST)
		{
			if (cd.GetContainerID() > index)
			{
				index = cd.GetContainerID();
			}
		}
		index++;
		if (numContainer <= index)
		{
			numContainer = index + 1;
		}
		newData.SetContainerID(index);
		
		CValiableDataMgr.CONTAINER.LIST.Add(newData);
		
		return index;
	}

	/// <summary>
	/// Removes only the first entry with the given ID, then empties every basket slot pointing at
	/// that ID so that no slot refers to a removed container. An ID that is not in the list leaves
	/// both the list and the baskets untouched.
	/// </summary>
	public static void ClearContainerData(ulong containerIndex)
	{
		for (int i = 0; i < CValiableDataMgr.CONTAINER.LIST.Count; ++i)
		{
			CContainerData data = CValiableDataMgr.CONTAINER.LIST[i];
			if (data.GetContainerID() == containerIndex)
			{
				CValiableDataMgr.CONTAINER.LIST.RemoveAt(i);

				// The baskets are cleared while the outer loop stands on the removed entry. The
				// break that follows matters because RemoveAt has shifted the next element into
				// position i, and the loop would otherwise skip it.
				for (int j = 0; j < CGameData.GetBasketDataNum(); ++j)
				{
					if (CGameData.GetBasketData(j).GetContainerID() == containerIndex)
					{
						CGameData.ClearBasketData(j);
					}
				}

				break;
			}
		}
	}

	/// <summary>
	/// The basket list is expected to hold five slots. Slots are emptied in place rather than
	/// removed, so this code never changes the count.
	/// </summary>
	public static int GetBasketDataNum()
	{
		Global.Assert(CValiableDataMgr.BASKET.LIST.Count == 5);
		return CValiableDataMgr.BASKET.LIST.Count;
	}

	public static bool IsBasketDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetBasketDataNum()));
	}
	
	public static CBasketData GetBasketData(int index)
	{
		if (!IsBasketDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.BASKET.LIST[index];
	}

	/// <summary>
	/// Puts the container ID into the first slot whose ID is ulong.MaxValue, the empty marker
	/// written by ClearBasketData. It does not check whether the ID already sits in another slot,
	/// so one container can fill two slots. When all slots are taken it asserts and changes
	/// nothing.
	/// </summary>
	public static void AddBasketData(ulong containerIndex)
	{
		foreach(CBasketData data in CValiableDataMgr.BASKET.LIST)
		{
			if (data.GetContainerID() == ulong.MaxValue)
			{
				data.SetContainerID(containerIndex);
				return;
			}
		}

		Global.Assert(false);
	}

	/// <summary>
	/// Empties a slot by writing ulong.MaxValue, the value AddBasketData looks for. The container
	/// itself stays in the container list.
	/// </summary>
	public static void ClearBasketData(int index)
	{
		if (!IsBasketDataIndexValid(index))
		{
			Global.Assert(false);
			return;
		}

		CValiableDataMgr.BASKET.LIST[index].SetContainerID(ulong.MaxValue);
	}

	/// <summary>
	/// One character entry is expected per fixed character row, and the assertion compares the list
	/// size with that table's count.
	/// </summary>
	public static int GetCharacterDataNum()
	{
		Global.Assert(CValiableDataMgr.CHARACTER.LIST.Count == CGameData.GetFixedCharacterDataNum());
		return CValiableDataMgr.CHARACTER.LIST.Count;
	}

	public static bool IsCharacterDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetCharacterDataNum()));
	}
	
	public static CCharacterData GetCharacterData(int index)
	{
		if (!IsCharacterDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.CHARACTER.LIST[index];
	}

	public static CRecipeData GetRecipeData()
	{
		return CValiableDataMgr.RECIPE;
    }

	/// <summary>
	/// Recipe book entries are expected to match the fixed recipe book table one to one.
	/// </summary>
	public static int GetRecipeBookDataNum()
	{
		Global.Assert(CValiableDataMgr.RECIPE_BOOK.LIST.Count == CGameData.GetFixedRecipeBookDataNum());
		return CValiableDataMgr.RECIPE_BOOK.LIST.Count;
	}

	public static bool IsRecipeBookDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetRecipeBookDataNum()));
	}
	
	public static CRecipeBookData GetRecipeBookData(int index)
	{
		if (!IsRecipeBookDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.RECIPE_BOOK.LIST[index];
	}

	/// <summary>
	/// Quest entries are expected to match the fixed quest table one to one, so a quest index also
	/// bounds the fixed rows.
	/// </summary>
	public static int GetQuestDataNum()
	{
		Global.Assert(CValiableDataMgr.QUEST.LIST.Count == CGameData.GetFixedQuestDataNum());
		return CValiableDataMgr.QUEST.LIST.Count;
	}

	public static bool IsQuestDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetQuestDataNum()));
	}
	
	public static CQuestData GetQuestData(int index)
	{
		if (!IsQuestDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.QUEST.LIST[index];
	}

	/// <summary>
	/// The mix list size is not asserted, unlike the lists that are tied to fixed tables.
	/// </summary>
	public static int GetMixDataNum()
	{
		return CValiableDataMgr.MIX.LIST.Count;
	}

	public static bool IsMixDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetMixDataNum()));
	}

	public static CMixData GetMixData(int index)
	{
		if (!IsMixDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.MIX.LIST[index];
	}
	
	/// <summary>
	/// Counts entries from the start and stops at the first one with state 0, so states 2, 1, 0, 3
	/// give 2; entries after the first 0 are never counted. With no 0 state, the whole list count
	/// is returned, and an empty list gives 0.
	/// </summary>
	public static int GetMixDataPossessionNum()
	{
		int possessionNum = 0;
		for (; possessionNum < CValiableDataMgr.MIX.LIST.Count; ++possessionNum)
		{
			if (GetMixData(possessionNum).GetState() == 0)
			{
				break;
			}
		}
		return possessionNum;
	}

	public static CEventData GetEventData()
	{
		return CValiableDataMgr.EVENT;
	}

	/// <summary>
	/// Area entries are expected to match the fixed area table one to one.
	/// </summary>
	public static int GetAreaDataNum()
	{
		Global.Assert(CValiableDataMgr.AREA.LIST.Count == CGameData.GetFixedAreaDataNum());
		return CValiableDataMgr.AREA.LIST.Count;
	}

	public static bool IsAreaDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetAreaDataNum()));
	}
	
	public static CAreaData GetAreaData(int index)
	{
		if (!IsAreaDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.AREA.LIST[index];
	}

	/// <summary>
	/// World entries are expected to match the fixed world table one to one.
	/// </summary>
	public static int GetWorldDataNum()
	{
		Global.Assert(CValiableDataMgr.WORLD.LIST.Count == CGameData.GetFixedWorldDataNum());
		return CValiableDataMgr.WORLD.LIST.Count;
	}

	public static bool IsWorldDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetWorldDataNum()));
	}
	
	public static CWorldData GetWorldData(int index)
	{
		if (!IsWorldDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.WORLD.LIST[index];
	}

	/// <summary>
	/// The customer list is checked against the fixed customer count, whose IDs start at 1 under
	/// IsCustomerIDValid, while this list is indexed from 0.
	/// </summary>
	public static int GetCustomerDataNum()
	{
		Global.Assert(CValiableDataMgr.CUSTOMER.LIST.Count == CGameData.GetFixedCustomerDataNum());
		return CValiableDataMgr.CUSTOMER.LIST.Count;
	}

	public static bool IsCustomerDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetCustomerDataNum()));
	}

	public static CCustomerData GetCustomerData(int index)
	{
		if (!IsCustomerDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.CUSTOMER.LIST[index];
	}

	/// <summary>
	/// The available-customer list is checked against the SKILL_COST_ALL_CONSUME constant rather
	/// than against a fixed table count.
	/// </summary>
	public static int GetCustomerAvailableDataNum()
	{
		Global.Assert(CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.Count == SKILL_COST_ALL_CONSUME);
		return CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.Count;
	}

	public static bool IsCustomerAvailableDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetCustomerAvailableDataNum()));
	}
	
	public static CCustomerAvailableData GetCustomerAvailableData(int index)
	{
		if (!IsCustomerAvailableDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.CUSTOMER_AVAILABLE.LIST[index];
	}

	/// <summary>
	/// Building entries are expected to match the facility table one to one, so the building count
	/// equals the facility row count.
	/// </summary>
	public static int GetBuildingDataNum()
	{
		Global.Assert(CValiableDataMgr.BUILDING.LIST.Count == GetFixedFacilityDataNum());
		return CValiableDataMgr.BUILDING.LIST.Count;
	}

	public static bool IsBuildingDataIndexValid(int index)
	{
		return ((index >= 0) && (index < GetBuildingDataNum()));
	}
	
	/// <summary>
	/// As with the other list getters, a bad index asserts and returns null rather than throwing.
	/// </summary>
	public static CBuildingData GetBuildingData(int index)
	{
		if (!IsBuildingDataIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}

		return CValiableDataMgr.BUILDING.LIST[index];
	}
}
