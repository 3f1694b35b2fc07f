/*
 * A scene-persistent component that, on each frame, advances asset-bundle loading in one of four
 * mutually exclusive steps. If a start is flagged, it launches the download coroutine. While
 * loading, it does nothing. While waiting, it starts the first data manager still waiting, in a
 * fixed order, or clears the waiting flag when none is. Otherwise it runs a one-shot callback
 * supplied through AfterLoadFunction.
 */
using System;
using UnityEngine;


public class CGameDataAssetBundleManager : MonoBehaviour {
	
	/// <summary>
	/// Static, so it is shared by every instance and survives scene loads along with this object.
	/// </summary>
	static Action func;

	/// <summary>
	/// Write-only; a new assignment replaces any pending callback.
	/// </summary>
	public static System.Action AfterLoadFunction { set { func = value; } }

	void Awake () {
		// Any callback assigned before this Awake runs is discarded.
		func = null;
		// Keeps this object alive across scene loads so loading continues after a scene change.
		DontDestroyOnLoad (this.gameObject);
	CAssetBundleURLManager.Initialize();
    }

	void Start () {
	}
	
	void Update () {

		// The start flag is reset right after launching, so one request starts only one download
		// coroutine.
		if (AB.CManager._isLoadStart) {
			StartCoroutine(AB.CManager.DownloadAssetBundle());
			AB.CManager._isLoadStart = false;
		}
		else if(AB.CManager.IsLoading){

		}
		else if(AB.CManager.IsWaiting){
			
			// At most one manager's StartLoad is called per frame, so this chain sets the order in
			// which data sets begin loading.
			if (AB.CVersionDataManager.IsWaiting) {	AB.CVersionDataManager.StartLoad();	}
			else if(AB.CAreaDataManager.IsWaiting) {	AB.CAreaDataManager.StartLoad();	}
			else if(AB.CWorldDataManager.IsWaiting) {	AB.CWorldDataManager.StartLoad();	}
			else if(AB.CBannerDataManager.IsWaiting) {	AB.CBannerDataManager.StartLoad();	}

			else if(AB.CHuntDataManager.IsWaiting) {	AB.CHuntDataManager.StartLoad();	}
			else if(AB.CGuerrillaScheduleDataManager.IsWaiting) {	AB.CGuerrillaScheduleDataManager.StartLoad();	}
			else if(AB.CBootyDataManager.IsWaiting) {	AB.CBootyDataManager.StartLoad();	}
			else if(AB.CChallengeDataManager.IsWaiting) {	AB.CChallengeDataManager.StartLoad();	}
			else if(AB.CCharacterDataManager.IsWaiting) {	AB.CCharacterDataManager.StartLoad();	}
			else if(AB.CCharacteristicDataManager.IsWaiting) {	AB.CCharacteristicDataManager.StartLoad();	}
			else if(AB.CCostumeDataManager.IsWaiting) {	AB.CCostumeDataManager.StartLoad();	}

			else if(AB.CCustomerDataManager.IsWaiting) {	AB.CCustomerDataManager.StartLoad();	}
			else if(AB.CDegreeDataManager.IsWaiting) {	AB.CDegreeDataManager.StartLoad();	}
			else if(AB.CEventCharacterDataManager.IsWaiting) {	AB.CEventCharacterDataManager.StartLoad();	}
			else if(AB.CEventCustomerDataManager.IsWaiting) {	AB.CEventCustomerDataManager.StartLoad();	}
			else if(AB.CEventDeliverDataManager.IsWaiting) {	AB.CEventDeliverDataManager.StartLoad();	}
			else if(AB.CEventRequestDataManager.IsWaiting) {	AB.CEventRequestDataManager.StartLoad();	}
			else if(AB.CExchangeDataManager.IsWaiting) {	AB.CExchangeDataManager.StartLoad();	}
			else if(AB.CFacilityDataManager.IsWaiting) {	AB.CFacilityDataManager.StartLoad();	}
			else if(AB.CFaunaDataManager.IsWaiting) {	AB.CFaunaDataManager.StartLoad();	}
			else if(AB.CGachaDataManager.IsWaiting) {	AB.CGachaDataManager.StartLoad();	}
			else if(AB.CGachaRankDataManager.IsWaiting) {	AB.CGachaRankDataManager.StartLoad();	}
			else if(AB.CGeneralStoreDataManager.IsWaiting) {	AB.CGeneralStoreDataManager.StartLoad();	}

			else if(AB.CGroundDataManager.IsWaiting) {	AB.CGroundDataManager.StartLoad();	}
			else if(AB.CGrowthCurveDataManager.IsWaiting) {	AB.CGrowthCurveDataManager.StartLoad();	}
			else if(AB.CHighwayDataManager.IsWaiting) {	AB.CHighwayDataManager.StartLoad();	}
			else if(AB.CHuntDataManager.IsWaiting) {	AB.CHuntDataManager.StartLoad();	}
			else if(AB.CHuntGradeDataManager.IsWaiting) {	AB.CHuntGradeDataManager.StartLoad();	}
			else if(AB.CHuntPointRewardDataManager.IsWaiting) {	AB.CHuntPointRewardDataManager.StartLoad();	}
			else if(AB.CHuntRankingRewardDataManager.IsWaiting) {	AB.CHuntRankingRewardDataManager.StartLoad();	}
			else if(AB.CHuntRelationDataManager.IsWaiting) {	AB.CHuntRelationDataManager.StartLoad();	}
			else if(AB.CInfluenceDataManager.IsWaiting) {	AB.CInfluenceDataManager.StartLoad();	}
			else if(AB.CItemDataManager.IsWaiting) {	AB.CItemDataManager.StartLoad();	}
			else if(AB.CItemRankDataManager.IsWaiting) {	AB.CItemRankDataManager.StartLoad();	}
			else if(AB.CLoginBonusDataManager.IsWaiting) {	AB.CLoginBonusDataManager.StartLoad();	}
			else if(AB.CMapCompositionDataManager.IsWaiting) {	AB.CMapCompositionDataManager.StartLoad();	}
			else if(AB.CMapProductDataManager.IsWaiting) {	AB.CMapProductDataManager.StartLoad();	}
			else if(AB.CMixResultDataManager.IsWaiting) {	AB.CMixResultDataManager.StartLoad();	}
			else if(AB.CMonsterDataManager.IsWaiting) {	AB.CMonsterDataManager.StartLoad();	}
			else if(AB.CMonsterModelDataManager.IsWaiting) {	AB.CMonsterModelDataManager.StartLoad();	}
			else if(AB.CPanelDataManager.IsWaiting) {	AB.CPanelDataManager.StartLoad();	}
			else if(AB.CParameterDataManager.IsWaiting) {	AB.CParameterDataManager.StartLoad();	}
			else if(AB.CPotDataManager.IsWaiting) {	AB.CPotDataManager.StartLoad();	}
			else if(AB.CPrizeCodeDataManager.IsWaiting) {	AB.CPrizeCodeDataManager.StartLoad();	}
			else if(AB.CPropertyDataManager.IsWaiting) {	AB.CPropertyDataManager.StartLoad();	}
			else if(AB.CPurchaseLimitedDataManager.IsWaiting) {	AB.CPurchaseLimitedDataManager.StartLoad();	}
			else if(AB.CPurchaseServiceDataManager.IsWaiting) {	AB.CPurchaseServiceDataManager.StartLoad();	}
			else if(AB.CQualityDataManager.IsWaiting) {	AB.CQualityDataManager.StartLoad();	}
			else if(AB.CRecipeBookDataManager.IsWaiting) {	AB.CRecipeBookDataManager.StartLoad();	}
			else if(AB.CRecipeDataManager.IsWaiting) {	AB.CRecipeDataManager.StartLoad();	}
			else if(AB.CRegionDataManager.IsWaiting) {	AB.CRegionDataManager.StartLoad();	}
			else if(AB.CRequestDataManager.IsWaiting) {	AB.CRequestDataManager.StartLoad();	}
			else if(AB.CRewardDataManager.IsWaiting) {	AB.CRewardDataManager.StartLoad();	}
			else if(AB.CRewardGroupDataManager.IsWaiting) {	AB.CRewardGroupDataManager.StartLoad();	}
			else if(AB.CSkillDataManager.IsWaiting) {	AB.CSkillDataManager.StartLoad();	}
			else if(AB.CSortListDataManager.IsWaiting) {	AB.CSortListDataManager.StartLoad();	}
			else if(AB.CPamelaShopDataManager.IsWaiting) {	AB.CPamelaShopDataManager.StartLoad();	}
			else if(AB.CSortPropertyDataManager.IsWaiting) {	AB.CSortPropertyDataManager.StartLoad();	}
			else if(AB.CURLDataManager.IsWaiting) {	AB.CURLDataManager.StartLoad();	}
			else if(AB.CQuestDataManager.IsWaiting) {	AB.CQuestDataManager.StartLoad();	}
			else{
				// Once no manager is waiting, the waiting flag is cleared, so a later frame can
				// reach the callback branch when nothing is loading either.
				AB.CManager._isWaiting = false;
			}
		}
		else if (func != null) {
			// The callback runs once and is then cleared; a callback assigned from inside func is
			// also wiped by the following line.
			func ();
			func = null;
		}
	}
}
