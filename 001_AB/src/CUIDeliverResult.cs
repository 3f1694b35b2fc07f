/*
 * Builds the result window for a finished delivery, either an event one or a normal one, and then
 * applies its rewards. Create looks up the reward and the character through CGameData. It composes
 * the reward text and the character's speech, shows a half-transparent screen mask, and only then
 * consumes the handed-in containers. After that it grants items, currency, tickets and a quest
 * unlock, and records the clear. InitSub must run before Create because Create writes to the
 * texture and labels InitSub caches. DestroySub turns the mask back off.
 */
using UnityEngine;

public class CUIDeliverResult : CUIParts
{
	/// <summary>
	/// Input for Create: the event flag, the delivery id, the ids of the containers the player
	/// handed in, and a list that Create clears and refills with the reward containers it makes.
	/// </summary>
	public class Description
	{
		public int deriverId = -1;
		/// <summary>
		/// The event path indexes CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST with deriverId,
		/// while the normal path passes deriverId to GetCustomerAvailableData.
		/// </summary>
		public bool isDeriverEvent;
		public System.Collections.Generic.List<ulong> selectedItem;
		public System.Collections.Generic.List<CContainerData> rewContainerList;

		public Description(bool isEvent, int id, System.Collections.Generic.List<ulong> selectedItem, System.Collections.Generic.List<CContainerData> rewContainerList)
		{
			this.isDeriverEvent = isEvent;
			this.deriverId = id;
			this.selectedItem = selectedItem;
			this.rewContainerList = rewContainerList;
		}
	}

	private UITexture	texStlChara;
	private UILabel		lblLblSpeak;
	private UILabel		lblLblMsg;

	private bool		isDeliverEvent;					// キャラの表情切り替え用に

	public CUIDeliverResult () {}

	/// <summary>
	/// Clicks are not handled here; Create registers the part with CUIOnClick under DELIVER_RESULT
	/// with userId 0.
	/// </summary>
	public override void OnClick (int userID)
	{
		return;
	}

	public override void InitSub ()
	{
		base.InitSub();
		this.texStlChara = uiParts.transform.FindChild( "StlChara" ).GetComponent<UITexture>();		
		this.lblLblSpeak = uiParts.transform.FindChild( "LblSpeak" ).GetComponent<UILabel>();
		// Child paths are relative to the part's root, and the message label is one level down,
		// under SprWindow.
		this.lblLblMsg	 = uiParts.transform.FindChild( "SprWindow/LblMsg").GetComponent<UILabel>();
	}

	protected override void DestroySub ()
	{
		base.DestroySub();
		// Pairs with the SetActive(true) in Create so the dimming mask does not outlive this
		// window.
		CUIScreenMask.SetActive( false );
	}

	public override void ExecuteAnimIn ()
	{
		SetAnimationSlideRight( true, uiParts );
	}
	public override void ExecuteAnimOut ()
	{
		SetAnimationSlideRight( false, uiParts );
	}

