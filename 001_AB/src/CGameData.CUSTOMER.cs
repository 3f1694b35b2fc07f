/*
 * Holds the customer request, intercept quest and challenge rules of the partial CGameData class.
 * It reads and writes the shared lists in CValiableDataMgr and queues notifications on
 * customerCommandList. UpdateCustomerData frees request slots that have expired or are blocked by
 * a banner, then fills free slots through CreateCustomerData, which draws a weighted delivery from
 * GetTargetDeliverList. DestroyCustomerAvailableData empties a slot by resetting its appear time,
 * which is the marker the next update reads. UpdateInterceptData draws a new intercept quest and
 * adjusts its score, and CheckInterceptData expires it. UnlockChallenge moves locked challenges to
 * uncleared, and CheckAchieveChallenge measures their progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 仕様で必要となるロジックを置いておくクラス
/// </summary>
public static partial class CGameData 
{
	/// <summary>
	/// 指定した依頼データから、出荷可能な装備の番号を入手
	/// </summary>
	public static List<ulong> GetQualifiedContainerIDListCustomerAvailableData(CCustomerAvailableData customerAvailableData, bool isBasket = true)
	{
		// 装備しているアイテムを取得
		List<ulong> equipmentContainerList = new List<ulong>();
		// Collects the container IDs equipped by every valid character; ulong.MaxValue marks an
		// empty equipment slot and is skipped, so the later equipped check compares only real IDs.
		CValiableDataMgr.CHARACTER.LIST.ForEach((CCharacterData data)=>{
			if(data.IsValid()){
				Array.ForEach(data.GetEquipmentContainerID(), (ulong equipID)=>{
					if(equipID != ulong.MaxValue){
						equipmentContainerList.Add(equipID);
					}
				});
			}
		});

		// The delivery's requested item, quality and property drive every filter below, and a
		// container is kept only if it passes all of them.
		CFixedDeliverData fixedDeliverData = GetFixedDeliverData(customerAvailableData.GetDeliverID());

		List<ulong> resultContainerIDList = new List<ulong>();
		for (int i = 0 ; i < CGameData.GetContainerDataNum() ; i++)
		{
			CContainerData containerData = CGameData.GetContainerDataFromListIndex(i);
			if(!CGameData.IsItemIDValid(containerData.GetItemID())){continue;}
			if(containerData.GetItemID() != fixedDeliverData.requestedItemID){continue;}
			if(containerData.IsFavorite()){continue;}
			// With isBasket true, containers already referenced by a basket entry are excluded;
			// passing false lets them qualify again.
			if(isBasket && CValiableDataMgr.BASKET.LIST.Exists((CBasketData basket)=>{return basket.GetContainerID() == containerData.GetContainerID();})){continue;}
			// A requestedQuality of 0 means there is no level rule; otherwise the level must reach
			// the quality, e.g. quality 3 accepts levels 3 and 4 but rejects level 2.
			if(fixedDeliverData.requestedQuality>0 && containerData.GetLevel() < fixedDeliverData.requestedQuality){continue;}
			if(fixedDeliverData.requestedPropertyID > 0){
				bool hasProperty = false;
				// Scans property slots 0 to 4 and stops at the first match; a requestedPropertyID
				// of 0 or less skips this check.
				for (int j = 0 ; j < 5 ; j++)
				{
					if(containerData.GetProperty(j) == fixedDeliverData.requestedPropertyID){
						hasProperty = true;
						break;
					}
				}

				if(!hasProperty){
					continue;
				}
			}

			// Equipped containers are dropped last, so the result holds only IDs that are valid,
			// match the item, are not favourite, are not in a basket when that is checked, and are
			// not worn.
			if(equipmentContainerList.Exists((ulong equipID)=>{return equipID== containerData.GetContainerID();})){
				continue;
			}

			resultContainerIDList.Add(containerData.GetContainerID());
		}

		return resultContainerIDList;
	}

	/// <summary>
	/// True for a slot that holds a customer and whose clear time is still the invalid marker, i.e.
	/// a request that is still running.
	/// </summary>
	public static bool IsRequestingWithEmptyCustomerAvailableData(CCustomerAvailableData customerAvailableData)
	{
		return !IsEmptyCustomerAvailableData(customerAvailableData) && customerAvailableData.GetClearDateTime() == STimeStamp.INVALID_DATE_TIME;
	}
	
	/// <summary>
	/// バナーIDが有効か、判定
	/// </summary>
	private static bool IsEnableBannerID(int bannerID)
	{
		// IDs rejected by IsInvalidBannerID, including 0, are never active, so a customer with
		// bannerID 0 counts as having no banner rather than an expired one.
		if(CGameData.IsInvalidBannerID(bannerID)){
			return false;
		}

		CFixedBannerData fixData    = CGameData.GetFixedBannerData(bannerID);
		DateTime         dt         = CGameData.GetCurrentTime();
		// Both ends are inclusive: the banner is active from startTime through endTime as parsed
		// by STimeStamp, compared with the game's current time.
		if( STimeStamp.Parse(fixData.startTime) <= dt && dt <= STimeStamp.Parse(fixData.endTime) ){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// An ID counts as invalid when IsBannerIDValid rejects it or when it is 0; callers use this to
	/// tell "no banner" apart from "banner outside its period".
	/// </summary>
	private static bool IsInvalidBannerID(int bannerID){
		if(!CGameData.IsBannerIDValid(bannerID)){
			return true;
		}

		if( bannerID == 0 ){
			return true;
		}

		return false;		
	}

	/// <summary>
	/// Refreshes the request slots in two phases: it first classifies every slot, then fills free
	/// slots through three lotteries in a fixed order (banner customers, character customers, other
	/// customers), stopping once six requests run or no free slot remains.
	/// </summary>
	public static void UpdateCustomerData()
	{
		const int requestNumMax = 6; 		// お客さんの依頼最大数

		// Parameter 29 is used as whole seconds; a cleared slot is freed once more than that much
		// time has passed since its clear time.
		TimeSpan coolDownTimeSpan = new TimeSpan(0, 0, CGameData.GetFixedParameterData(29).intValue);		// 再依頼までのクールタイム

		// Collects the customer IDs that already occupy a slot, so that no lottery picks the same
		// customer twice.
		HashSet<int> requestOrgIDs = new HashSet<int>();

		int numRequesting = 0;						// 現在依頼中の数
		int numRequestingChara = 0;					// 依頼中のキャラ絡みの依頼数(BOSS含む)

		// Indices of free slots; the lotteries consume them in order through emptyIndex.
		List<int> EmptyIDs = new List<int>();	// 空の項目のインデックスリスト
		List<int> notCreatedItemIDs = new List<int>();	// １度も作成していないアイテムのIDリスト

		CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.ForEach((CCustomerAvailableData data)=>{
			// A slot whose appear time is the invalid marker is free; DestroyCustomerAvailableData
			// produces exactly this state.
			if( data.GetAppearDateTime() == STimeStamp.INVALID_DATE_TIME ){
				// 項目が空だった場合、空リストに格納
				EmptyIDs.Add(data.GetCustomerAvailableID());
			}else{
				CFixedCustomerData fixCustomerData = CGameData.GetFixedCustomerData(data.GetCustomerID());
				// A slot whose customer ID has no fixed data is counted neither as free nor as
				// requesting.
				if( fixCustomerData != null ){
					// 依頼クリア後
					if(data.GetClearDateTime() != STimeStamp.INVALID_DATE_TIME ){
						// A cleared slot is freed when its cooldown is over or when the customer's
						// banner is active now, and freeing queues an EMPTY command. Otherwise the
						// customer stays reserved in requestOrgIDs, so it is not requested again
						// during the cooldown.
						if( ( CGameData.GetCurrentTime() - data.GetClearDateTime() > coolDownTimeSpan )		// クールタイムを過ぎたら依頼を削除
						 || ( CGameData.IsEnableBannerID(fixCustomerData.bannerID) ) ){							// バナーに依頼データが取られていたら削除
							CGameData.DestroyCustomerAvailableData(data);
							EmptyIDs.Add(data.GetCustomerAvailableID());
							customerCommandList.Add(new CCustomerCommandData(CUSTOMER_COMMAND.EMPTY, data));
						}else{
							requestOrgIDs.Add((int)data.GetCustomerID());
						}
					}else{
						// 依頼中の場合
						bool isRequesting = true;
						// A request whose time has run out is stamped as cleared and reported with
						// END. It still counts toward numRequesting in this pass, and the slot
						// stays taken until its cooldown passes on a later update.
						if( CGameData.GetRemainTimeSpanCustomerAvailableData(data).Ticks <= 0 ){
							data.SetClearDateTime(CGameData.GetCurrentTime());
							customerCommandList.Add(new CCustomerCommandData(CUSTOMER_COMMAND.END, data));
						}else if( !CGameData.IsInvalidBannerID(fixCustomerData.bannerID) && !CGameData.IsEnableBannerID(fixCustomerData.bannerID) ){	// バナー期間外であれば依頼削除
							DestroyCustomerAvailableData(data);
							EmptyIDs.Add(data.GetCustomerAvailableID());	// 空項目に格納
							customerCommandList.Add(new CCustomerCommandData(CUSTOMER_COMMAND.EMPTY, data));
							isRequesting = false;
						}
	
						if(isRequesting){
							numRequesting++;					// 依頼中数をインクリメント
							if( fixCustomerData.category == CFixedCustomerData.CATEGORY.CHARACTER ){
								numRequestingChara++;
							}
							requestOrgIDs.Add((int)data.GetCustomerID());					// 依頼中mrに、お客初期データIDを登録
						}
					}
				}
			}
		});

		// 依頼の空きがなければ処理を抜ける
		if(EmptyIDs.Count==0){
			return;
		}

		// 依頼中数が依頼上限数に達していれば処理を抜ける
		if(numRequesting >= requestNumMax){
			return;
		}
		
		
		//------------------------
		// 依頼抽選
		//------------------------
		int[] targetCustomerIDs = new int[CGameData.GetFixedCustomerDataNum()];
		// targetCustomerIDs is sized to the fixed customer count and reused by all three
		// lotteries; numTarget marks how much of it is filled, so entries past numTarget are
		// ignored by Shuffle and by the loops.
		int   numTarget       = 0;
		// emptyIndex carries across all three lotteries, so each new request takes the next unused
		// free slot.
		int		emptyIndex		  =	0;
		// 特別依頼
		for( int customerID=0, max=CGameData.GetFixedCustomerDataNum() ; customerID<max ; customerID++ ){
			// The special lottery accepts customers of any category whose banner is active right
			// now; it does not filter by category, so a character customer with an active banner
			// is drawn here.
			if(!CGameData.IsCustomerIDValid(customerID)){continue;}
			if(CValiableDataMgr.CUSTOMER.LIST[customerID].GetState() == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN){continue;}
			if(requestOrgIDs.Contains(customerID)){continue;}
			CFixedCustomerData     fixCustomerData	= CGameData.GetFixedCustomerData(customerID);
			CCustomerData		   customerData		= CValiableDataMgr.CUSTOMER.LIST[customerID];
			Global.Assert(fixCustomerData != null);
			if( fixCustomerData.flag == false ){continue;}
			// Daily limit: once the deliver count exceeds times, the customer is skipped while
			// today's day-of-month equals the last deliver day; otherwise the count resets to 0
			// and the date becomes now. Only DateTime.Day is compared. Example: times 2, count 3,
			// last day 7 → skipped on the 7th, reset and eligible on the 8th.
			if( customerData.GetDeliverCount() > fixCustomerData.times ){
				// 同じ日なら依頼しない、日が変わっていれば回数をリセット
				int today = CGameData.GetCurrentTime().Day;
				int lastDeliverDay = customerData.GetLastDeliverDate().Day;
				if( lastDeliverDay == today ){continue;}
				customerData.SetDeliverTime(0);
				customerData.SetLastDeliverDate(CGameData.GetCurrentTime());
			}
			if( !CGameData.IsEnableBannerID(fixCustomerData.bannerID) ){continue;}				// バナー無効であればスキップ

			targetCustomerIDs[numTarget++] = customerID;
		}
		
		if( numTarget > 0 ){
			// Randomises the order of the first numTarget candidates, so which customers win the
			// limited slots is random.
			Global.Shuffle(targetCustomerIDs, numTarget);
			
			// At least one free slot exists before the first creation, because the method returned
			// earlier when EmptyIDs was empty.
			for( int i=0 ; i<numTarget ; i++ ){
				// 依頼を作る
				CreateCustomerData(EmptyIDs[emptyIndex++], targetCustomerIDs[i], ref notCreatedItemIDs);
				
				requestOrgIDs.Add(targetCustomerIDs[i]);						// 依頼中mrに、お客初期データIDを登録
				numRequesting++;												// 依頼中数をインクリメント。

				// 依頼の進行度を増やす
				CCustomerData customerData = CValiableDataMgr.CUSTOMER.LIST[targetCustomerIDs[i]];
				Global.Assert(customerData != null);
				// The deliver count goes up by one per request, cast to byte; this is the count
				// that the daily limit compares against times.
				customerData.SetDeliverTime((byte)(customerData.GetDeliverCount()+1));
				
				// 依頼中数が依頼上限数に達していれば処理を抜ける
				if(numRequesting >= requestNumMax){return;}
	
				// エラーチェック
				if(emptyIndex >= EmptyIDs.Count){return;}
			}
		}


		// キャラ依頼
		int	charaCustomerMax = CGameData.GetFixedParameterData(30).intValue;		// キャラ依頼を振る最大数
		// The character lottery runs only while fewer character requests than parameter 30 are
		// running; numRequestingChara includes the character requests found in the first pass.
		if( numRequestingChara < charaCustomerMax ){
			
			numTarget       = 0;

			for( int customerID=0, max=CGameData.GetFixedCustomerDataNum() ; customerID<max ; customerID++ ){
				if(!CGameData.IsCustomerIDValid(customerID)){continue;}
				if(CValiableDataMgr.CUSTOMER.LIST[customerID].GetState() == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN){continue;}
				if(requestOrgIDs.Contains(customerID)){continue;}
				CFixedCustomerData     fixCustomerData	= CGameData.GetFixedCustomerData(customerID);
				Global.Assert(fixCustomerData != null);
				if( fixCustomerData.category != CFixedCustomerData.CATEGORY.CHARACTER ){continue;}		// キャラ依頼以外
				if( fixCustomerData.flag == false ){continue;}
				if( CValiableDataMgr.CUSTOMER.LIST[customerID].GetDeliverCount() > fixCustomerData.times ){
					// 同じ日なら依頼しない、日が変わっていれば回数をリセット
					int today = CGameData.GetCurrentTime().Day;
					int lastDeliverDay = CValiableDataMgr.CUSTOMER.LIST[customerID].GetLastDeliverDate().Day;
					if( lastDeliverDay == today ){continue;}
					CValiableDataMgr.CUSTOMER.LIST[customerID].SetDeliverTime(0);
					CValiableDataMgr.CUSTOMER.LIST[customerID].SetLastDeliverDate(CGameData.GetCurrentTime());
				}
				// Customers with a banner ID are left to the special lottery, so only customers
				// without a banner join here.
				if( !CGameData.IsInvalidBannerID(fixCustomerData.bannerID) ){continue;}				// バナー適用時はスキップ
	
				// 絆MAXなら、確率で依頼にでません
				CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(fixCustomerData.characterID);
				CCharacterData characterData = CGameData.GetCharacterData(fixCustomerData.characterID);
				// A customer whose companionship has reached maxFriendship stays in the draw only
				// if Global.Probability with parameter 70 succeeds; otherwise it is skipped for
				// this update.
				if(characterData.GetCompanionship ()  >= fixedCharacterData.maxFriendship ){
					int probabilityReductionMax = CGameData.GetFixedParameterData(70).intValue;
					if(!Global.Probability(probabilityReductionMax)){
						continue;
					}
				}
	
				targetCustomerIDs[numTarget++] = customerID;
			}
	
	
			if( numTarget > 0 ){
				Global.Shuffle(targetCustomerIDs, numTarget);
				
				for( int i=0 ; i<numTarget ; i++ ){
					// 依頼を作る
					CreateCustomerData(EmptyIDs[emptyIndex++], targetCustomerIDs[i], ref notCreatedItemIDs);
					
					requestOrgIDs.Add(targetCustomerIDs[i]);						// 依頼中mrに、お客初期データIDを登録
					numRequestingChara++;											// 依頼中のキャラ絡み依頼の数をインクリメント
					numRequesting++;												// 依頼中数をインクリメント。

					// 依頼の進行度を増やす
					CCustomerData customerData = CValiableDataMgr.CUSTOMER.LIST[targetCustomerIDs[i]];
					Global.Assert(customerData != null);
					customerData.SetDeliverTime((byte)(customerData.GetDeliverCount()+1));
					
					// 依頼中数が依頼キャラ数に達していれば処理を抜ける
					if(numRequestingChara >= charaCustomerMax){break;}
					// 依頼中数が依頼上限数に達していれば処理を抜ける
					if(numRequesting >= requestNumMax){return;}
		
					// エラーチェック
					if(emptyIndex >= EmptyIDs.Count){return;}
				}
			}
		}

		// 有効な空データがないとき抜けます
		if( emptyIndex >= EmptyIDs.Count ){
			return;
		}

		// 残り一般依頼
		numTarget = 0;
		// The general lottery takes non-character customers without a banner; because
		// requestOrgIDs holds everyone picked earlier, no customer gets two slots.
		for( int customerID=0, max=CGameData.GetFixedCustomerDataNum() ; customerID<max ; customerID++ ){
			if(!CGameData.IsCustomerIDValid(customerID)){continue;}
			if(CValiableDataMgr.CUSTOMER.LIST[customerID].GetState() == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN){continue;}
			if(requestOrgIDs.Contains(customerID)){continue;}
			CFixedCustomerData     fixCustomerData	= CGameData.GetFixedCustomerData(customerID);
			Global.Assert(fixCustomerData != null);
			if( fixCustomerData.category == CFixedCustomerData.CATEGORY.CHARACTER ){continue;}		// キャラ依頼
			if( fixCustomerData.flag == false ){continue;}
			if( CValiableDataMgr.CUSTOMER.LIST[customerID].GetDeliverCount() > fixCustomerData.times ){
				// 同じ日なら依頼しない、日が変わっていれば回数をリセット
				int today = CGameData.GetCurrentTime().Day;
				int lastDeliverDay = CValiableDataMgr.CUSTOMER.LIST[customerID].GetLastDeliverDate().Day;
				if( lastDeliverDay == today ){continue;}
				CValiableDataMgr.CUSTOMER.LIST[customerID].SetDeliverTime(0);
				CValiableDataMgr.CUSTOMER.LIST[customerID].SetLastDeliverDate(CGameData.GetCurrentTime());
			}
			if( !CGameData.IsInvalidBannerID(fixCustomerData.bannerID) ){continue;}				// バナー適用時はスキップ

			// 絆MAXなら、確率で依頼にでません
			if(fixCustomerData.characterID > 0){
				CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(fixCustomerData.characterID);
				CCharacterData characterData = CGameData.GetCharacterData(fixCustomerData.characterID);
				if(characterData.GetCompanionship()  >= fixedCharacterData.maxFriendship ){
					int probabilityReductionMax = CGameData.GetFixedParameterData(70).intValue;
					if(!Global.Probability(probabilityReductionMax)){
						continue;
					}
				}
			}

			targetCustomerIDs[numTarget++] = customerID;
		}
		
		if( numTarget > 0 ){
			Global.Shuffle(targetCustomerIDs, numTarget);
			
			for( int i=0 ; i<numTarget ; i++ ){
				// 依頼を作る
				CreateCustomerData(EmptyIDs[emptyIndex++], targetCustomerIDs[i], ref notCreatedItemIDs);
				
				requestOrgIDs.Add(targetCustomerIDs[i]);						// 依頼中mrに、お客初期データIDを登録
				numRequesting++;												// 依頼中数をインクリメント。

				// 依頼の進行度を増やす
				CCustomerData customerData = CValiableDataMgr.CUSTOMER.LIST[targetCustomerIDs[i]];
				Global.Assert(customerData != null);
				customerData.SetDeliverTime((byte)(customerData.GetDeliverCount()+1));
				
				// 依頼中数が依頼上限数に達していれば処理を抜ける
				if(numRequesting >= requestNumMax){return;}
	
				// エラーチェック
				if(emptyIndex >= EmptyIDs.Count){return;}
			}
		}
	}
	/// <summary>
	/// 依頼データを破棄
	/// </summary>
	public static void DestroyCustomerAvailableData(CCustomerAvailableData customerAvailableData)
	{
		// 受けている依頼を解除
		customerAvailableData.SetAppearDateTime(STimeStamp.INVALID_DATE_TIME);
	}

	/// <summary>
	/// 絆に見合った依頼テーブルをリストに格納
	/// </summary>
	public static int GetTargetDeliverList(List<CFixedDeliverData> targetDeliverList, List<int> targetDeliverIDList, int fixCustomerDataID, CFixedCustomerData fixCustomerData, int targetCompanionship){
		// 絆なしのキャラを割り当てる場合は絆を考慮しない
		bool isCharacter = !IsCharacterIDValid(fixCustomerData.characterID);

		// Makes two passes: pass 0 takes deliveries assigned to this customer, and pass 1, used
		// only if pass 0 summed to 0, takes deliveries whose customerID is 0 or less. When the
		// character ID is invalid, isCharacter is true and the companionship range is not checked.
		// Returns the first positive probability total, or 0.
		for (int i = 0 ; i < 2 ; i++)
		{
			int total = 0;

			// 通常のキャラ依頼を抽選対象にすることを基本とする
			// 有効なリストがなかった場合は、お客さん情報が空なものをリストに格納し、返します
			for ( int deliverID = 1 ; deliverID < CGameData.GetFixedDeliverDataNum() ; deliverID++ ){
				// Delivery IDs are scanned from 1, so delivery 0 is never a candidate.
				CFixedDeliverData fixDeliverData = CGameData.GetFixedDeliverData(deliverID);
				if(i == 0){
					// 最初はお客さん依頼を参照です
					if(fixDeliverData.customerID != fixCustomerDataID){
						continue;
					}
				}else{
					// お客さん情報が空な依頼を参照します
					if(fixDeliverData.customerID>0){
						continue;
					}
				}


				// 絆値判定
				if(!isCharacter){
					// The range is half-open, e.g. min 10 and max 20 accept companionship 10
					// through 19 and reject 20.
					if(targetCompanionship < fixDeliverData.minCompanionship || 
					   targetCompanionship >= fixDeliverData.maxCompanionship){
						continue;
					}
				}
	
				// 依頼開始条件判定
				if(fixDeliverData.startQuestID>0){
					// クエストが指定されている＝クエストをクリアしていなければ、選ばれない
					CQuestData startQuest = CGameData.GetQuestData(fixDeliverData.startQuestID);
					// A start quest that is missing or not yet cleared keeps the delivery out.
					if(startQuest==null || startQuest.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED){
						continue;
					}
				}
	
				// 依頼おわり条件判定
				if(fixDeliverData.endQuestID>0){
					// クエストが指定されている＝クエストを１度でもクリアしているならば、選ばれない
					CQuestData endQuest = CGameData.GetQuestData(fixDeliverData.endQuestID);
					// An end quest that is missing does not block; only a cleared end quest
					// removes the delivery.
					if(endQuest!=null && endQuest.GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED){
						continue;
					}
				}
	
				// The running total is the range that CreateCustomerData rolls within, and both
				// lists grow together so their indices stay aligned.
				total   += fixDeliverData.probability;
				targetDeliverList.Add(fixDeliverData);
				targetDeliverIDList.Add(deliverID);
			}
	
			if(total>0){
				return total;
			}
		}

		return 0;
	}

	/// <summary>
	/// 依頼テーブルから依頼を作る
	/// </summary>
	public static void CreateCustomerData(int customerAvailableDataID, int fixCustomerDataID, ref List<int> notCreatedItemIDs)
	{
		// Fills one slot: it sets the customer, reads companionship, builds the candidate list,
		// then either records an empty request or makes a weighted draw.
		CCustomerAvailableData customerAvailableData= CValiableDataMgr.CUSTOMER_AVAILABLE.LIST[customerAvailableDataID];
		Global.Assert(customerAvailableData!=null);
		
		CFixedCustomerData    fixCustomerData   = CGameData.GetFixedCustomerData(fixCustomerDataID);
		Global.Assert(fixCustomerData!=null);
		
		// 依頼が作られる＝客が存在です
		customerAvailableData.SetCustomerID((byte)fixCustomerDataID);
		
		// 確率の合計を出すために、絆を考慮します
		int _targetCharacterID = fixCustomerData.characterID;
		// When the customer's character ID is invalid, companionship is read from character
		// SKILL_COST_ALL_CONSUME instead; GetTargetDeliverList skips the companionship filter in
		// that case.
		bool isCharacter = !IsCharacterIDValid(_targetCharacterID);
		if(isCharacter){
			_targetCharacterID = SKILL_COST_ALL_CONSUME;
		}
		CCharacterData characterData	= CGameData.GetCharacterData(_targetCharacterID);
		int targetCompanionship	= characterData.GetCompanionship();
		
		List<int> targetDeliverIDList = new List<int>();
		List<CFixedDeliverData> targetDeliverList = new List<CFixedDeliverData>();
		int total = GetTargetDeliverList(targetDeliverList, targetDeliverIDList, fixCustomerDataID, fixCustomerData, targetCompanionship);

		// With no candidate, the slot is marked as appeared now with deliver ID 0 and reported as
		// EMPTY_REQUEST, so it still occupies a slot.
		if(total==0){	// ここに来た際は、キャラおよびボス以外
			customerAvailableData.SetAppearDateTime (CGameData.GetCurrentTime());
			customerAvailableData.SetClearDateTime(STimeStamp.INVALID_DATE_TIME);
			customerAvailableData.SetDeliverID(0);
			customerCommandList.Add(new CCustomerCommandData(CUSTOMER_COMMAND.EMPTY_REQUEST, customerAvailableData));
            return;
        }
		
		// Weighted pick: with weights 10, 30 and 60 the total is 100; a roll of 35 passes
		// cumulative 10, falls below cumulative 40, and picks the second delivery.
		int rnd   = Global.Rand(total);
		int check = 0;

		for( int i=0 ; i<targetDeliverList.Count ; i++ ){
			check   += targetDeliverList[i].probability;
			if(rnd  < check){
				// 依頼開始を送った記録があったら中断
				CCustomerCommandData request = new CCustomerCommandData(CUSTOMER_COMMAND.REQUEST, customerAvailableData);
				// If an equal REQUEST command is already queued, it warns and stops; the customer
				// ID is already set but the appear time is left as it was.
				if(customerCommandList.Contains(request)){
					// ここの処理は来てはいけない！
					 Global.Warn ();
					break;
				}

				customerCommandList.Add(request);
				

				customerAvailableData.SetAppearDateTime (CGameData.GetCurrentTime());
				customerAvailableData.SetClearDateTime(STimeStamp.INVALID_DATE_TIME);
				// Index i maps straight into targetDeliverIDList because both lists were filled in
				// the same order; the ID is stored as ushort.
				customerAvailableData.SetDeliverID ((ushort)targetDeliverIDList[i]);
				break;
			}
		}
	}

	/// <summary>
	/// 作成されていないアイテムかチェック
	/// </summary>
	public static bool IsNotCreatedItemID(int itemID)
	{
		// Missing recipe data warns and reports the item as created, i.e. false.
		CRecipeData recipeData = CGameData.GetRecipeData ();
		if (recipeData == null) {
			Global.Warn();
			return false;
		}

		// Only the first valid recipe that makes this item decides: true means its done flag is
		// not set. No such recipe gives false.
		for( int recipeID=0 ; recipeID<CGameData.GetFixedRecipeDataNum() ; recipeID++ ){
			if(!CGameData.IsRecipeIDValid(recipeID)){continue;}
			CFixedRecipeData  fixRecipeData = CGameData.GetFixedRecipeData(recipeID);
			if(!CGameData.IsItemIDValid(fixRecipeData.itemID)){continue;}
			if(fixRecipeData.itemID != itemID){continue;}
			return !recipeData.GetDoneFlag (recipeID);
		}
		
		return false;
	}

	/// <summary>
	/// Applies the same expiry rule as UpdateCustomerData by stamping the clear time, but queues no
	/// END command; the later update then sees the slot as cleared and measures the cooldown from
	/// this stamp.
	/// </summary>
	public static void CheckCustomerData()
	{
		CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.ForEach((CCustomerAvailableData data)=>{
			if(IsRequestingWithEmptyCustomerAvailableData(data)){
				if( GetRemainTimeSpanCustomerAvailableData(data).Ticks <= 0 ){
					data.SetClearDateTime(GetCurrentTime());
					// ここでは通知しません
				}
			}
		});
	}

	/// <summary>
	/// 達成済み（未納品の注文数を取得）
	/// </summary>
	public static int GetAchievableCustomerAvailableDataNum()
	{
		int num = 0;
		// Counts the slots that are both requesting and achievable per the two CGameData checks.
		CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.ForEach((CCustomerAvailableData data)=>{
			if( CGameData.IsRequestingCustomerAvailableData(data) && CGameData.IsAchievableCustomerAvailableData(data) ){
				num++;
			}
		});

		return num;
	}

	/// <summary>
	/// 作成可能（合成or加工)な、未納品の注文があるか判定
	/// </summary>
	public static bool IsAchievableEnableMixCustomerAvailableData()
	{
		// True if any requesting slot is achievable now, or if its requested item can be mixed or
		// is already in the pot.
		return CValiableDataMgr.CUSTOMER_AVAILABLE.LIST.Exists((CCustomerAvailableData data)=>{
			if( CGameData.IsRequestingCustomerAvailableData(data) ){
				if( CGameData.IsAchievableCustomerAvailableData(data) ){
					return true;
				}else{
					// 作成可能かチェック
					CFixedDeliverData deliverData = CGameData.GetFixedDeliverData(data.GetDeliverID());
					// Only the first recipe that makes the requested item decides. A missing or
					// locked book breaks to false, makeable or in-pot gives true, and anything
					// else returns false for this slot only; Exists then moves on to the next
					// slot.
					for( int i=0, max=CGameData.GetFixedRecipeDataNum() ; i<max ; i++ ){
						CFixedRecipeData  fixRecipeData = CGameData.GetFixedRecipeData(i);
						if (fixRecipeData == null) {
							Global.Warn();
							continue;
						}
						// 依頼の品であるかの判定
						if (fixRecipeData.itemID != deliverData.requestedItemID) {
							continue;
						}
						CRecipeBookData bookData = CGameData.GetRecipeBookData(fixRecipeData.bookID);
						if (bookData == null) {
							Global.Warn();
							break;
						}
						// 本がロックされていれば、作ることができない
						if (bookData.GetState() != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED) {
							break;
						}
						// 作成可能
						if (MIX.CMix.IsEnableMake(i)) {
							return true;
						}
						// 作成中
						if (MIX.CMix.IsInPot(i)) {
							return true;
						}
						// 本はアンロックされているが、素材が足りない、もしくは鍋に入っていないなど、作ることができない
						return false;
					}
				}
			}

			return false;
		});
	}

    /// <summary>
    /// Boosts a companionship gain while the banner in parameter 72 is active and the current
    /// companionship is at most parameter 73. The result is nUp times parameter 74, truncated
    /// toward zero, e.g. 10 × 1.25 = 12.5 → 12; otherwise nUp comes back unchanged.
    /// </summary>
    public static int nGetUpCompanionship(int nUp, int nCompanionship)
    {
        int nBannerId = CGameData.GetFixedParameterData(72).intValue;
        if (!CGameData.IsEnableBannerID(nBannerId))
        {
            return nUp;
        }
        int nCompanionshipMax = CGameData.GetFixedParameterData(73).intValue;
        if (nCompanionship > nCompanionshipMax)
        {
            return nUp;
        }
        float nMag = CGameData.GetFixedParameterData(74).floatValue;
        float nResult = nUp * nMag;
        return (int)nResult;
    }

    /// <summary>
    /// The intercept slot is empty when its quest ID is 0, which CheckInterceptData sets on expiry.
    /// </summary>
    public static bool IsEmptyInterceptData()
    {
        return GetDevelopmentData().GetInterceptQuestID() == 0;
    }

    /// <summary>
    /// Requesting means a quest is set and no clear date exists yet; IsClearedInterceptData is the
    /// same test with a clear date present.
    /// </summary>
    public static bool IsRequestingInterceptData()
    {
        return !IsEmptyInterceptData() && GetDevelopmentData().GetInterceptClearDate() == STimeStamp.INVALID_DATE_TIME;
    }

    public static bool IsClearedInterceptData()
    {
        return !IsEmptyInterceptData() && GetDevelopmentData().GetInterceptClearDate() != STimeStamp.INVALID_DATE_TIME;
    }

    /// <summary>
    /// The next appearance is midnight at the start of the day after the appear date, whatever the
    /// time of day, e.g. 15:30 on day 7 → 00:00 on day 8.
    /// </summary>
    public static DateTime GetNextApperDateTimeInterceptData()
    {
        if (IsEmptyInterceptData())
        {
            return STimeStamp.INVALID_DATE_TIME;
        }

        DateTime date = GetDevelopmentData().GetInterceptAppearDate();

        DateTime resultDate = date.AddDays(1);

        DateTime resultDateTime = new DateTime(resultDate.Year, resultDate.Month, resultDate.Day);

        return resultDateTime;
    }

    /// <summary>
    /// Time left until the next appearance while requesting; otherwise a TimeSpan of -1 tick, so a
    /// caller testing Ticks &lt;= 0 treats it as expired.
    /// </summary>
    public static TimeSpan GetRemainTimeSpanInterceptData()
    {
        if (IsRequestingInterceptData())
        {
            DateTime nextProductionDateTime = GetNextApperDateTimeInterceptData();
            return nextProductionDateTime - GetCurrentTime();
        }

        return new TimeSpan(-1);
    }

	/// <summary>
	/// IsNewIntercept is set when the slot is empty or once the next-appearance time has arrived;
	/// only then is the score adjusted and a new quest drawn.
	/// </summary>
	public static void UpdateInterceptData(){
		IsNewIntercept = false;
		if(IsEmptyInterceptData()){
			IsNewIntercept = true;
		}else{
			DateTime nextProductionDateTime = GetNextApperDateTimeInterceptData();
			if(GetCurrentTime() >= nextProductionDateTime){
				IsNewIntercept = true;
			}
		}
		
		// 要求があったら更新をかける
		if(IsNewIntercept){
			// The score rises by one when the stored appear time is valid and not later than the
			// clear time, and falls by one otherwise; it is clamped to 0..255 so it fits the byte
			// setter.
			if(GetDevelopmentData().GetInterceptAppearDate() 
			   != STimeStamp.INVALID_DATE_TIME
			   && GetDevelopmentData().GetInterceptAppearDate() 
					<= GetDevelopmentData().GetInterceptClearDate()){
				// 宣言通りにやっつけることができたらポイントを増やす
				int score = GetDevelopmentData().GetInterceptScore() + 1;
				score = Mathf.Min(255, score);
				GetDevelopmentData().SetInterceptScore((byte)score);
			}else{
				// 言いつけを守れなければポイントを減らす
				int score = GetDevelopmentData().GetInterceptScore()- 1;
				score = Mathf.Max(0, score);
				GetDevelopmentData().SetInterceptScore((byte)score);
			}
			
			
			int resultQuestID;
		
			// Quest ID = 70 + 3 × (score mod 3) + Global.Rand(3), e.g. score 4 → 4 mod 3 = 1 → 73
			// + Global.Rand(3); the score selects a group of three consecutive IDs.
			int surusu = GetDevelopmentData().GetInterceptScore() % 3;
			int intrID = 70 + (surusu * 3) + Global.Rand(3);
				
			resultQuestID = intrID;
			
			GetDevelopmentData().SetInterceptQuestID((ushort)resultQuestID);
			GetDevelopmentData().SetInterceptAppearDate(GetCurrentTime());
			// Resetting the clear date makes the new quest count as requesting.
			GetDevelopmentData().SetInterceptClearDate(STimeStamp.INVALID_DATE_TIME);
			
			CFixedQuestData fixQuestData = GetFixedQuestData(resultQuestID);
			// If the drawn quest has no fixed data, the whole development data is cleared and the
			// method returns before the challenge flag is reset.
			if(fixQuestData == null){
				Global.Assert(false);
				GetDevelopmentData().Clear();
				return;
			}else{
				Global.Assert(fixQuestData.condition == CFixedQuestData.CLEAR_CONDITION.DEFEAT);
				// Progress starts at the quest's condition target number; the assert expects a
				// DEFEAT condition.
				GetDevelopmentData().SetInterceptProgress((uint)fixQuestData.conditionTargetNumber);
			}
			GetDevelopmentData().SetFlag(CDevelopmentData.FLAG.INTERCEPT_CHALLENGE, false);
		}
	}
	
	/// <summary>
	/// 確認
	/// </summary>
	public static void CheckInterceptData()
	{
		// An expired intercept gets quest ID 0, which makes it empty, so the next
		// UpdateInterceptData draws a new quest.
		if(IsRequestingInterceptData()){
			if( GetRemainTimeSpanInterceptData().Ticks <= 0 ){
				GetDevelopmentData().SetInterceptQuestID(0);
			}
		}
	}

	/// <summary>
	/// チャレンジのアンロック変更
	/// </summary>
	public static void UnlockChallenge()
	{
		// Skips ID 0 and moves each LOCKED challenge to UNCLEARED once every used condition among
		// its two slots holds; NONE slots always pass, so a challenge with both slots NONE unlocks
		// on the first call.
		for( int challengeID=1 ; challengeID<CValiableDataMgr.CHALLENGE.LIST.Count ; challengeID++ ){
			CChallengeData challengeData = CValiableDataMgr.CHALLENGE.LIST[challengeID];
                
			if( challengeData.GetState() != DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.LOCKED ){
				continue;
			}

			CFixedChallengeData fixChallengeData = CGameData.GetFixedChallengeData(challengeID);
            
			bool next = true;
			for( int j=0 ; j<2 ; j++ ){
				if(fixChallengeData.arrayUnlockConditionCategory[j] == CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.NONE){
					continue;
				}

				if(fixChallengeData.arrayUnlockConditionCategory[j] == CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.CHALLENGE){
					CChallengeData targetChallengeData = CGameData.GetChallengeData(fixChallengeData.arrayUnlockConditionID[j]);
					// The conditions require a cleared challenge, a valid character, a quest at
					// CLEARED or better, a recipe book that is not UNAVAILABLE, or a current
					// degree at least the given ID.
					if( targetChallengeData == null || targetChallengeData.GetState() != DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED ){
						next = false;	
						break;
					}
				}else if(fixChallengeData.arrayUnlockConditionCategory[j] == CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.CHARACTER){
					CCharacterData targetCharacterData = CGameData.GetCharacterData(fixChallengeData.arrayUnlockConditionID[j]);
					if( targetCharacterData == null || !targetCharacterData.IsValid() ){
						next = false;	
						break;
					}
				}else if(fixChallengeData.arrayUnlockConditionCategory[j] == CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.QUEST){
					CQuestData targetQuestData = CGameData.GetQuestData(fixChallengeData.arrayUnlockConditionID[j]);
					if( targetQuestData == null || targetQuestData.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED ){
						next = false;
						break;
					}
				}else if(fixChallengeData.arrayUnlockConditionCategory[j] == CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.RECIPE_BOOK){
					CRecipeBookData targetRecipeBookData = CGameData.GetRecipeBookData(fixChallengeData.arrayUnlockConditionID[j]);
					if( targetRecipeBookData == null || targetRecipeBookData.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNAVAILABLE ){
						next = false;
						break;
					}
				}else if(fixChallengeData.arrayUnlockConditionCategory[j] == CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.GRADE){
					if(GetNowDegreeID() < fixChallengeData.arrayUnlockConditionID[j]){	
						next = false;
						break;
					}
				}else{
					// An unknown category asserts but leaves next true, so it does not block the
					// unlock.
					Global.Assert(false);
				}
			}

			if(!next){
				continue;
			}

			challengeData.SetState(DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.UNCLEARED);
		}
	}

	/// <summary>
	/// チャレンジ達成確認
	/// </summary>
	public static bool CheckAchieveChallenge(int challengeID, ref int now, ref int max)
	{
		// Returns whether the challenge is met and reports progress through now and max. Early
		// returns (invalid ID, not UNCLEARED, NONE, missing data) leave now and max with the
		// caller's values.
		if (! IsChallengeDataIndexValid(challengeID)) {
			return false;
		}
		
		CChallengeData challengeData = CGameData.GetChallengeData(challengeID);
		if(challengeData.GetState() != DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.UNCLEARED){
			return  false;
		}
		
		CFixedChallengeData    fixChallengeData  = CGameData.GetFixedChallengeData (challengeID);
		if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.NONE ){
			return false;
		}


		// お客さん情報の取得
		if (fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.COMPANIONSHIP) {
			CCharacterData characterData = CGameData.GetCharacterData(fixChallengeData.clearConditionID);
			if (characterData == null) {
				return false;
			}
			now = characterData.GetCompanionship ();
			max = fixChallengeData.clearConditionValue;
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.REQUEST_CLEAR_TIMES ){
			now = GetDevelopmentData().GetCustomerClearNum();
			max = fixChallengeData.clearConditionValue;
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.INTERCEPT_CLEAR_TIMES ){
			now = GetDevelopmentData().GetInterceptClearNum();
			max = fixChallengeData.clearConditionValue;
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.GALLERY_ACHIEVE_NUM ){
			int itemMaxNum = 0;
			int itemHasNum = 0;
			// The gallery total adds owned items, skills and costumes to the event and still
			// gallery counts.
			CUIGalleryList.GetAllAndGetGalleryItemNum(out itemMaxNum, out itemHasNum);
			
			int skillMaxNum = 0;
			int skillHasNum = 0;
			CUIGalleryList.GetAllAndGetGallerySkillNum(out skillMaxNum, out skillHasNum);

			int costumeMaxNum = 0;
			int costumeHasNum = 0;
			CUIGalleryList.GetAllAndGetGalleryCostumeNum(out costumeMaxNum, out costumeHasNum);

			now = itemHasNum + skillHasNum + GetEventGalleryNum() + GetEventStillGalleryNum() + costumeHasNum;
			max = fixChallengeData.clearConditionValue;
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.BUY_RECIPE_BOOK ){
			CRecipeBookData recipeBookData = CGameData.GetRecipeBookData(fixChallengeData.clearConditionID);
			if (recipeBookData == null) {
				return false;
			}
			// The book condition is binary: now is 1 if the book is unlocked, and max is 1.
			now = (recipeBookData.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED) ? 1 : 0;
			max = 1;
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.MIXED_RECIPE_NUM ){
			max = fixChallengeData.clearConditionValue;
			CRecipeData	rcipeData = CGameData.GetRecipeData ();
			now = 0;
			// Scans recipe IDs 0 to 1999 and stops as soon as the count reaches max, so now can be
			// lower than the full done count.
			for ( int recipeID = 0; recipeID < 2000; recipeID++ ){
				if (rcipeData.GetDoneFlag (recipeID)) {
					now ++;
				}

				if( now >= max ){
					return true;
				}
			}
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.QUEST_STAR_NUM ){
			max = fixChallengeData.clearConditionValue;
			now = 0;

			// Stars per quest: one for CLEARED or better, one more for HARD_CLEARED, and one per
			// cleared sub-quest over 3 slots in both modes, up to 8. Example: hard cleared with 4
			// sub-quests done → 6. Sub-quest stars count even when the quest itself is not
			// cleared.
			for( int questID=1, questMax=CGameData.GetFixedQuestDataNum() ; questID<questMax ; questID++ ){
				CQuestData	questData = CValiableDataMgr.QUEST.LIST [questID];
				// 簡単を達成しているか
				if( questData.GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED ){
					if(questData.GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED){
						now ++;		// ハードの星
					}
					now ++;	// 簡単の星
				}
				// ミッションを達成しているか
				for( int mode=0 ; mode<2 ; mode++ ){
					for( int idx = 0; idx < 3; idx++ ){
						if( questData.IsSubQuestCleared(idx, mode==1) ){
							now ++;		// ミッションの星
						}
					}
				}
				
				if( now >= max ){
					return true;
				}
			}

			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.EPISODE_PERFECT_NUM ){
			max = fixChallengeData.clearConditionValue;
			now = 0;

			// Only hard areas count. An area is perfect when every quest in it, except those
			// IsBossNextQuest flags, is HARD_CLEARED with each used sub-condition cleared in hard
			// mode; an area with no such quests counts as perfect.
			for( int areaID=1, areaMax=CGameData.GetFixedAreaDataNum() ; areaID<areaMax ; areaID++ ){
				if(!CUIMapController.isHardArea(areaID)){continue;}

				bool perfect = true;
				for( int questID=1, questMax=CGameData.GetFixedQuestDataNum() ; questID<questMax ; questID++ ){
					CFixedQuestData	fixQuestData = CGameData.GetFixedQuestData (questID);
					CQuestData	questData = CGameData.GetQuestData (questID);
					if(fixQuestData.areaID != areaID){
						continue;
					}
					if(CUIMapController.IsBossNextQuest(questID)){
						continue;
					}

					if( questData.GetClearRank () ==  DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED ){
						for( int j=0 ; j<3 ; j++ ){
							if( fixQuestData.arraySubCondition[j] == CFixedQuestData.SUB_CLEAR_CONDITION.NONE ){
								continue;
							}

							if( !questData.IsSubQuestCleared(j, true) ){
								perfect=false;
								break;
							}
						}
					}else{
						perfect = false;
						break;
					}
				}
					
				if( perfect ){
					now ++;
				}

				if( now >= max ){
					return true;
				}
			}

			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.GET_DRESSUP_NUM ){
			max = fixChallengeData.clearConditionValue;
			now = 0;

			int targetCharacterID = fixChallengeData.clearConditionID;

			// Counts owned costumes; a clearConditionID of 0 means any character, otherwise the
			// costume's character must match.
			CCostumeGalleryData costumeGalleryData = CGameData.GetCostumeGalleryData();

			for( int costumeID=1, costumeMax=CGameData.GetFixedCostumeDataNum() ; costumeID<costumeMax ; costumeID++ ){
				if(!costumeGalleryData.GetFlag(costumeID)){
					continue;
				}

				CFixedCostumeData fixCostumeData = CGameData.GetFixedCostumeData(costumeID);
				if(fixCostumeData==null){
					continue;
				}

				if(targetCharacterID!=0 && fixCostumeData.characterID != targetCharacterID){
					continue;
				}

				now ++;
			}

			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.GET_SSS_EQUIP_NUM_BY_CHARA ){
			max = fixChallengeData.clearConditionValue;
			// Passes max through so the helper can stop early; the SS and S branches below differ
			// only in the value 4 or 3.
			now = GetAchieveChallengeNowEquipRankByChara(max, 5, fixChallengeData.clearConditionID);
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.GET_SS_EQUIP_NUM_BY_CHARA ){
			max = fixChallengeData.clearConditionValue;
			now = GetAchieveChallengeNowEquipRankByChara(max, 4, fixChallengeData.clearConditionID);
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.GET_S_EQUIP_NUM_BY_CHARA ){
			max = fixChallengeData.clearConditionValue;
			now = GetAchieveChallengeNowEquipRankByChara(max, 3, fixChallengeData.clearConditionID);
			return now >= max;
		}else if( fixChallengeData.clearConditionCategory == CFixedChallengeData.CLEAR_CONDITION_CATEGORY.GET_PLUS_EQUIP_NUM ){
			max = fixChallengeData.clearConditionValue;
			now = 0;

			int targetCharacterID = fixChallengeData.clearConditionID;


			// Counts registered items that have a base item other than 0 and other than
			// themselves, applying the same rule of 0 meaning any character, and stops at max.
			for( int itemID = 0, itemMax = CGameData.GetFixedItemDataNum() ; itemID < itemMax ; itemID++){
				// 図鑑に登録済みか判定
				if(!CValiableDataMgr.ITEM.GetFlag(itemID)){
					continue;
				}

				CFixedItemData fixItemData = CGameData.GetFixedItemData (itemID);
				if(fixItemData==null){
					continue;
				}

				if(fixItemData.GetBaseItemID() == 0){
					continue;
				}

				if(fixItemData.GetBaseItemID() == itemID){
					continue;
				}

				if(targetCharacterID != 0 && targetCharacterID != fixItemData.character){
					continue;
				}


				now ++;
				if( now >= max ){
					return true;
				}
			}
			
			return now >= max;
		}
		
		// Any other category reports not met and leaves now and max untouched.
		return false;
	}

}
