/*
 * Builds a friend detail screen. Create loads one friend record, or the player's own, and fills
 * the basic info panel with name, ranks, gallery counts, ranking and skill-rank tallies. It then
 * clones one character card for each filled party slot and passes those cards to the base
 * horizontal list, which uses flick scrolling and opens on the requested member. Arrow visibility
 * is set once from the starting index and later by a delegate that the list calls with the new
 * index. InitSub clears the narration, and Create sets it again only after a successful build, so
 * a missing record leaves it empty.
 */
using UnityEngine;
using System.Collections.Generic;

//==========================================================
//! フレンド詳細
//==========================================================
public class CUIMMFriendInfo : CUIListRootH_Panel
{
	/// <summary>
	/// Input to Create: the friend record ID to show, and the party slot (0 to PARTY_MEMBER_NUM-1)
	/// whose card the list should open on.
	/// </summary>
	public class Description
	{
		public int				FriendDataID;
		public int				FriendMemberIndex;
		
		/// <summary>
		/// Sets both fields and returns the same instance, so the call can be chained straight
		/// after construction.
		/// </summary>
		public Description InitFriendDataID( int ID, int Index )
		{
			FriendDataID = ID;
			FriendMemberIndex = Index;
			return this;
		}
	}
	
	/// <summary>
	/// Indices into uiPartsList; this class reads only the INFO and ARROW entries.
	/// </summary>
	private enum PARTS
	{
		LIST,
		INFO,
		ARROW,
		NUM,
	}
	
	/// <summary>
	/// Also the multiplier in the equipment click IDs built below (member * 3 + slot).
	/// </summary>
	public const int PARTY_MEMBER_NUM = 3;//パーティの数
	
	/// <summary>
	/// Copied from the Description at the start of Create.
	/// </summary>
	private int m_FriendDataID;//フレンド情報
	
	public CUIMMFriendInfo()
	{
	}
	
