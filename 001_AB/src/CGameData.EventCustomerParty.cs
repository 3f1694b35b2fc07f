/*
 * Holds game-state queries and updates on the static CGameData class, in three areas. Challenge
 * progress counts cleared challenges and maps that count onto the degree table, which is scanned
 * from the highest entry down. Request slots in CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE are
 * emptied by writing the invalid timestamp into their appear time. UpdateEventCustomerData clears
 * finished, expired or unrelated slots and refills the empty ones through CreateEventCustomerData,
 * which picks a deliver entry by weighted random draw; both record commands in
 * customerCommandList. Party helpers resolve a member index to either the active party or the
 * friend character, and equipment stats combine a quality-scaled base value with property bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//====================================
// クエストの処理系
//====================================
public static partial class CGameData
{

/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
//
// FIXMASTERの中で完結しない処理
//
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////

	#region その他
	
	// フラグが立っている指定ランクの装備アイテム数を返す(max件で打ち切り)
	private static int GetAchieveChallengeNowEquipRankByChara( int max, int rank, int chara)
	{
		// Counts only items whose flag is set in CValiableDataMgr.ITEM, that are equipment, that
		// have exactly the given rank and, unless chara is 0, that belong to that character. The
		// scan stops as soon as max is reached, so with max 3 and five matches the result is 3. A
		// max of 0 or less returns 1 on the first match.
		int			num = 0;
		
		// The loop index is used as the item ID for both the flag lookup and GetFixedItemData.
		for( int i=0; i<GetFixedItemDataNum(); i++ )
		{
			if( !CValiableDataMgr.ITEM.GetFlag( i ) ){	continue;	}
			
			CFixedItemData	data = GetFixedItemData( i );
			if( data == null ){			continue;	}
			if( !CFixedItemData.IsItemCategoryEquipment( data.category ) ){
				continue;
			}
			if( data.rank != rank )
			{
				continue;
			}
			if( chara != 0 && data.character != chara )
			{
				continue;
			}
			
			++num;
			
			if ( num >= max ) {
				return num;
			}
		}
		return num;
	}

	// 今のアチーブ情報で、チャレンジクリアできる件数を返す
	public static int GetAchievableChallengeNum()
	{
		int			num = 0;

		int 		achieve_num = 0;
		int 		achieve_num_coeff = 1;
		
		// Starts at 1, so challenge ID 0 is never counted. achieve_num and achieve_num_coeff are
		// passed by ref to every CheckAchieveChallenge call, so whatever that method writes into
		// them carries over from one challenge to the next.
		for( int i=1; i<GetFixedChallengeDataNum(); i++ )
		{
			CFixedChallengeData fixedChallengeData = GetFixedChallengeData (i);
			// A null entry is skipped here, as is a hidden one.
			if( fixedChallengeData == null || fixedChallengeData.IsHiddenFlag ) {
				continue;
			}
			if(fixedChallengeData != null && CheckAchieveChallenge(i, ref achieve_num, ref achieve_num_coeff))
			{
				num++;
			}
		}
		return num;
	}
	
	// 現在のクリア数
	public static int GetChallengeClearNum()
	{
		int		cnt = 0;
		
		// Counts entries in the CLEARED state across all challenge data. GetChallengeData is
		// dereferenced directly, so every index below GetChallengeDataNum must return an entry.
		for( int i = 0 ; i < GetChallengeDataNum() ; i++ )
		{
			if ( GetChallengeData( i ).GetState() == DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED )
			{
				cnt++;
			}
		}
		
		return cnt;
	}
	
	// 現在の最大派生度ID
	public static int GetMaxDegreeID()
	{
		// Degree IDs run from 0 to count-1, so the last table index is the maximum; an empty table
		// gives -1.
		return GetFixedDegreeDataNum() - 1;
	}

	// 現在の派生度ID
	public static int GetNowDegreeID()
	{
		int clearNum = GetChallengeClearNum();
		
		// Walks the degree table from the highest ID down and returns the first ID whose
		// requiredResult the clear count meets, so requiredResult is expected to rise with ID.
		// Example: with requiredResult 0, 5 and 12 and 7 clears, ID 2 fails (7 < 12) and ID 1 is
		// returned. If nothing matches, 0 is returned.
		for ( int n = GetFixedDegreeDataNum() - 1 ; n >= 0 ; n-- )
		{
			if ( clearNum >= GetFixedDegreeData( n ).requiredResult )
			{
				return n;
			}
		}
		return 0;
	}

	public static CFixedDegreeData GetNowFixedDegreeData()
	{
		return GetFixedDegreeData( GetNowDegreeID() );
	}
	
	public static string GetNowDegreeTrophySpriteName()
	{
		int value = GetNowFixedDegreeData().rank;
		// The rank is clamped to 0..4 before formatting, so a rank above 4 shows the rank-4 sprite
		// and a negative rank shows the rank-0 sprite. ToString("00") pads to two digits, so the
		// names end in 00 through 04.
		value = Mathf.Clamp(value, 0, 4);
		return "10_icon_renkin_rank_" + value.ToString("00");
	}

	// 次の派生度ID
	public static int GetChallengeNumNextDegreeID()
	{
		int nowID = GetNowDegreeID();
		
		// At the top degree the current ID is returned, so the caller never gets an ID past the
		// end of the table.
		if ( nowID == GetMaxDegreeID() ) {
			return nowID;
		}
		
		return (nowID + 1 );
	}
	
	// 次のランクまでに必要なクリア数
	public static int GetChallengeClearNumNextDegreeID()
	{
		int nowID = GetNowDegreeID();
		
		// At the top degree no further clears are needed, so 0 is returned before any lookup of a
		// next entry.
		if ( nowID == GetMaxDegreeID() ) {
			return 0;
		}
		
		int nextID = GetChallengeNumNextDegreeID();
		
		// Example: the next degree needs 12 clears and 7 are done, which gives 5.
		return GetFixedDegreeData( nextID ).requiredResult - GetChallengeClearNum();
	}

	// 練金学院チュートリアル期間
	public static bool IsInTutorialFlag()
	{
		CEventData ed = CGameData.GetEventData();
		// 練金学院アカデミー参加フラグONかつ1戦目未終了
		return (ed.GetFlag(21) && !ed.GetFlag(54) );
	}
	#endregion
	
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
//
// 練金スタイルリクエスト
//
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
	#region リクエスト
	// end time が無効
	public static bool IsEmptyEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData )
	{
		// A slot is empty when its appear time holds STimeStamp.INVALID_DATE_TIME.
		// DestroyEventCustomerAvailableData empties a slot by writing that value, and
		// UpdateEventCustomerData refills slots in this state.
		return (eventCustomerAvailableData.GetAppearDateTime() == STimeStamp.INVALID_DATE_TIME);
	}

	// リクエスト発注中
	public static bool IsRequestingEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData )
	{
		// Being non-empty is not enough here: the slot's deliver ID must also pass
		// IsEventDeliverIDValid. A slot filled without a matching request gets deliver ID 0 from
		// CreateEventCustomerData.
		return !IsEmptyEventCustomerAvailableData( eventCustomerAvailableData ) && IsEventDeliverIDValid( eventCustomerAvailableData.GetDeliverID() );
	}
	
	// リクエスト発注中(お客様がいない場合も発注っぽくみせる)
	public static bool IsRequestingWithEmptyEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData )
	{
		// Unlike the check above, this ignores the deliver ID, so a slot filled with no request
		// still counts as ordering and goes through the remaining-time logic.
		return !IsEmptyEventCustomerAvailableData( eventCustomerAvailableData );
	}

	// リクエストの残り時間を取得
	public static TimeSpan GetRemainTimeSpanEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData )
	{
		// Returns a TimeSpan of -1 tick as a sentinel for an empty slot or missing master data,
		// and the expiry passes treat any non-positive value as expired. A deliver term of 0 means
		// the request lasts until the event's endTime; any other term means it lasts that many
		// minutes from the appear time. Example: appeared at 10:00 with term 30, and now is 10:20,
		// which leaves 10 minutes.
		if( IsRequestingWithEmptyEventCustomerAvailableData( eventCustomerAvailableData ) ){
			var deliverData = CGameData.GetFixedEventDeliverData( eventCustomerAvailableData.GetDeliverID() );
			if( deliverData == null ){
				return new TimeSpan( -1 );
			}
			if( deliverData.term == 0 ){
				var eventCustomerData = CGameData.GetFixedEventCustomerData( eventCustomerAvailableData.GetEventCustomerID() );
				if( eventCustomerData == null ){
					return new TimeSpan( -1 );
				}
				var eventRequestData = CGameData.GetFixedEventRequestData( eventCustomerData.eventID );
				if( eventRequestData == null ){
					return new TimeSpan( -1 );
				}
				// endTime is parsed on every call, and the result turns negative once the current
				// time passes it.
				return STimeStamp.Parse( eventRequestData.endTime ) - CGameData.GetCurrentTime();
			} else {
				var term = new TimeSpan( 0, deliverData.term, 0 );
				return eventCustomerAvailableData.GetAppearDateTime() + term - CGameData.GetCurrentTime();
			}
		} else {
			return new TimeSpan( -1 );
		}
	}
	
	// 出来るか
	public static bool IsAchievableEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData )
	{
		// The request is achievable when at least requestedNumber spare containers qualify.
		// deliverData is read without a null check, so the slot's deliver ID must resolve to
		// master data.
		List<UInt64> eqipmentContainerIDList = GetQualifiedContainerIDListEventCustomerAvailableData( eventCustomerAvailableData );
		CFixedEventDeliverData deliverData = GetFixedEventDeliverData( eventCustomerAvailableData.GetDeliverID() );

		var isAchievable = (eqipmentContainerIDList.Count >= deliverData.requestedNumber);
		return isAchievable;
	}
	
	// 達成装備IDを取得
	public static List<UInt64> GetQualifiedContainerIDListEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData, bool isBasket = true )
	{
		// First gathers every container ID equipped by any valid character, skipping
		// UInt64.MaxValue (the value ClearContainerIndex writes for an empty slot), so that
		// equipped items can be excluded below.
		List<UInt64> equipmentContainerIDList = new List<UInt64>();
		CValiableDataMgr.CHARACTER.LIST.ForEach( delegate( CCharacterData data )
		{
			if ( data.IsValid() ) 
			{
				Array.ForEach( data.GetEquipmentContainerID(), delegate( UInt64 equipID )
				{
					if ( equipID != UInt64.MaxValue )
					{
						equipmentContainerIDList.Add( equipID );
					}
				});
			}
		});
		
		CFixedEventDeliverData deliverData = GetFixedEventDeliverData( eventCustomerAvailableData.GetDeliverID() );
		List<UInt64> enableEquipmentContainerIDList = new List<UInt64>();
		// A container is kept only if its item ID is valid and equals the requested item, it is
		// not a favorite, it is not equipped, it is not in the basket when isBasket is true, it
		// meets requestedQuality when that is above 0, and it carries requestedPropertyID in one
		// of its five property slots when that is above 0.
		for ( int n = 0 ; n < GetContainerDataNum() ; n++ )
		{
			CContainerData containerData = GetContainerDataFromListIndex( n );
			if ( ! CGameData.IsItemIDValid( containerData.GetItemID() ) )
			{
				continue;
			}
			
			if ( containerData.GetItemID() != deliverData.requestedItemID )
			{
				continue;
			}
			
			if ( containerData.IsFavorite() )
			{
				continue;
			}
			
			// 装備しているか
			if ( equipmentContainerIDList.Exists( delegate( UInt64 equipID )
				{
					return equipID == containerData.GetContainerID();
				}
				)
			)
			{
				continue;
			}
			
			// バスケットチェック
			if ( isBasket &&  CValiableDataMgr.BASKET.LIST.Exists( delegate(CBasketData basket){return basket.GetContainerID() == containerData.GetContainerID();}) )
			{
				continue;
			}
			
			// 質
			if ( deliverData.requestedQuality > 0 &&  containerData.GetLevel() < deliverData.requestedQuality )
			{
				continue;
			}
			
			// 特性
			if ( deliverData.requestedPropertyID > 0 )
			{
				bool	isForwardMatched = false;
				// All five property slots are scanned, and a match in any one of them is enough.
				// Example: requestedPropertyID 7 with properties [0,7,0,0,0] passes.
				for ( int n2 = 0 ; n2 < 5 ; n2++ )
				{
					if ( containerData.GetProperty( n2 ) == deliverData.requestedPropertyID )
					{
						isForwardMatched = true;
					}
				}
				if ( ! isForwardMatched )
				{
					continue;
				}
			}
			
			enableEquipmentContainerIDList.Add( containerData.GetContainerID() );
		}
		return enableEquipmentContainerIDList;
	}
	
	// 入手アイテムIDを取得
	public static int GetRewardEventDeliverIDEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData, int eventPoint )
	{
		List<int> 				deliverListIDList = new List<int>();
		CFixedEventDeliverData	deliverData = GetFixedEventDeliverData( eventCustomerAvailableData.GetDeliverID() );
		// Collects deliver entries from ID 1 upward that have non-zero probability, share the
		// current entry's customerID and have the exact same minEventPoint/maxEventPoint band. The
		// list keeps deliver-ID order.
		for ( int n = 1 ; n < GetFixedEventDeliverDataNum() ; n++ )
		{
			CFixedEventDeliverData	deliverData2 = GetFixedEventDeliverData( n );
			if ( deliverData2.probability == 0 )
			{
				continue;
			}
			
			if ( deliverData.customerID != deliverData2.customerID )
			{
				continue;
			}
			
			if ( deliverData.minEventPoint != deliverData2.minEventPoint || deliverData.maxEventPoint != deliverData2.maxEventPoint )
			{
				continue;
			}
			
			deliverListIDList.Add( n );
		}
		
		// An empty match list asserts and returns 0 as the no-reward value.
		if( deliverListIDList.Count == 0 ){
			Global.Assert( false );
			return 0;
		}
		
		// The event point's offset from the band minimum picks the entry, so the n-th collected
		// entry belongs to point minEventPoint+n. Example: minEventPoint 10 and eventPoint 12 pick
		// the third collected ID. An offset outside the list asserts and returns 0.
		int	index = eventPoint - deliverData.minEventPoint;
		if ( index < 0 || index >= deliverListIDList.Count )
		{
			Global.Assert( false );
			return 0;
		}
		return deliverListIDList[ index ];
	}
	
	// 表示可能数を取得
	public static int GetNumEnableEventCustomerAvailableData()
	{
		int act = 0;
		// Counts every non-empty slot, including slots filled without a request.
		for ( int i = 0 ; i < CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST.Count ; i++ )
		{
			CEventCustomerAvailableData data = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[ i ];
			Global.Assert( data != null );
			if ( IsEmptyEventCustomerAvailableData( data ) == true )
			{
				continue;
			}
			
			act++;
		}
		return act;
	}
	
	// 練金スタイルリクエストの情報を更新
	public static void UpdateEventCustomerData()
	{
		CFixedEventCustomerData	fixEventCustomerData;		// 注文表
		// One set per sameTimeEventNo (0 to 2) holds the customer IDs that already have an open
		// order in that group, so the same customer is not placed twice in one group. A
		// sameTimeEventNo outside 0..2 would index past the array.
		HashSet<int>[] requestOrgIDs = new HashSet<int>[3]{ new HashSet<int>(), new HashSet<int>(), new HashSet<int>() };	// 特定の注文のお客様集
		// IDs of slots free to be refilled in this pass. The first pass fills it in list order and
		// the second pass consumes it in that same order.
		List<int> 		EmptyIDs = new List<int>();					// 表示させる注文の枠
		
		// First pass. Empty slots are queued for refilling. Occupied slots are emptied and queued
		// when they are cleared, have expired, or belong to an event that is not among the
		// player's three last-deliver event IDs; each emptied slot also queues an E_EMPTY command.
		// Slots that survive record their customer in requestOrgIDs. A slot whose customer master
		// data is missing is left untouched.
		CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST.ForEach( delegate( CEventCustomerAvailableData data )
		{
			if( data.GetAppearDateTime() == STimeStamp.INVALID_DATE_TIME ){
				EmptyIDs.Add( (int)data.GetEventCustomerAvailableID() );
			} else {
				fixEventCustomerData = GetFixedEventCustomerData( data.GetEventCustomerID() );
				if( fixEventCustomerData != null ){
					// クリア
					if( data.GetClearDateTime() != STimeStamp.INVALID_DATE_TIME ){
						DestroyEventCustomerAvailableData( data );
						EmptyIDs.Add( (int)data.GetEventCustomerAvailableID() );
						customerCommandList.Add( new CCustomerCommandData( CUSTOMER_COMMAND.E_EMPTY, data ) );
					} else {
						// 時間で消滅
						TimeSpan	timeSpan = GetRemainTimeSpanEventCustomerAvailableData( data );
						// Ticks <= 0 covers both a term that has run out and the -1 tick sentinel
						// returned when master data is missing.
						if( timeSpan.Ticks <= 0 ){
							DestroyEventCustomerAvailableData( data );
							EmptyIDs.Add( (int)data.GetEventCustomerAvailableID() );
							customerCommandList.Add( new CCustomerCommandData( CUSTOMER_COMMAND.E_EMPTY, data ) );
						} else {
							// 進行中のイベントに絡んでいない注文客は消す
							bool	isTrue = false;
							for( int eventLevel=0; eventLevel<3; eventLevel++ ){
								if( GetPlayerData().GetLastDeliverEventID( eventLevel ) == fixEventCustomerData.eventID ){
									isTrue = true;
									break;
								}
							}
							if( !isTrue ){
								DestroyEventCustomerAvailableData( data );
								EmptyIDs.Add( (int)data.GetEventCustomerAvailableID() );
								customerCommandList.Add( new CCustomerCommandData( CUSTOMER_COMMAND.E_EMPTY, data ) );
							}else{
								// 特定の注文の依頼者情報を保存
								CFixedEventCustomerData	fixEventCustomerData2 = GetFixedEventCustomerData( data.GetEventCustomerID() );
								if( IsEventRequestIDValid(fixEventCustomerData2.eventID) ){
									CFixedEventRequestData fixEventRequestData = CGameData.GetFixedEventRequestData( fixEventCustomerData2.eventID );
									requestOrgIDs[fixEventRequestData.sameTimeEventNo].Add( (int)data.GetEventCustomerID() );
								}
							}
						}
					}
				}
			}
		});
		
		// 表示枠がいっぱい
		if( EmptyIDs.Count == 0 ){
			return;
		}
		
		int		emptyIndex = 0;
		// Second pass. Customer IDs are tried in ascending order, and each eligible one fills the
		// next queued slot until the slots run out. Eligible means a valid ID with its flag set, a
		// valid event, no open order in the same sameTimeEventNo group, an order count within
		// limits or a new day, an event among the player's three last-deliver events, and a met
		// unlock condition.
		for ( int i = 0 ; i < GetFixedEventCustomerDataNum() ; i++ )
		{
			// ID有効チェック
			if( !IsEventCustomerIDValid( i ) ){
				continue;
			}
			
			// 注文表
			fixEventCustomerData = GetFixedEventCustomerData( i );
			Global.Assert( fixEventCustomerData != null );
			
			// 優先度。FALSEはシナリオ発生。これはスルー
			if( !fixEventCustomerData.flag ){
				continue;
			}
			
			// 進行中のイヴェント
			if( !IsEventRequestIDValid( fixEventCustomerData.eventID ) ){
				continue;
			}
			
			// イヴェントの情報
			CFixedEventRequestData fixEventRequestData = GetFixedEventRequestData( fixEventCustomerData.eventID );
			Global.Assert( fixEventRequestData != null, "Not FixedEventRequestData : eventID = "+fixEventCustomerData.eventID );
			
			// その特定の注文を発注しているかどうかのチェック
			if( requestOrgIDs[ fixEventRequestData.sameTimeEventNo ].Contains( i ) ){
				continue;
			}
			
			// 指定回発注したかどうか
			if( CValiableDataMgr.EVENT_CUSTOMER.LIST[ i ].GetDeliverCount() > fixEventCustomerData.times ){
				// 指定回数を超えていても、日付が変わっていたら発注できる
				int	nowDay	= GetCurrentTime().Day;
				int	lastDay = CValiableDataMgr.EVENT_CUSTOMER.LIST[ i ].GetLastDeliverDate().Day;
				if( lastDay == nowDay ){
					continue;
				}
				// 日付が変わっていたので回数リセット
				CValiableDataMgr.EVENT_CUSTOMER.LIST[ i ].SetDeliverTime( 0 );
				CValiableDataMgr.EVENT_CUSTOMER.LIST[ i ].SetLastDeliverDate( GetCurrentTime() );
			}

			// 進行中のイヴェントにからんでいるか
			bool	isTrue = false;
			for( int eventLevel=0; eventLevel<3; eventLevel++ ){
				if( GetPlayerData().GetLastDeliverEventID( eventLevel ) == fixEventCustomerData.eventID ){
					isTrue = true;
					break;
				}
			}
			if( !isTrue ){
				continue;
			}
			
			// 解除条件
			if( fixEventCustomerData.unlockCondition == UNLOCK_CONDITION.NONE ){
				// 無条件
			} else if( fixEventCustomerData.unlockCondition == UNLOCK_CONDITION.QUEST ){
				CQuestData	quest = CGameData.GetQuestData( fixEventCustomerData.unlockConditionTargetValue );
				if( quest == null || quest.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED ){
					
					continue;
				}
			} else {
				Global.Assert( false );
			}

			// The slot is filled before the group set and the order count are updated.
			// CreateEventCustomerData may still leave it as an empty-request slot when no deliver
			// entry matches.
			CreateEventCustomerData( EmptyIDs[ emptyIndex ], i );
			
			requestOrgIDs[fixEventRequestData.sameTimeEventNo].Add( i );
			
			CEventCustomerData	eventCustomerData = CValiableDataMgr.EVENT_CUSTOMER.LIST[ i ];
			Global.Assert( eventCustomerData != null );

			// Each placement raises the order count that the times check above reads, stored
			// through a byte cast.
			eventCustomerData.SetDeliverTime((byte)( eventCustomerData.GetDeliverCount() + 1 ));
			
			// Stops once every queued slot has been filled; any remaining eligible customers wait
			// for a later call.
			if( ++emptyIndex >= EmptyIDs.Count ){
				break;
			}
		}
	}
	
	// 練金スタイルリクエストを消滅
	public static void DestroyEventCustomerAvailableData( CEventCustomerAvailableData eventCustomerAvailableData )
	{
		// Emptying only resets the appear time. Deliver ID, customer ID and clear time keep their
		// values until CreateEventCustomerData overwrites them.
		eventCustomerAvailableData.SetAppearDateTime( STimeStamp.INVALID_DATE_TIME );
	}
	/// <summary>
	/// Fills both lists in parallel with matching deliver entries and their IDs, starting at ID 1,
	/// and returns the summed probability. Pass 0 takes entries dedicated to this customer ID. Only
	/// if that total is 0 does pass 1 take general entries with customerID 0 or less. Entries with
	/// a startQuestID need that quest cleared, and entries with an endQuestID need it not cleared.
	/// The lists are not cleared between passes, so zero-weight pass-0 entries stay in them.
	/// </summary>
	public static int GetTargetEventDeliverList( ref List<CFixedEventDeliverData> targetEventDeliverList, ref List<int> targetEventDeliverIDList, int fixEventCustomerDataID, CFixedEventCustomerData fixEventCustomerData, int targetEventPoint )
	{
		// 専用リクエスト、なければ通常リクエストから検索
		for( int i=0; i<2; i++ ){
			int		totalProbability = 0;
			for ( int n = 1 ; n < GetFixedEventDeliverDataNum() ; n++ )
			{
				CFixedEventDeliverData	deliverData = GetFixedEventDeliverData( n );
				
				if( i == 0 ){
					// シナリオ発生はスルー
					if ( deliverData.customerID != fixEventCustomerDataID )
					{
						continue;
					}
				}else{
					// 通常発生はスルー
					if ( deliverData.customerID > 0 ){
						continue;
					}
				}

				// ポインとが違ったらスルー
				if( targetEventPoint < deliverData.minEventPoint || targetEventPoint >= deliverData.maxEventPoint ){
					continue;
				}
				
				// クリア条件
				if( deliverData.startQuestID > 0 ){
					CQuestData	quest = CGameData.GetQuestData( deliverData.startQuestID );
					if( quest == null || quest.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED ){
						// クリアしていないのでスルー
						continue;
					}
				}

				// 非表示条件
				if( deliverData.endQuestID > 0 ){
					CQuestData	quest = CGameData.GetQuestData( deliverData.endQuestID );
					if( quest != null && quest.GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED ){
						// 非表示条件を満たしたのでスルー
						continue;
					}
				}

				totalProbability += deliverData.probability;
				targetEventDeliverList.Add( deliverData );
				targetEventDeliverIDList.Add( n );
			}
			
			// ポイントに一致しているデータあり
			if( totalProbability > 0 ){
				return totalProbability;
			}
		}
		return 0;
	}
	
	// 練金スタイルリクエストを作成
	public static void CreateEventCustomerData( int eventCustomerAvailableDataID, int fixEventCustomerDataID )
	{
		// The slot index and customer ID must resolve to data, and the asserts report when they do
		// not. The customer ID is stored through a byte cast.
		CEventCustomerAvailableData	eventCustomerAvailableData = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[ eventCustomerAvailableDataID ];
		Global.Assert( eventCustomerAvailableData != null );
		CFixedEventCustomerData		fixEventCustomerData	= GetFixedEventCustomerData( fixEventCustomerDataID );
		Global.Assert( fixEventCustomerData != null );
		CFixedEventRequestData		fixEventRequestData	= GetFixedEventRequestData( fixEventCustomerData.eventID );
		Global.Assert( fixEventRequestData != null );
		
		eventCustomerAvailableData.SetEventCustomerID( (byte)fixEventCustomerDataID );
		
		int	targetCharacterID = fixEventCustomerData.characterID;
		CCharacterData	character = GetCharacterData( targetCharacterID );

		List<int> 	targetEventDeliverIDList		= new List<int>();
		List<CFixedEventDeliverData>	targetEventDeliverList			= new List<CFixedEventDeliverData>();
		// The customer's character supplies the event point for this event's sameTimeEventNo
		// group, and that point selects the deliver entries.
		int		eventPoint = character.GetEventPoint(fixEventRequestData.sameTimeEventNo);
		var num = GetTargetEventDeliverList( ref targetEventDeliverList, ref targetEventDeliverIDList, fixEventCustomerDataID, fixEventCustomerData, eventPoint );
		
		// With no matching request, the slot is still made visible with deliver ID 0 and a queued
		// E_EMPTY_REQUEST command.
		if( num == 0 ){
			// リクエストがない
			eventCustomerAvailableData.SetAppearDateTime( GetCurrentTime() );
			eventCustomerAvailableData.SetClearDateTime( STimeStamp.INVALID_DATE_TIME);
			eventCustomerAvailableData.SetDeliverID( 0 );
			
			customerCommandList.Add( new CCustomerCommandData( CUSTOMER_COMMAND.E_EMPTY_REQUEST, eventCustomerAvailableData ) );
		} else {
			// リクエスト発生
			int probability = Global.Rand( num );
			int total = 0;
			for ( int n = 0 ; n < targetEventDeliverList.Count ; n++ )
			{
				total += targetEventDeliverList[ n ].probability;
				if ( probability < total )
				{
					CCustomerCommandData	data = new CCustomerCommandData( CUSTOMER_COMMAND.E_REQUEST, eventCustomerAvailableData );
					// List.Contains uses CCustomerCommandData's equality. If a matching E_REQUEST
					// for this slot is already queued, a warning is raised and the slot is left
					// unchanged.
					if( customerCommandList.Contains( data ) ){
						// 二重発注
						Global.Warn();
						break;
					}
					customerCommandList.Add( data );

					eventCustomerAvailableData.SetAppearDateTime( GetCurrentTime() );
					eventCustomerAvailableData.SetClearDateTime( STimeStamp.INVALID_DATE_TIME );
					eventCustomerAvailableData.SetDeliverID( (ushort)targetEventDeliverIDList[ n ] );

					break;
				}
			}
		}
	}
	
	// 練金スタイルリクエストが失効していないかをチェック
	public static void CheckEventCustomerData()
	{
		// A lighter expiry pass than UpdateEventCustomerData: it only empties timed-out slots and
		// queues no commands and no refills.
		CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST.ForEach( delegate( CEventCustomerAvailableData data )
		{
			// 残り時間
			if( IsRequestingWithEmptyEventCustomerAvailableData(data) ){
				var span = GetRemainTimeSpanEventCustomerAvailableData( data );
				if( span.Ticks <= 0 ){
					DestroyEventCustomerAvailableData( data );
				}
			}
		});
	}

#endregion

/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
//
// パーティ・装備
//
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////
	#region パーティ・装備

	// 現在のパーティのキャラクターIDを取得(フレンド枠含む)
	public static int GetActivePartyCharacterID( CPartyData.MEMBER memberIndex )
	{
		// A member index that passes the virtual check but not the real one is the friend slot,
		// answered from GetFriendCharacterData. Real indices read the current party chosen by the
		// player's party ID.
		if( !CPartyData.IsVirtualMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return 0;
		}
		
		if( CPartyData.IsMemberIndexValid( memberIndex ) ){
			int			partyID = GetPlayerData().GetPartyID();
			CPartyData	partyData = GetPartyData( partyID );
			if( partyData == null ){
				Global.Assert( false );
				return 0;
			}
			return partyData.GetMember( memberIndex );
		}
		
		// フレンド
		return GetFriendCharacterData().GetCharacterID();
	}

	// 現在のパーティのキャラクターIDを設定(フレンド枠含む)
	public static void SetActivePartyCharacterID( CPartyData.MEMBER memberIndex, int characterID )
	{
		if( !CPartyData.IsVirtualMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return;
		}
		if( !IsCharacterIDValid( characterID ) ){
			Global.Assert( false );
			return;
		}
		
		if( CPartyData.IsMemberIndexValid( memberIndex ) ){
			int			partyID = GetPlayerData().GetPartyID();
			CPartyData	partyData = GetPartyData( partyID );
			if( partyData == null ){
				Global.Assert( false );
				return;
			}
			// The character ID is cast to byte for storage in the party.
			partyData.SetMember( (byte)characterID, memberIndex );
		} else {
			// フレンド
			GetFriendCharacterData().SetCharacterID( characterID );
		}
	}

	// 現在のパーティのキャラクターIDをクリア(フレンド枠含む)
	public static void ClearActivePartyCharacterID( CPartyData.MEMBER memberIndex )
	{
		if( !CPartyData.IsVirtualMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return;
		}
		
		if( CPartyData.IsMemberIndexValid( memberIndex ) ){
			int			partyID = GetPlayerData().GetPartyID();
			CPartyData	partyData = GetPartyData( partyID );
			if( partyData == null ){
				Global.Assert( false );
				return;
			}
			// Member ID 0 is written here to mark the party slot as empty.
			partyData.SetMember( 0, memberIndex );
		} else {
			// フレンド
			GetFriendCharacterData().ClearCharacterID();
		}
	}

	// 現在のパーティメンバーの装備コンテナIDを取得
	public static UInt64 GetActivePartyEquipmentContainerIndex( CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex )
	{
		// Only real party slots are accepted here; the friend slot fails this check.
		// UInt64.MaxValue is the no-container value, the same one ClearContainerIndex writes.
		if( !CPartyData.IsMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return UInt64.MaxValue;
		}
		
		int				characterID = GetActivePartyCharacterID( memberIndex );
		CCharacterData	character = GetCharacterData( characterID );
		if( character == null ){
			return UInt64.MaxValue;
		}
		return character.GetEquipmentContainerID( equipmentIndex );
	}

	// 現在のパーティメンバーの装備コンテナIDを設定
	public static void SetActivePartyEquipmentContainerIndex( CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex, UInt64 containerIndex )
	{
		if( !CPartyData.IsMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return;
		}
		
		int				characterID = GetActivePartyCharacterID( memberIndex );
		CCharacterData	character = GetCharacterData( characterID );
		if( character == null ){
			Global.Assert( false );
			return;
		}
		character.SetEquipmentContainerID( containerIndex, equipmentIndex );
	}

	// 現在のパーティメンバーの装備を外す
	public static void ClearContainerIndex( CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex )
	{
		if( !CPartyData.IsMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return;
		}
		
		int				characterID = GetActivePartyCharacterID( memberIndex );
		CCharacterData	character = GetCharacterData( characterID );
		if( character == null ){
			Global.Assert( false );
			return;
		}
		character.SetEquipmentContainerID( UInt64.MaxValue, equipmentIndex );
	}

	// キャラクターの装備コンテナIDを取得
	public static UInt64 GetEquipmentContainerID( int characterID, CCharacterData.EQUIPMENT equipmentIndex )
	{
		CCharacterData	character = GetCharacterData( characterID );
		if( character == null ){
			Global.Assert( false );
			return UInt64.MaxValue;
		}
		return character.GetEquipmentContainerID( equipmentIndex );
	}

	// キャラクターの装備アイテムIDを取得
	public static int GetEquipmentItemID( int characterID, CCharacterData.EQUIPMENT equipmentIndex )
	{
		CCharacterData	character = GetCharacterData( characterID );
		if( character == null ){
			Global.Assert( false );
			return 0;
		}
		
		UInt64	containerID = character.GetEquipmentContainerID( equipmentIndex );
		// An unset or invalid container ID returns item 0 without an assert; only a valid ID with
		// no container data asserts.
		if( !CValiableDataMgr.IsValidContainerID( containerID ) ){
			return 0;
		}
		
		CContainerData	containerData = GetContainerData( containerID );
		if( containerData == null ){
			Global.Assert( false );
			return 0;
		}
		return containerData.GetItemID();
	}

	// パーティメンバーの装備アイテムIDを取得(フレンド枠含む)
	public static int GetEquipmentItemID( CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex )
	{
		if( !CPartyData.IsVirtualMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return 0;
		}
		
		CContainerData	containerData = null;
		// Real members go through their container ID, while the friend's equipment comes as
		// container data directly from GetFriendCharacterData.
		if( CPartyData.IsMemberIndexValid( memberIndex ) ){
			UInt64	containerID = GetActivePartyEquipmentContainerIndex( memberIndex, equipmentIndex );
			if( !CValiableDataMgr.IsValidContainerID( containerID ) ){
				return 0;
			}
			containerData = GetContainerData( containerID );
		} else {
			// フレンド
			containerData = GetFriendCharacterData().GetEquipmentItem( equipmentIndex );
		}
		
		if( containerData == null ){
			Global.Assert( false );
			return 0;
		}
		return containerData.GetItemID();
	}

	// 装備の品質を考慮した値を計算
	private static int ConsiderEquipmentLevel( int rank, int level, int minValue, int maxValue )
	{
		// Scales linearly between minValue and maxValue by level over the rank's maxLevel, in
		// integer math with the multiplication done before the division. Example: min 10, max 50,
		// level 3 and maxLevel 10 give 10 + 40*3/10 = 22. Missing rank data or a non-positive
		// maxLevel falls back to minValue.
		CFixedItemRankData	rankData = GetFixedItemRankData( rank );
		if( rankData == null ){
			Global.Assert( false );
			return minValue;
		}
		
		int	maxLevel = rankData.maxLevel;
		if( maxLevel <= 0 ){
			Global.Assert( false );
			return minValue;
		}
		return minValue + ( maxValue - minValue ) * level / maxLevel;
	}

	// 装備のHPを取得
	public static int GetEquipmentHP( CContainerData containerData )
	{
		if( containerData == null ){
			Global.Assert( false );
			return 0;
		}
		
		int				itemID = containerData.GetItemID();
		CFixedItemData	itemData = GetFixedItemData( itemID );
		if( itemData == null ){
			return 0;
		}
		
		// The base HP scales with container level, and property bonuses are added on top.
		int	hp = ConsiderEquipmentLevel( itemData.rank, containerData.GetLevel(), itemData.hpMin, itemData.hpMax );
		
		// 特性による補正
		Action<CFixedPropertyData>	addProperty = delegate( CFixedPropertyData propertyData )
		{
			if( propertyData == null ){
				return;
			}
			for( int effectIndex = 0 ; effectIndex < 2 ; effectIndex++ ){
				CFixedPropertyData.PROPERTY_CATEGORY	category = propertyData.arrayEffect[ effectIndex ].category;
				if( !CFixedPropertyData.IsPropertyCategoryIDValid( category ) ){
					continue;
				}
				if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER ){
					if( propertyData.arrayEffect[ effectIndex ].param1 == 1 ){
						hp += propertyData.arrayEffect[ effectIndex ].param2;
					}
				} else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_ALL_PARAMETER ){
					// HPには加算しない
				}
			}
		};
		
		// Bonuses come from the container's five property slots plus the item's four fixed
		// equipment properties. A property ID with no data yields null, which the delegate skips.
		for( int n = 0 ; n < 5 ; n++ ){
			int					propertyID = containerData.GetProperty( n );
			CFixedPropertyData	propertyData = GetFixedPropertyData( propertyID );
			addProperty( propertyData );
		}
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty1() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty2() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty3() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty4() ) );
		return hp;
	}

	/// <summary>
	/// Unset or invalid container IDs give 0 without an assert.
	/// </summary>
	public static int GetEquipmentHP( UInt64 containerIndex )
	{
		if( !CValiableDataMgr.IsValidContainerID( containerIndex ) ){
			return 0;
		}
		return GetEquipmentHP( GetContainerData( containerIndex ) );
	}

	public static int GetEquipmentHP( int characterID, CCharacterData.EQUIPMENT equipmentIndex )
	{
		CCharacterData	character = GetCharacterData( characterID );
		if( character == null ){
			Global.Assert( false );
			return 0;
		}
		
		UInt64	containerID = character.GetEquipmentContainerID( equipmentIndex );
		if( !CValiableDataMgr.IsValidContainerID( containerID ) ){
			return 0;
		}
		return GetEquipmentHP( containerID );
	}

	/// <summary>
	/// Same member resolution as GetEquipmentItemID: real members go through their container ID,
	/// and the friend slot uses the friend's container data.
	/// </summary>
	public static int GetEquipmentHP( CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex )
	{
		if( !CPartyData.IsVirtualMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return 0;
		}
		
		CContainerData	containerData = null;
		if( CPartyData.IsMemberIndexValid( memberIndex ) ){
			UInt64	containerID = GetActivePartyEquipmentContainerIndex( memberIndex, equipmentIndex );
			if( !CValiableDataMgr.IsValidContainerID( containerID ) ){
				return 0;
			}
			containerData = GetContainerData( containerID );
		} else {
			// フレンド
			containerData = GetFriendCharacterData().GetEquipmentItem( equipmentIndex );
		}
		
		if( containerData == null ){
			Global.Assert( false );
			return 0;
		}
		return GetEquipmentHP( containerData );
	}

	// 装備の攻撃力を取得
	public static int GetEquipmentAttack( CContainerData containerData )
	{
		if( containerData == null ){
			Global.Assert( false );
			return 0;
		}
		
		int				itemID = containerData.GetItemID();
		CFixedItemData	itemData = GetFixedItemData( itemID );
		if( itemData == null ){
			return 0;
		}
		
		// Attack follows the same path as HP: a level-scaled base followed by property bonuses.
		int	attack = ConsiderEquipmentLevel( itemData.rank, containerData.GetLevel(), itemData.attackMin, itemData.attackMax );
		
		// 特性による補正
		Action<CFixedPropertyData>	addProperty = delegate( CFixedPropertyData propertyData )
		{
			if( propertyData == null ){
				return;
			}
			for( int effectIndex = 0 ; effectIndex < 2 ; effectIndex++ ){
				CFixedPropertyData.PROPERTY_CATEGORY	category = propertyData.arrayEffect[ effectIndex ].category;
				if( !CFixedPropertyData.IsPropertyCategoryIDValid( category ) ){
					continue;
				}
				if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER ){
					// For CHANGE_PARAMETER, param1 equal to 2 selects attack. CHANGE_ALL_PARAMETER
					// effects also add their param1 to attack.
					if( propertyData.arrayEffect[ effectIndex ].param1 == 2 ){
						attack += propertyData.arrayEffect[ effectIndex ].param2;
					}
				} else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_ALL_PARAMETER ){
					attack += propertyData.arrayEffect[ effectIndex ].param1;
				}
			}
		};
		
		for( int n = 0 ; n < 5 ; n++ ){
			int					propertyID = containerData.GetProperty( n );
			CFixedPropertyData	propertyData = GetFixedPropertyData( propertyID );
			addProperty( propertyData );
		}
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty1() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty2() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty3() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty4() ) );
		return attack;
	}

	public static int GetEquipmentAttack( UInt64 containerIndex )
	{
		if( !CValiableDataMgr.IsValidContainerID( containerIndex ) ){
			return 0;
		}
		return GetEquipmentAttack( GetContainerData( containerIndex ) );
	}

	public static int GetEquipmentAttack( int characterID, CCharacterData.EQUIPMENT equipmentIndex )
	{
		CCharacterData	character = GetCharacterData( characterID );
		if( character == null ){
			Global.Assert( false );
			return 0;
		}
		
		UInt64	containerID = character.GetEquipmentContainerID( equipmentIndex );
		// The container ID goes straight to the UInt64 overload, whose validity check returns 0
		// for an empty slot.
		return GetEquipmentAttack( containerID );
	}

	public static int GetEquipmentAttack( CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex )
	{
		if( !CPartyData.IsVirtualMemberIndexValid( memberIndex ) ){
			Global.Assert( false );
			return 0;
		}
		
		CContainerData	containerData = null;
		if( CPartyData.IsMemberIndexValid( memberIndex ) ){
			UInt64	containerID = GetActivePartyEquipmentContainerIndex( memberIndex, equipmentIndex );
			if( !CValiableDataMgr.IsValidContainerID( containerID ) ){
				return 0;
			}
			containerData = GetContainerData( containerID );
		} else {
			// フレンド
			containerData = GetFriendCharacterData().GetEquipmentItem( equipmentIndex );
		}
		
		if( containerData == null ){
			Global.Assert( false );
			return 0;
		}
		return GetEquipmentAttack( containerData );
	}

	// 装備の防御力を取得
	public static int GetEquipmentDefense( CContainerData containerData )
	{
		if( containerData == null ){
			Global.Assert( false );
			return 0;
		}
		
		int				itemID = containerData.GetItemID();
		CFixedItemData	itemData = GetFixedItemData( itemID );
		if( itemData == null ){
			return 0;
		}
		
		// Defense uses the same level-scaled base and property-bonus path as HP and attack.
		int	defense = ConsiderEquipmentLevel( itemData.rank, containerData.GetLevel(), itemData.defenseMin, itemData.defenseMax );
		
		// 特性による補正
		Action<CFixedPropertyData>	addProperty = delegate( CFixedPropertyData propertyData )
		{
			if( propertyData == null ){
				return;
			}
			for( int effectIndex = 0 ; effectIndex < 2 ; effectIndex++ ){
				CFixedPropertyData.PROPERTY_CATEGORY	category = propertyData.arrayEffect[ effectIndex ].category;
				if( !CFixedPropertyData.IsPropertyCategoryIDValid( category ) ){
					continue;
				}
				if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER ){
					// For CHANGE_PARAMETER, param1 equal to 3 selects defense.
					// CHANGE_ALL_PARAMETER effects also add their param1 to defense.
					if( propertyData.arrayEffect[ effectIndex ].param1 == 3 ){
						defense += propertyData.arrayEffect[ effectIndex ].param2;
					}
				} else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_ALL_PARAMETER ){
					defense += propertyData.arrayEffect[ effectIndex ].param1;
				}
			}
		};
		
		for( int n = 0 ; n < 5 ; n++ ){
			int					propertyID = containerData.GetProperty( n );
			CFixedPropertyData	propertyData = GetFixedPropertyData( propertyID );
			addProperty( propertyData );
		}
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty1() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty2() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty3() ) );
		addProperty( GetFixedPropertyData( itemData.GetEquipmentProperty4() ) );
		return defense;
	}

	public static int GetEquipmentDefense( UInt64 containerIndex )
	{
		// Unset or invalid container IDs give 0 without an assert.
		if( !CValiableDataMgr.IsValidContainerID( containerIndex ) ){
			return 0;
		}
		return GetEquipmentDefense( GetContainerData( containerIndex ) );
	}

	#endregion
	
}