	/// <summary>
	/// 経理の結果画面
	/// </summary>
	public virtual void Create( Description description )
	{
		isDeliverEvent = description.isDeriverEvent;
		int characterId = 0;				// 演出中のキャラのID
		bool isNotCharacterId = false;		// キャラを持たない場合
		CGameData.REWARD_CATEGORY rewardCategory = CGameData.REWARD_CATEGORY.NONE;		// 報酬の種類

		uint rewardNum = 0;			// 報酬の量

		int rewardID = 0;
		int rewardCompanionship = 0;		// 報酬の好感度加算値
		int rewardEventPoint = 0;			// 報酬のイベントポイント

		if( isDeliverEvent )
		{
			// イベント経理だったら
			CEventCustomerAvailableData eventCustomerAvailableData = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[description.deriverId];
			// On the event path, the deliver row is chosen from the character's event point for
			// this request's sameTimeEventNo, read before this delivery's points are added, so the
			// reward depends on prior progress.
			CFixedEventCustomerData fixedEventCustomerData = CGameData.GetFixedEventCustomerData( eventCustomerAvailableData.GetEventCustomerID() );
			CFixedEventRequestData	fixedEventRequestData = CGameData.GetFixedEventRequestData( fixedEventCustomerData.eventID );
			CCharacterData			eventCharacterData = CGameData.GetCharacterData( fixedEventCustomerData.characterID );
			characterId = fixedEventCustomerData.characterID;
			int rewardDeliverId = CGameData.GetRewardEventDeliverIDEventCustomerAvailableData( eventCustomerAvailableData, eventCharacterData.GetEventPoint( fixedEventRequestData.sameTimeEventNo ) );
			CFixedEventDeliverData fixedDeliverData = CGameData.GetFixedEventDeliverData( rewardDeliverId );
			rewardCategory = fixedDeliverData.rewardCategory;
			rewardNum = (uint)fixedDeliverData.rewardNumber;
			rewardID = fixedDeliverData.rewardID;
		}
		else
		{
			// 通常偉の経理だったら
			CCustomerAvailableData	customerAvailableData = CGameData.GetCustomerAvailableData( description.deriverId );
			CFixedCustomerData		fixedCustomerData = CGameData.GetFixedCustomerData( customerAvailableData.GetCustomerID() );
			CFixedDeliverData		fixedDeliverData = CGameData.GetFixedDeliverData( customerAvailableData.GetDeliverID() );
			characterId = fixedCustomerData.characterID;
			// A customer without a valid character falls back to id 10 for voice, data and image,
			// and isNotCharacterId later suppresses the companionship gain.
			isNotCharacterId = !CGameData.IsCharacterIDValid( characterId );
			if( isNotCharacterId )
			{
				characterId = 10;
			}
			rewardCategory = fixedDeliverData.rewardCategory;
			rewardNum = (uint)fixedDeliverData.rewardNumber;
			rewardID = fixedDeliverData.rewardID;
			rewardCompanionship = fixedDeliverData.rewardCompanionship;
		}

		// 演出
		VOICE_ID[] arrayVoices = new VOICE_ID[]
		{
			VOICE_ID.RESIDENT_NUM,		// ナパ
			VOICE_ID.RESIDENT_NUM,		// ポポチャン
			VOICE_ID.RESIDENT_16,		// アイス
			VOICE_ID.RESIDENT_17,		// きーちゃん
			VOICE_ID.RESIDENT_18,		// ピーコ
			VOICE_ID.RESIDENT_19,		// ハーオー
			VOICE_ID.RESIDENT_20,		// フレル
			VOICE_ID.RESIDENT_21,		// マリリン
			VOICE_ID.RESIDENT_22,		// リエム
			VOICE_ID.RESIDENT_23,		// ロロロ
			VOICE_ID.RESIDENT_24,		// レナ
			VOICE_ID.RESIDENT_25,		// ダラディ
			VOICE_ID.RESIDENT_NUM,		// リステア
			VOICE_ID.RESIDENT_NUM,		// フランクリン
			VOICE_ID.RESIDENT_NUM,		// ヤンチャ
			VOICE_ID.RESIDENT_NUM,		// 少年
			VOICE_ID.RESIDENT_NUM,		// 令嬢
			VOICE_ID.RESIDENT_NUM,		// 医師
			VOICE_ID.RESIDENT_NUM,		// 執事
			VOICE_ID.RESIDENT_NUM,		// シロ
			VOICE_ID.RESIDENT_NUM,		// ジュン
			VOICE_ID.RESIDENT_NUM,		// 君
			VOICE_ID.RESIDENT_NUM,		// クロ
			VOICE_ID.RESIDENT_NUM,		// 王子
			VOICE_ID.RESIDENT_NUM,		// クロウ
			VOICE_ID.RESIDENT_26,		// 響
			VOICE_ID.RESIDENT_27,		// ALICE
			VOICE_ID.RESIDENT_28		// 八雲
		};
		// A voice plays only on normal deliveries, and only when the id falls inside the table and
		// its entry is not RESIDENT_NUM; for example id 2 plays RESIDENT_16, while id 0 plays
		// nothing.
		if( characterId < arrayVoices.Length && arrayVoices[characterId] != VOICE_ID.RESIDENT_NUM && !isDeliverEvent )
		{
			// 基本的にいつもの偉の声を再生
			CSoundManager.Instance.PlayVoice( arrayVoices[characterId] );
		}

		CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( characterId );
		CCharacterData characterData = CGameData.GetCharacterData( characterId );

		// 経理の結果レベルの最大値から、表情を決める
		int 	resultlevel = 0;
		
		// resultlevel becomes the highest GetLevel among the handed-in containers, and it stays 0
		// when none were selected.
		for (int index = 0; index < description.selectedItem.Count; index++) 
		{
			ulong	selectContainerID = description.selectedItem[index];
			CContainerData containerData	= CGameData.GetContainerData( selectContainerID );
			if( containerData.GetLevel() > resultlevel )
			{
				resultlevel = containerData.GetLevel();
			}
		}
		
		// Only the normal path compares resultlevel with these two thresholds, and it checks
		// VERY_GOOD_SCORE first.
		int	VERY_GOOD_SCORE		= CGameData.GetFixedParameterData(40).intValue;			// 最高
		int	GOOD_SCORE			= CGameData.GetFixedParameterData(39).intValue;			// 良い


		// Holds the reward line followed by a newline, then an optional companionship or
		// event-point line.
		System.Text.StringBuilder	sbMarkup = new System.Text.StringBuilder();
		System.Collections.Generic.List< int >	rewardItemList = new System.Collections.Generic.List< int >();
		uint	rewardMoney		= 0;
		uint	rewardJewelry	= 0;
		uint	rewardGP		= 0;
		int		rewardQuestNo	= 0;

		ushort  rewardLotteryTicket = 0;
		ushort  rewardLPTicket      = 0;

		// Exactly one category is turned into a pending amount here, and the grant happens further
		// down. An unhandled category only warns and leaves every amount at 0.
		if( rewardCategory == CGameData.REWARD_CATEGORY.MONEY )
		{
			// 金額報酬
			rewardMoney = rewardNum;
			CMessageManager.SetNumber( (int)rewardMoney );
			sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_GAMEMONEYGET, FONT_COLOR.NONE, true ) );
		}
		else if( rewardCategory == CGameData.REWARD_CATEGORY.GEM )
		{
			// 宝石報酬
			rewardJewelry	= rewardNum;
			CMessageManager.SetNumber( (int)rewardJewelry );
			sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_VIRTUALMONEYGET, FONT_COLOR.NONE, true ) );
		}
		else if( rewardCategory == CGameData.REWARD_CATEGORY.GP )
		{
			// GP
			rewardGP	= rewardNum;
			CMessageManager.SetNumber( (int)rewardGP );
			sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_LOTTERYPOINTGET, FONT_COLOR.NONE, true ) );
		}
		else if( rewardCategory == CGameData.REWARD_CATEGORY.ITEM )
		{
			// アイテム
			CFixedRewardData re = CGameData.GetFixedRewardData( rewardID );
			int	rewardItemId = re.regularItemID;
			// An ITEM reward with rewardNumber 3 queues the same regular item id three times, and
			// one container is created later for each entry.
			for( int index = 0; index < rewardNum; index++ )
			{
				rewardItemList.Add( rewardItemId );
			}
			CMessageManager.SetItem((ushort)rewardItemId,0,0);
			sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_ITEMGET, FONT_COLOR.NONE, true ) );
		}
		else if( rewardCategory == CGameData.REWARD_CATEGORY.QUEST )
		{
			// クエストアンロック
			rewardQuestNo = rewardID;
			CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData( rewardQuestNo );
			if( fixedQuestData == null )
			{
				Global.Warn();
			}
			CMessageManager.SetString( fixedQuestData.name );
			sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_UNLOCKQUEST, FONT_COLOR.NONE, true ) );
		}
		else if( rewardCategory == CGameData.REWARD_CATEGORY.LOTTRY_TICKET )
		{
			// ガチャ券
			rewardLotteryTicket = (ushort)rewardNum;
			CMessageManager.SetNumber((int)rewardLotteryTicket);
			sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_GACHATICKETGET, FONT_COLOR.NONE, true ) );
		}
		else if( rewardCategory == CGameData.REWARD_CATEGORY.LP_TICKET )
		{
			// LPチケット
			rewardLPTicket = (ushort)rewardNum;
			CMessageManager.SetNumber((int)rewardLPTicket);
			sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_LPTICKETGET, FONT_COLOR.NONE, true ) );
		}
		else
		{
			Global.Warn();
		}
		sbMarkup.Append( "\n" );

		// 現在表示中の姫
		int		imageCharacterSelectMessageId	= characterId;

		// Ids 12 and 13 are resolved by the event data's home sex: MALE shows 12 and FEMALE shows
		// 13. Image and speech follow this choice, while characterId still drives the data
		// lookups.
		if( characterId == 12 || characterId == 13 )
		{
			if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )
			{
				imageCharacterSelectMessageId	= 12;
			}
			else if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE )
			{
				imageCharacterSelectMessageId	= 13;
			}
			else
			{
				Global.Warn();
			}
		}
		if( isDeliverEvent )
		{
			// The event entry is looked up again here because the earlier locals were scoped to
			// the first branch.
			CEventCustomerAvailableData eventCustomerAvailableData = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[description.deriverId];
			CFixedEventDeliverData fixedDeliverData = CGameData.GetFixedEventDeliverData( eventCustomerAvailableData.GetDeliverID() );
			CFixedEventCustomerData fixedEventCustomerData = CGameData.GetFixedEventCustomerData( eventCustomerAvailableData.GetEventCustomerID() );
			CFixedEventRequestData	fixedEventRequestData = CGameData.GetFixedEventRequestData( fixedEventCustomerData.eventID );
			CFixedEventCharacterData fixedEventCharacterData = CGameData.GetFixedEventCharacterData( fixedEventCustomerData.characterID );
			int eventTarget = 0;
			// eventTarget is the max point of whichever of the three slots matches this customer's
			// eventID. If none matches it stays 0 and no event-point line is added.
			for( int index = 0; index < 3; index++ )
			{
				if( fixedEventCustomerData.eventID == fixedEventCharacterData.arraySameTimeEventNo[index] )
				{
					eventTarget = fixedEventCharacterData.arrayMaxEventPoint[index];
					break;
				}
			}
			int nowEvenPoint = characterData.GetEventPoint( fixedEventRequestData.sameTimeEventNo );
			if( nowEvenPoint < eventTarget )
			{
				rewardEventPoint = fixedDeliverData.rewardEventPoint;
				// The gain is clamped to the remaining room: with target 100, current 95 and
				// reward 10, the gain is 5 and the line shows +5 reaching 100.
				rewardEventPoint = Mathf.Min( rewardEventPoint, (int)( eventTarget - nowEvenPoint ) );
				CMessageManager.SetCharacter((byte)characterId,0,0);
				CMessageManager.SetString( fixedEventRequestData.pointName );
				CMessageManager.SetNumber( rewardEventPoint, ( nowEvenPoint + rewardEventPoint) );
				sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_EPGET, FONT_COLOR.NONE, true ) );
			}

			MSG_ID[] arraySpeakMessageIds = new MSG_ID[]
			{ 
				MSG_ID.DEV_EVENTDELIVER1_001,
				MSG_ID.DEV_EVENTDELIVER2_001,
				MSG_ID.DEV_EVENTDELIVER3_001,
			};
			// The speech is the base for this sameTimeEventNo offset by the display id minus 1;
			// for example slot 1 with id 12 uses DEV_EVENTDELIVER2_001 + 11. Slots 3 and above
			// leave the label unchanged.
			if( (int)fixedEventRequestData.sameTimeEventNo < arraySpeakMessageIds.Length )
			{
				this.lblLblSpeak.text = CMessageManager.GetMessage( ( arraySpeakMessageIds[(int)fixedEventRequestData.sameTimeEventNo] + imageCharacterSelectMessageId - 1 ), FONT_COLOR.NONE, true );
			}
		}
		else 
		{
			// Companionship is added only for a real character that is still below maxFriendship.
			// The value is first adjusted by nGetUpCompanionship from the current amount and then
			// clamped to the remaining room.
			if( !isNotCharacterId && characterData.GetCompanionship() < fixedCharacterData.maxFriendship )
			{
				rewardCompanionship = CGameData.nGetUpCompanionship( rewardCompanionship, characterData.GetCompanionship() );
				rewardCompanionship = Mathf.Min( rewardCompanionship, (int)( fixedCharacterData.maxFriendship - characterData.GetCompanionship() ) );
				CMessageManager.SetCharacter((byte)characterId,0,0);
				CMessageManager.SetNumber( rewardCompanionship, characterData.GetCompanionship()+rewardCompanionship);	
				sbMarkup.Append( CMessageManager.GetMessage( MSG_ID.SYSTEM_COMPANIONSHIPGET, FONT_COLOR.NONE, true ) );
			}

			// Below GOOD_SCORE the base stays DEVELOP_START, and each base is offset by the
			// display id minus 1, as in the event branch.
			MSG_ID resultSpeakMessageId = MSG_ID.DEVELOP_START;

			if( resultlevel >= VERY_GOOD_SCORE )
			{
				resultSpeakMessageId = MSG_ID.DEV_COMMENT_VERYGOOD001;
			}
			else if(resultlevel >= GOOD_SCORE)
			{
				resultSpeakMessageId = MSG_ID.DEV_COMMENT_GOOD001;
			}

			this.lblLblSpeak.text = CMessageManager.GetMessage( resultSpeakMessageId + imageCharacterSelectMessageId - 1, FONT_COLOR.NONE, true );
		}
		// The face image uses the display id, so characters 12 and 13 follow the home sex.
		CSingleton<CUICharaStlManager>.Instance.SetupTexture( this.texStlChara, CUICharaStlManager.CALL_TYPE.FACE_352x334, imageCharacterSelectMessageId );
		this.lblLblMsg.text = sbMarkup.ToString();

		var	uiOnClick = uiParts.GetComponent< CUIOnClick >();
		uiOnClick.uiPartsId	= CUIManager.UI_PARTS_ID.DELIVER_RESULT;
		uiOnClick.userId	= 0;

		// Widgets go to depth 100 so they sit above the mask, which is set to depth 99 just below.
		CUIUtl.AdjustDepthWidget( uiParts, 100 );

		// スクリーンマスクON
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth( 99 );
		CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.5f));

		// 選択してしまったアイテムコンテナを削除
		for (int index = 0; index < description.selectedItem.Count; index++) 
		{
			// The levels of these containers were already read above, so that lookup must stay
			// before this clearing loop.
			ulong	selectContainerID = description.selectedItem[index];
			CGameData.ClearContainerData( selectContainerID );
		}
		
		// Clearing first means the list ends up holding only this delivery's reward containers.
		description.rewContainerList.Clear();

		// アイテムの付与。
		if( rewardItemList.Count > 0 )
		{
			CItemData					itemData			= CGameData.GetItemData();
			CCostumeGalleryData			costumeGalleryData	= CGameData.GetCostumeGalleryData();

			for( int index = 0; index < rewardItemList.Count; index++ )
			{
				CContainerData	rewardData	= new CContainerData();
				// Each reward is built from rewardID and stored as a temporary container. It is
				// then read back by its returned id and stamped with the current time as its sort
				// key.
				CGameData.SetRewardContainerData( rewardData, rewardID, false );
				ulong	id	= CGameData.AddTemporaryContainerData( rewardData );
				rewardData	= CGameData.GetContainerData( id );
				rewardData.SetAcquireTime( STimeStamp.GetSortKeyTime( CGameData.GetCurrentTime().ToString() ) );

				description.rewContainerList.Add( rewardData );

				// Marks the item, and any costume it carries, as obtained for the completion and
				// gallery counts.
				if( !itemData.GetFlag( rewardData.GetItemID() ) )
				{
					// コンプリート情報更新
					itemData.SetFlag( rewardData.GetItemID(), true );
				}
				if( rewardData.GetCostumeID() > 0 && !costumeGalleryData.GetFlag( rewardData.GetCostumeID() ) )
				{
					costumeGalleryData.SetFlag( rewardData.GetCostumeID(), true );
				}
			}
		}

		// お金のとか
		CGameData.GetPlayerData().AddGameMoney( rewardMoney );
		CGameData.GetPlayerData().AddVirtualMoney( rewardJewelry );
		CGameData.GetPlayerData().AddGachaPoint( rewardGP );
		CGameData.GetPlayerData().AddGachaTicket( rewardLotteryTicket );
		CGameData.GetPlayerData().AddLPTicket( rewardLPTicket );

		// クエストアンロック
		if( CGameData.IsQuestIDValid( rewardQuestNo ) )
		{
			CQuestData questData = CValiableDataMgr.QUEST.LIST[ rewardQuestNo ];
			if( questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.NONE )
			{
				questData.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
			}
			if( questData.GetReplyClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.NONE )
			{
				questData.SetReplyClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
			}
		}

		// ミッション解除チェック
		CGameData.UnlockQuest(null);
		//BOOSレシピの解放判定
		CGameData.UnlockRecipeBoos();

		// 経理を削除
		if( isDeliverEvent )
		{
			// An event entry gets a clear time and is destroyed. A normal entry only gets a clear
			// time, and the clear count rises by one, capped at 65535 so the ushort cast cannot
			// wrap.
			CEventCustomerAvailableData eventCustomerAvailableData = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[description.deriverId];
			eventCustomerAvailableData.SetClearDateTime( CGameData.GetCurrentTime() );
			CGameData.DestroyEventCustomerAvailableData( eventCustomerAvailableData );
		}
		else
		{
			CCustomerAvailableData customerAvailableData = CGameData.GetCustomerAvailableData( description.deriverId );
			customerAvailableData.SetClearDateTime( CGameData.GetCurrentTime() );
			// 経理回数
			int customerClearNum = CGameData.GetDevelopmentData().GetCustomerClearNum();
			customerClearNum = Mathf.Min( ushort.MaxValue, customerClearNum+1 );
			CGameData.GetDevelopmentData().SetCustomerClearNum( (ushort)customerClearNum );
		}

		CSoundManager.Instance.PlaySE( SE_ID.GET_SOMETHING01 );
	}
}