	public override void OnClick ( int userID )
	{
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	/// <summary>
	/// Slides the info panel and the arrows out before the base class runs its own out-animation;
	/// the list itself uses the SLIDE_TO_RIGHT out-animation set in Create.
	/// </summary>
	public override void ExecuteAnimOut()
	{
		SetAnimationSlideRight( false, uiPartsList[(int)PARTS.INFO] );
		SetAnimationSlideRight( false, uiPartsList[(int)PARTS.ARROW] );

		base.ExecuteAnimOut();
	}

	/// <summary>
	/// Clears the narration; Create replaces it once the screen has been built.
	/// </summary>
	public override void InitSub()
	{
		base.InitSub();
		// ナレーション.
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( string.Empty );
	}
	
	/// <summary>
	/// Needs uiPartsList to already hold the INFO and ARROW parts, because every lookup below
	/// indexes it directly.
	/// </summary>
	public void Create(Description description)
	{
		m_FriendDataID = description.FriendDataID;

		CFriendData friendData = null;

		//自分だった場合
		if( m_FriendDataID == 10000 ) {
			friendData = CGameData.GetMyselfFriendData();
		} else {
			friendData = CGameData.GetFriendData( m_FriendDataID );
		}
		Global.Assert( friendData != null, "Error!! フレンドデータがありません" );
		// With no data nothing is built, base.Create is never called, and the narration stays
		// empty from InitSub.
		if(friendData == null) {
			return;
		}
		
		//基本情報
		{
			Transform uiInfoBasic = uiPartsList[(int)PARTS.INFO].transform;

			{
				CUIUtl.SetUILabel(uiInfoBasic, "LabelDegree", string.Empty, FontColor.Normal);
				CUIUtl.SetUILabel(uiInfoBasic, "LabelUserName", friendData.GetUserName(), FontColor.Normal);
				//冒険ランク
				FontColor.SetUILabel(uiInfoBasic.FindChild("label_rank").GetComponent<UILabel>(), FontColor.Normal);
				CUIUtl.SetUILabel(uiInfoBasic, "LabelRank", friendData.GetPlayerRank().ToString(), FontColor.Normal);
				//チャレンジクリア数
				FontColor.SetUILabel(uiInfoBasic.FindChild("label_challenge").GetComponent<UILabel>(), FontColor.Normal);
				// A negative count is shown as ---; the skill-rank tallies further down use the
				// same rule.
				string clearNum = ( friendData.GetChallengeClearNum() < 0 ) ? "---" : friendData.GetChallengeClearNum().ToString();
				CUIUtl.SetUILabel(uiInfoBasic, "LabelChallenge", clearNum, FontColor.Normal);
				
				//図鑑
				FontColor.SetUILabel(uiInfoBasic.FindChild("label_gallery").GetComponent<UILabel>(), FontColor.Normal);
				FontColor.SetUILabel(uiInfoBasic.FindChild("ItemNum").FindChild("label").GetComponent<UILabel>(), FontColor.Normal);
				int sum;
				int denom;
				// The friend's count is shown over sum, the total returned here, e.g. 42 over 150.
				CUIGalleryList.GetAllAndGetGalleryItemNum(out sum, out denom);
				MIX.CMix.SetFractionHyphen(uiInfoBasic.FindChild("ItemNum").gameObject, friendData.GetItemNum(), sum, FontColor.Normal, FontColor.Normal);
				
				FontColor.SetUILabel(uiInfoBasic.FindChild("SkillNum").FindChild("label").GetComponent<UILabel>(), FontColor.Normal);
				sum = 0;
				CUIGalleryList.GetAllAndGetGallerySkillNum(out sum, out denom);
				MIX.CMix.SetFractionHyphen(uiInfoBasic.FindChild("SkillNum").gameObject, friendData.GetSkillNum(), sum, FontColor.Normal, FontColor.Normal);
				
				FontColor.SetUILabel(uiInfoBasic.FindChild("DressupNum").FindChild("label").GetComponent<UILabel>(), FontColor.Normal);
				sum = 0;
				CUIGalleryList.GetAllAndGetGalleryCostumeNum(out sum, out denom);
				MIX.CMix.SetFractionHyphen(uiInfoBasic.FindChild("DressupNum").gameObject, friendData.GetDressUpNum(), sum, FontColor.Normal, FontColor.Normal);
				
				// 現状とれないので非表示
				uiInfoBasic.FindChild("EventNum").gameObject.SetActive( false);
				// 「メインクエスト完走中」
				{
					// The intValue of parameter entry 100 is compared with the friend's last main
					// quest; when the entry is missing, the marker keeps its prefab state.
					CFixedParameterData fixedParameterData = CGameData.GetFixedParameterData( 100 );
					if( fixedParameterData != null )
					{
						// メインクエスト最終エリアIDを表示.
						uiInfoBasic.FindChild("last_main_quest").gameObject.SetActive( friendData.GetLastMainQuest() == fixedParameterData.intValue );
					}
				}
				// ランキングNo.
				FontColor.SetUILabel(uiInfoBasic.FindChild("label_ranking").GetComponent<UILabel>(), FontColor.Normal);
				FontColor.SetUILabel(uiInfoBasic.FindChild("label_juni").GetComponent<UILabel>(), FontColor.Normal);
				UILabel rankingLabel = uiInfoBasic.FindChild("LabelRanking").GetComponent<UILabel>();
				CFixedParameterData fParam = CGameData.GetFixedParameterData ( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LATEST_HUNT_REQUEST_ID );
				bool isActive = false;
				//ランキングの参加IDを取る
				if( fParam != null )
				{
					// Scans every banner to find which hunt request ID the ranking refers to right
					// now: only banners linked to HUNT_REQUEST whose LinkNo equals the latest
					// request ID are checked against the current time. If no banner matches,
					// requestID1 stays 0.
					int num1 = CGameData.GetFixedBannerDataNum();
					int requestID1 = 0;
					
					for( int i=0; i < num1; i++ )
					{
						CFixedBannerData data = CGameData.GetFixedBannerData(i);
						
						if( data == null )				continue;
						if( data.linkCategory != CFixedBannerData.LINK_CATEGORY.HUNT_REQUEST )	continue;
						if( data.LinkNo != fParam.intValue )							continue;
						
						ulong startTime = STimeStamp.GetSortKeyTime( data.startTime );
						ulong endTime = STimeStamp.GetSortKeyTime( data.endTime );
						
						// Now is formatted as a yyyy-MM-dd HH:mm:ss string so it goes through the
						// same sort-key conversion as the banner times, which lets the three
						// values be compared directly.
						System.DateTime current = System.DateTime.Now;
						//現在時刻をソートキーの時刻で取得
						ulong currentTime = STimeStamp.GetSortKeyTime(current.ToString("yyyy-MM-dd HH:mm:ss"));
						
						// Inside the window, the relation's pastID is taken and the scan stops.
						// After the window, the latest ID itself is taken but the scan goes on, so
						// a later in-window banner with relation data still overrides it. Before
						// the window, nothing changes.
						if(startTime <= currentTime && currentTime < endTime)
						{
							//クリア済みの場合１つ前に戻したIDにするので取得
							CFixedHuntRelationData rel = CGameData.GetFixedHuntRelationData(fParam.intValue);
							if(rel != null)
							{
								requestID1 = rel.pastID;
								break;
							}
						}
						else if(endTime <= currentTime) {
							//終了済みの場合はそのままのIDを表示
							requestID1 = fParam.intValue;
						}
					}
					
					// The ranking is shown only when the friend's playing request matches the
					// resolved ID.
					if( friendData.GetPlayingRequestID() == requestID1 )
					{
						isActive = true;
					}
				}
				//ランキングが見れる場合
				if( isActive )
				{
					//順位
					ushort rank = friendData.GetRanking();
					// A rank of 0 is shown as ---.
					CUIUtl.SetUILabel( rankingLabel, ( rank > 0 ) ? rank.ToString() : "---", FontColor.Normal );
					//階級
					byte gradeID = friendData.GetRankingGroup();
					// Grade icons only appear for groups above NONE. At or below it, the prefab's
					// icon stays as it is, and so does the case where grade data is missing.
					if( gradeID > (int)CGameData.HUNT_GRADE.NONE )
					{
						CFixedHuntGradeData fHuntGrade = null;
						
						fHuntGrade = CGameData.GetFixedHuntGradeData ( gradeID );
						if( fHuntGrade != null)
						{
							int gradeNo = (int)fHuntGrade.gradeID;
							// The sprite name is the prefix plus the grade number with no padding,
							// e.g. grade 3 gives 10_prt_class_3.
							uiInfoBasic.FindChild("icon_grade").GetComponent<UISprite>().spriteName = "10_prt_class_" + gradeNo.ToString("0");
						}
					}
				} else {
					// Without an active ranking, the grade icon is hidden and the rank reads ---.
					uiInfoBasic.FindChild("icon_grade").gameObject.SetActive( false );
					CUIUtl.SetUILabel( rankingLabel, "---", FontColor.Normal );
				}

				FontColor.SetUILabel(uiInfoBasic.FindChild("label_rankskill").GetComponent<UILabel>(), FontColor.Normal);
				{	// 取得スキル数
					// RankSkill_5 down to RankSkill_0 receive the SSS through C counts, in that
					// order.
					string strNumSSS = friendData.GetSkillNumSSS() < 0 ? "---" : friendData.GetSkillNumSSS().ToString();
					string strNumSS = friendData.GetSkillNumSS() < 0 ? "---" : friendData.GetSkillNumSS().ToString();
					string strNumS = friendData.GetSkillNumS() < 0 ? "---" : friendData.GetSkillNumS().ToString();
					string strNumA = friendData.GetSkillNumA() < 0 ? "---" : friendData.GetSkillNumA().ToString();
					string strNumB = friendData.GetSkillNumB() < 0 ? "---" : friendData.GetSkillNumB().ToString();
					string strNumC = friendData.GetSkillNumC() < 0 ? "---" : friendData.GetSkillNumC().ToString();
					CUIUtl.SetUILabel(uiInfoBasic.FindChild("RankSkill_5"), "Denom", strNumSSS, FontColor.Normal);
					CUIUtl.SetUILabel(uiInfoBasic.FindChild("RankSkill_4"), "Denom", strNumSS, FontColor.Normal);
					CUIUtl.SetUILabel(uiInfoBasic.FindChild("RankSkill_3"), "Denom", strNumS, FontColor.Normal);
					CUIUtl.SetUILabel(uiInfoBasic.FindChild("RankSkill_2"), "Denom", strNumA, FontColor.Normal);
					CUIUtl.SetUILabel(uiInfoBasic.FindChild("RankSkill_1"), "Denom", strNumB, FontColor.Normal);
					CUIUtl.SetUILabel(uiInfoBasic.FindChild("RankSkill_0"), "Denom", strNumC, FontColor.Normal);
				}
			}

			//フレンドキャラ達表示
			List<GameObject> itemObjectList = new List<GameObject>();
			// One card prefab is loaded and then cloned once per shown party member.
			GameObject pref = Resources.Load("UI/MainMenu/Friend/FriendInfoChara") as GameObject;
			
			//キャラIDのリスト
			byte[] charaId = friendData.GetCharacterIDAll();
			//装備ID
			ushort[,] itemId = friendData.GetItemIDAll();
			//装備IDの装備レベル
			byte[,] itemLv = friendData.GetItemLevelAll();
			//装備IDの解放レベル
			byte[,] limitBreak = friendData.GetLimitBreakAll();
			
			int initItemIndex = 0;
			// Slots whose character ID is 0 get no card, so the list can hold fewer than three
			// cards and a card's position need not equal its slot number.
			for( int i=0;i<PARTY_MEMBER_NUM;i++)
			{
				if(charaId[i] == 0) continue;
				
				GameObject obj = Instantiate( pref ) as GameObject;
				Transform uiInfoDetail = obj.transform;
				
				// The name, face texture and the stats below all come from the character ID and
				// the slot index, cast to CPartyData.MEMBER for the stat getters.
				CFixedCharacterData fCharData = CGameData.GetFixedCharacterData( charaId[i] );
				
				CUIUtl.SetUILabel(uiInfoDetail, "Name", fCharData.name, FontColor.NormalWhite );
				CSingleton<CUICharaStlManager>.Instance.SetupTexture( uiInfoDetail.FindChild("CharacterStill").GetComponent< UITexture>(), CUICharaStlManager.CALL_TYPE.FACE_440x540, charaId[i] );
				
				//HP
				int hp = CGameData.GetFriendHP(friendData, (CPartyData.MEMBER)i);
				FontColor.SetUILabel(uiInfoDetail.FindChild("label_hp").GetComponent<UILabel>(), FontColor.Normal);
				CUIUtl.SetUILabel(uiInfoDetail, "LabelHPNum", hp.ToString(), FontColor.Normal);
				
				//攻撃
				int attack = CGameData.GetFriendAttack(friendData, (CPartyData.MEMBER)i);
				FontColor.SetUILabel(uiInfoDetail.FindChild("label_atk").GetComponent<UILabel>(), FontColor.Normal);
				CUIUtl.SetUILabel(uiInfoDetail, "LabelAtkNum", attack.ToString(), FontColor.Normal);
				
				//防御
				int defense = CGameData.GetFriendDefense(friendData, (CPartyData.MEMBER)i);
				FontColor.SetUILabel(uiInfoDetail.FindChild("label_def").GetComponent<UILabel>(), FontColor.Normal);
				CUIUtl.SetUILabel(uiInfoDetail, "LabelDefNum", defense.ToString(), FontColor.Normal);

				//移動力
				int move = CGameData.GetFriendMove(friendData, (CPartyData.MEMBER)i);
				FontColor.SetUILabel(uiInfoDetail.FindChild("label_mov").GetComponent<UILabel>(), FontColor.Normal);
				CUIUtl.SetUILabel(uiInfoDetail, "LabelMovNum", move.ToString(), FontColor.Normal);
				
				//採取力
				int gather = CGameData.GetFriendGather(friendData, (CPartyData.MEMBER)i);
				FontColor.SetUILabel(uiInfoDetail.FindChild("label_gat").GetComponent<UILabel>(), FontColor.Normal);
				CUIUtl.SetUILabel(uiInfoDetail, "LabelGatNum", gather.ToString(), FontColor.Normal);

				GameObject itemStillWeapon = uiInfoDetail.FindChild("ItemStill_Weapon").gameObject;
				//武器
				ushort wItemId = itemId[i,(int)CCharacterData.EQUIPMENT.WEAPON];
				// Each of the three equipment slots follows the same pattern: a valid ID shows the
				// still, the level, the kind icon and the click ID, while an invalid one hides the
				// whole still.
				if( CGameData.IsItemIDValid(wItemId) ) {
					itemStillWeapon.SetActive(true);
					MIX.CMix.SetItemStill_ItemID(itemStillWeapon, wItemId);
					// The level shown is the stored level plus one, e.g. stored 9 is displayed as
					// 10.
					SetItemLv(itemStillWeapon, itemLv[i,(int)CCharacterData.EQUIPMENT.WEAPON]+1, wItemId, limitBreak[i, (int)CCharacterData.EQUIPMENT.WEAPON] );
					{
						CFixedItemData fItemData = CGameData.GetFixedItemData( wItemId );
						//スキルID
						int skillId = fItemData.skill;
						CFixedSkillData fSkillData = CGameData.GetFixedSkillData( skillId );
						
						//カテゴリ
						if(fItemData.GetColorCharge() > 0) {
							UISprite spriteComp = itemStillWeapon.transform.FindChild( "Kind" ).gameObject.GetComponent<UISprite>();
							spriteComp.spriteName = CGameData.GetEquipmentKindIconSName( fItemData.GetColorCharge() );
						} else {
							itemStillWeapon.transform.FindChild( "Kind" ).gameObject.SetActive( false );
						}
					}
					CUIOnClick onClickComp = itemStillWeapon.GetComponent<CUIOnClick>();
					onClickComp.uiPartsId = CUIManager.UI_PARTS_ID.MM_FRIEND_INFO;
					// Click IDs encode member and slot as i*3+slot: member 1's weapon is 3, its
					// protector 4 and its accessory 5, and member 2's accessory is 8.
					onClickComp.userId = (int)i*PARTY_MEMBER_NUM + 0;
				} else {
					itemStillWeapon.SetActive(false);
				}
				
				GameObject itemStillProtect = uiInfoDetail.FindChild("ItemStill_Protector").gameObject;
				//防具
				ushort pItemId = itemId[i,(int)CCharacterData.EQUIPMENT.PROTECTOR];
				if( CGameData.IsItemIDValid(pItemId) ) {
					itemStillProtect.SetActive(true);
					MIX.CMix.SetItemStill_ItemID(itemStillProtect, pItemId);
					SetItemLv(itemStillProtect, itemLv[i,(int)CCharacterData.EQUIPMENT.PROTECTOR]+1, pItemId, limitBreak[i, (int)CCharacterData.EQUIPMENT.PROTECTOR] );
					{
						CFixedItemData fItemData = CGameData.GetFixedItemData( pItemId );

						//色区分可能かどうか
						if(fItemData.GetColorCharge() > 0) {
							UISprite spriteComp = itemStillProtect.transform.FindChild( "Kind" ).gameObject.GetComponent<UISprite>();
							spriteComp.spriteName = CGameData.GetEquipmentKindIconSName( fItemData.GetColorCharge() );
						} else {
							itemStillProtect.transform.FindChild( "Kind" ).gameObject.SetActive( false );
						}
					}
					CUIOnClick onClickComp = itemStillProtect.GetComponent<CUIOnClick>();
					onClickComp.uiPartsId = CUIManager.UI_PARTS_ID.MM_FRIEND_INFO;
					onClickComp.userId = (int)i*PARTY_MEMBER_NUM + 1;
				} else {
					itemStillProtect.SetActive(false);
				}
				
				GameObject itemStillAccessory = uiInfoDetail.FindChild("ItemStill_Accessory").gameObject;
				//アクセサリ
				ushort aItemId = itemId[i,(int)CCharacterData.EQUIPMENT.ACCESSORY];
				if( CGameData.IsItemIDValid(aItemId) ) {
					itemStillAccessory.SetActive(true);
					MIX.CMix.SetItemStill_ItemID(itemStillAccessory, aItemId);
					SetItemLv(itemStillAccessory, itemLv[i,(int)CCharacterData.EQUIPMENT.ACCESSORY]+1, aItemId, limitBreak[i, (int)CCharacterData.EQUIPMENT.ACCESSORY] );
					{
						CFixedItemData fItemData = CGameData.GetFixedItemData( aItemId );

						//色区分可能かどうか
						if(fItemData.GetColorCharge() > 0) {
							UISprite spriteComp = itemStillAccessory.transform.FindChild( "Kind" ).gameObject.GetComponent<UISprite>();
							spriteComp.spriteName = CGameData.GetEquipmentKindIconSName( fItemData.GetColorCharge() );
						} else {
							itemStillAccessory.transform.FindChild( "Kind" ).gameObject.SetActive( false );
						}
					}
					CUIOnClick onClickComp = itemStillAccessory.GetComponent<CUIOnClick>();
					onClickComp.uiPartsId = CUIManager.UI_PARTS_ID.MM_FRIEND_INFO;
					onClickComp.userId = (int)i*PARTY_MEMBER_NUM + 2;
				} else {
					itemStillAccessory.SetActive(false);
				}

				// initItemIndex becomes the list position of the last card whose slot is at or
				// before FriendMemberIndex. With slots 0 and 2 filled and FriendMemberIndex 1, it
				// stays 0; with FriendMemberIndex 2, it becomes 1. When no card comes at or before
				// the requested slot, it stays 0, the first card.
				if( i <= description.FriendMemberIndex ) initItemIndex = itemObjectList.Count;
				itemObjectList.Add(obj);
			}

			//矢印表示
			Transform tra_arr = uiPartsList[(int)PARTS.ARROW].transform;
			// With zero or one card, both arrows are hidden; otherwise each arrow shows only when
			// there is a card in its direction from the start index.
			if( itemObjectList.Count <= 1 )
			{
				tra_arr.FindChild("arrowLeft").gameObject.SetActive( false );
				tra_arr.FindChild("arrowRight").gameObject.SetActive( false );
				
			}
			else
			{
				tra_arr.FindChild("arrowLeft").gameObject.SetActive( ( initItemIndex > 0 ) );
				tra_arr.FindChild("arrowRight").gameObject.SetActive( ( initItemIndex < itemObjectList.Count-1 ) );
			}

			//リストを作成
			CUIListRootH_Panel.Description description2 = null;
			// The list sits at y -376 in a 1010x568 area, centers the nearest card after a flick,
			// starts on initItemIndex and has no scrollbar.
			description2 = new CUIListRootH_Panel.Description( itemObjectList )
							.Position( 0f, -376f )
							.Size( 1010f, 568f )
							.EnableFlickScrollMode( new CUIListRootH_Panel.Description.FlickScrollOpt()
													.EnableCenterOnChild()
													.InitItemIndex( initItemIndex )
												  )
							.DisableScrollbar()
							.AnimIn( UI.ANIM_IN.SLIDE_FROM_RIGHT )
							.AnimOut( UI.ANIM_OUT.SLIDE_TO_RIGHT );
			
			base.Create(description2);
			draggablePanelDragPanel.momentumAmount = 60f; // 60フレームの慣性にする.
			// 矢印.
			changeItemIndexFunc = delegate(int index) {
				// The delegate captures tra_arr and itemObjectList, so the arrows follow the
				// current index by the same rule as the initial setup.
				tra_arr.FindChild("arrowLeft").gameObject.SetActive( ( index > 0 ) );
				tra_arr.FindChild("arrowRight").gameObject.SetActive( ( index < itemObjectList.Count-1 ) );
			};
		}

		// ナレーション.
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_PLAYER_INFORMATION_ONE, FONT_COLOR.NONE ) );
	}

	//--------------------------------------------
	//!@brief 装備レベルの表示を設定
	//--------------------------------------------
	void SetItemLv(GameObject obParent, int itemLv, int itemID, byte limitBreak )
	{
		// Callers pass 1 to 999, since three digit sprites are the most this can show.
		Global.Assert(itemLv < 1000);

		// The level is split into ones, tens and hundreds digits: 125 gives 5, 2 and 1.
		int denom1 = itemLv % 10;
		int denom10 = (itemLv / 10) % 10;
		int denom100 = itemLv / 100;

		GameObject goLvNum0 = obParent.transform.FindChild("LvNum0").gameObject;
		GameObject goLvNum1 = obParent.transform.FindChild("LvNum1").gameObject;
		GameObject goLvNum2 = obParent.transform.FindChild("LvNum2").gameObject;
		GameObject goLv = obParent.transform.FindChild("Lv").gameObject;
		GameObject goLvMax = obParent.transform.FindChild("LvMax").gameObject;

		UISprite uiSLV0 = goLvNum0.GetComponent<UISprite>();
		UISprite uiSLV1 = goLvNum1.GetComponent<UISprite>();
		UISprite uiSLV2 = goLvNum2.GetComponent<UISprite>();

		// Tens and hundreds sprites appear only when the level needs them. The Lv label moves to x
		// 18 below 10 and to x -4 for 10 to 99, and keeps its prefab position at 100 and above.
		goLvNum1.SetActive( 10 <= itemLv );
		goLvNum2.SetActive( 100 <= itemLv );
		if( itemLv < 100 && 10 <= itemLv )
		{
			goLv.transform.SetLocalPosX( -4f );
		}
		else if( itemLv < 10 ) 
		{
			goLv.transform.SetLocalPosX( 18f );
		}

		// NGUI.
		uiSLV0.spriteName = "90_font_lv_num" + denom1;
		uiSLV1.spriteName = "90_font_lv_num" + denom10;
		uiSLV2.spriteName = "90_font_lv_num" + denom100;

		
		//解放最大レベルに到達しているかどうか
		bool isLvMax = false;
		// The max check needs fixed item data; for an invalid item ID, the digits stay.
		if( CGameData.IsItemIDValid( itemID ) )
		{
			CFixedItemData fItemData = CGameData.GetFixedItemData( itemID );
			int limitLv = CGameData.GetFriendItemMaxLevel( fItemData, (byte)limitBreak );
			// The level counts as max when it exceeds the limit-break cap: a cap of 30 with level
			// 31 shows LvMax, while level 30 keeps the digits. Because callers add one to the
			// stored level, a stored level equal to the cap shows LvMax.
			isLvMax = (limitLv < itemLv);
		}
		
		//レベル表示非表示
		if(isLvMax) {
			goLvMax.SetActive( true );
			
			goLv.SetActive(false);
			goLvNum0.SetActive(false);
			goLvNum1.SetActive(false);
			goLvNum2.SetActive(false);
		} else {
			goLvMax.SetActive( false );
		}
	}

	//--------------------------------------------
}
