/*
 * Builds a vertical list of friend rows filtered by relationship type. Create keeps the friend
 * records whose status flag matches the requested type and clones one row prefab for each match.
 * Each row gets the shared fields (name, rank, weapon skill, main-quest marker, ranking) plus the
 * panel, buttons and narration for its type. m_FriendIDList records the record index of each kept
 * row in list order, and every clickable part gets a user ID that encodes that record index and
 * which part it is. The rows are then handed to the base Create, after which the scrollbar depth
 * and slide-in animations are set.
 */
using UnityEngine;
using System.Collections.Generic;

//==========================================================
//! フレンドリスト
//==========================================================
public class CUIMMFriendList : CUIListRootV_Panel
{
	/// <summary>
	/// Chooses which status flag a row must carry; NUM, or any other value, skips the filter and
	/// lists every record.
	/// </summary>
	public enum TYPE
	{
		FRIEND,
		APPROVAL,
		APPLICATION,
		
		NUM,
	}

	/// <summary>
	/// Offsets of each clickable part within a row; NUM (4) is the stride used in user IDs.
	/// </summary>
	public enum INPUT
	{
		INFO = 0,
		SKILL,
		BTN_0,
		BTN_1,
		
		NUM
	}
	
	public class Description
	{
		public TYPE Type;
		public Description( TYPE type )
		{
			Type = type;
		}
	}
	
	private enum PARTS
	{
		LIST,
		INFO,
		
		NUM,
	}


	TYPE m_Type = TYPE.FRIEND;// リストの種別
	/// <summary>
	/// Record indices, as passed to GetFriendData, of the rows shown, in row order; cleared at the
	/// start of each Create.
	/// </summary>
	List<int> m_FriendIDList = new List<int>();
	
	public CUIMMFriendList()
	{
	}
	
	public override void OnClick ( int userId )
	{
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	/// <summary>
	/// Slide-out counterpart of the slide-in turned on at the end of Create.
	/// </summary>
	public override void ExecuteAnimOut()
	{
		SetAnimationSlideRight( false, uiPartsList[(int)PARTS.LIST]);
		SetAnimationSlideRight( false, uiPartsList[(int)PARTS.INFO]);

		base.ExecuteAnimOut();
	}

	public override void InitSub()
	{
		base.InitSub();
	}

	public void Create( Description description)
	{		
		m_Type = description.Type;
		//チェックしたIDを格納するリスト
		m_FriendIDList.Clear();

		//フレンドリストを収集
		List<GameObject> itemObjectList = new List<GameObject>();
		GameObject pref = Resources.Load("UI/MainMenu/Friend/FriendList") as GameObject;
		// j is the record index, not the row position; records skipped by the filter leave gaps in
		// the j values used below.
		for( int j=0; j<CGameData.GetFriendDataNum(); j++) {
			CFriendData cFriendData = CGameData.GetFriendData(j);
			
			// フレンドかどうか.
			switch( m_Type ) {
			case TYPE.FRIEND:
				if( !cFriendData.GetState( CFriendData.E_STATUS_FLAG.FRIEND ) ) continue;
				break;
			case TYPE.APPROVAL:
				if( !cFriendData.GetState( CFriendData.E_STATUS_FLAG.BE_REQUESTED ) ) continue;
				break;
			case TYPE.APPLICATION:
				if( !cFriendData.GetState( CFriendData.E_STATUS_FLAG.REQUEST ) ) continue;
				break;
			default:
				break;				
			}
			//種別にあったリストのみをリストに登録
			m_FriendIDList.Add(j);
			
			// ボタンを生成.
			GameObject obj = Instantiate( pref ) as GameObject;
			CUIUtl.ChangeLayerAllChildren(obj, "UINormal" );
						
			GameObject trListPanel = obj.transform.FindChild( "Type_List" ).gameObject;
			GameObject trApprovalPanel = obj.transform.FindChild( "Type_Approval" ).gameObject;
			GameObject trAppPanel = obj.transform.FindChild( "Type_App" ).gameObject;
			
			// All three type panels start hidden, and the switch below shows exactly one of them
			// for each known type.
			trListPanel.SetActive(false);
			trApprovalPanel.SetActive(false);
			trAppPanel.SetActive(false);
			

			GameObject btn_0 = obj.transform.FindChild( "Btn_0" ).gameObject;
			GameObject btn_1 = obj.transform.FindChild( "Btn_1" ).gameObject;
			UISprite sprite_btn_0 = btn_0.GetComponent<UISprite>();
			UISprite sprite_btn_1 = btn_1.GetComponent<UISprite>();
			// 共有.
			CUIUtl.SetUILabel( obj.transform, "Name", cFriendData.GetUserName(), FontColor.NormalWhite );
			CUIUtl.SetUILabel( obj.transform, "RankNum", cFriendData.GetPlayerRank().ToString(), FontColor.NormalWhite );
			FontColor.SetUILabel( obj.transform.FindChild("rank").GetComponent<UILabel>(), FontColor.NormalWhite );
			// 武器ID.
			obj.transform.FindChild("SkillName").GetComponent<UILabel>().text = "なし";
			// Only element 0 of the item IDs is read as the weapon.
			int weapon_id = cFriendData.GetItemID()[0];
			bool isHaveWeapon = false;

			if( CGameData.IsItemIDValid( weapon_id ) )
			{
				//武器データ
				CFixedItemData fItemData = CGameData.GetFixedItemData( weapon_id );
				Global.Assert( fItemData != null , "Error!! フレンドが装備している武器のアイテム番号が不正です" );
				
				if( fItemData != null )
				{
					// スキル名.
					CFixedSkillData fSkillData = CGameData.GetFixedSkillData( fItemData.skill );
					CUIUtl.SetUILabel( obj.transform, "SkillName", fSkillData.name, FontColor.NormalWhite );

					//スキルカード表示
					obj.transform.FindChild("BtnSkillCard").gameObject.SetActive( true );
					CSingleton<CUISkillCardStlManager>.Instance.SetupTexture( obj.transform.FindChild("BtnSkillCard").transform.FindChild("SkillCard").GetComponent< UITexture>(), fItemData.skill );
					
					isHaveWeapon = true;
				}
			}
			// An invalid ID and missing fixed item data both fall back to the dash label with a
			// hidden skill card.
			if( !isHaveWeapon ) {
				CUIUtl.SetUILabel( obj.transform, "SkillName", "－－－", FontColor.NormalWhite );
				obj.transform.FindChild("BtnSkillCard").gameObject.SetActive( false );
			}

			// 「メインクエスト完走中」.
			{
				CFixedParameterData fixedParameterData = CGameData.GetFixedParameterData( 100 );
				if( fixedParameterData != null )
				{
					// メインクエスト最終エリアIDを表示.
					obj.transform.FindChild("SprMainQuest").gameObject.SetActive( cFriendData.GetLastMainQuest() == fixedParameterData.intValue );
				}
			}
			
			// ランキングNo.
			UILabel rankingLabel = obj.transform.FindChild("RankingNum").GetComponent<UILabel>();
			// The request ID is resolved as on the detail screen, repeating the banner scan for
			// every row: inside the banner window the relation's pastID is used and the scan
			// stops, after it the latest ID is used, and with no matching banner the ID stays 0.
			CFixedParameterData fParam = CGameData.GetFixedParameterData ( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LATEST_HUNT_REQUEST_ID );
			bool isActive = false;
			//ランキングの参加IDを取る
			if( fParam != null )
			{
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
						
					System.DateTime current = System.DateTime.Now;
					//現在時刻をソートキーの時刻で取得
					ulong currentTime = STimeStamp.GetSortKeyTime(current.ToString("yyyy-MM-dd HH:mm:ss"));
						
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
					
				if( cFriendData.GetPlayingRequestID() == requestID1 )
				{
					isActive = true;
				}
			}
			//ランキングが見れる場合
			if ( isActive )
			{
				//順位
				ushort rank = cFriendData.GetRanking();
				CUIUtl.SetUILabel( rankingLabel, ( rank > 0 ) ? rank.ToString() : "---", FontColor.NormalWhite );
				//階級
				byte gradeID = cFriendData.GetRankingGroup();
				if( gradeID > (int)CGameData.HUNT_GRADE.NONE )
				{
					CFixedHuntGradeData fHuntGrade = null;
					
					fHuntGrade = CGameData.GetFixedHuntGradeData ( gradeID );
					if( fHuntGrade != null)
					{
						int gradeNo = (int)fHuntGrade.gradeID;
						obj.transform.FindChild("SprRanking").GetComponent<UISprite>().spriteName = "10_prt_class_" + gradeNo.ToString("0");
					}
				}
			} else {
				obj.transform.FindChild("SprRanking").gameObject.SetActive( false );
				CUIUtl.SetUILabel( rankingLabel, "---", FontColor.NormalWhite );
			}
			
			switch( m_Type )
			{
			case TYPE.FRIEND:
				trListPanel.SetActive(true);
				// 最終ログイン.
				UILabel lastLoginLabel = trListPanel.transform.FindChild("LastLoginTime").GetComponent<UILabel>();
				FontColor.SetUILabel( trListPanel.transform.FindChild("last_login").GetComponent<UILabel>(), FontColor.NormalWhite );
				// Login time is read as seconds and shown in its largest nonzero unit: 90000 s
				// gives 1日前, 5400 s gives 1時間前 and 59 s gives 0分前.
				System.TimeSpan span = new System.TimeSpan( 0, 0, cFriendData.GetLoginTime() );
				if( 0 < span.Days ) {
					CUIUtl.SetUILabel( lastLoginLabel, span.Days + "日前", FontColor.NormalWhite );
				} else if( 0 < span.Hours ) {
					CUIUtl.SetUILabel( lastLoginLabel, span.Hours + "時間前", FontColor.NormalWhite );
				} else {
					CUIUtl.SetUILabel( lastLoginLabel, span.Minutes + "分前", FontColor.NormalWhite );
				}
				// ボタン制御.
				sprite_btn_0.spriteName = "09_btn_kaijo_0";
				btn_1.SetActive( false );
				// ナレーション.
				CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIEND_RIST_ONE, FONT_COLOR.NONE) );
				break;
			case TYPE.APPROVAL:
				trApprovalPanel.SetActive(true);
				FontColor.SetUILabel( trApprovalPanel.transform.FindChild( "last_approval" ).GetComponent<UILabel>(), FontColor.NormalWhite );
				// Year, month and day are joined with slashes, in the form the getters return
				// them.
				CUIUtl.SetUILabel( trApprovalPanel.transform.FindChild( "Time" ).GetComponent<UILabel>(), cFriendData.GetYear () + "/" + cFriendData.GetMonth() + "/" + cFriendData.GetDay(), FontColor.NormalWhite );
				// ボタン制御.
				sprite_btn_0.spriteName = "09_btn_kyohi_0";
				btn_0.GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.CANCEL01;
				// ボタン制御.
				sprite_btn_1.spriteName = "09_btn_shounin_0";
				btn_1.GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.DECIDE;
				// ナレーション.
				CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIEND_APPROVE_ONE, FONT_COLOR.NONE) );
				break;
			case TYPE.APPLICATION:
				trAppPanel.SetActive(true);
				FontColor.SetUILabel( trAppPanel.transform.FindChild( "last_approval" ).GetComponent<UILabel>(), FontColor.NormalWhite );
				CUIUtl.SetUILabel( trAppPanel.transform.FindChild( "Time" ).GetComponent<UILabel>(), cFriendData.GetYear () + "/" + cFriendData.GetMonth() + "/" + cFriendData.GetDay(), FontColor.NormalWhite );
				// ボタン制御.
				sprite_btn_0.spriteName = "09_btn_torikeshi_0";
				btn_0.GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.CANCEL01;
				btn_1.SetActive( false );
				// ナレーション.
				CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIEND_REQUEST_ONE, FONT_COLOR.NONE) );
				break;
			default:
				break;
			}

			//ボタンにリストの配置IDを持たせる
			obj.GetComponent<CUIOnClick>().userId = j*(int)INPUT.NUM+(int)INPUT.INFO;
			obj.transform.FindChild("BtnSkillCard").GetComponent<CUIOnClick>().userId = j*(int)INPUT.NUM+(int)INPUT.SKILL;
			obj.transform.FindChild("Btn_0").GetComponent<CUIOnClick>().userId = j*(int)INPUT.NUM+(int)INPUT.BTN_0;
			obj.transform.FindChild("Btn_1").GetComponent<CUIOnClick>().userId = j*(int)INPUT.NUM+(int)INPUT.BTN_1;
			
			// Applied to every row after the switch, including rows where Btn_1 is hidden.
			obj.transform.FindChild("Btn_1").GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.DECIDE;
			itemObjectList.Add(obj);				
		}
		
		//リストを作成
		CUIListRootV_Panel.Description rootDescription = new CUIListRootV_Panel.Description(itemObjectList)
															.Position( 0f, -80f )
															.Size( 1000f, 1060f )
															.ItemPadding( 0f, 10f )
															.MaxPerLine( 1 );
		
		// This resolves to the base list's Create because the argument is the base Description
		// type; MaxPerLine 1 gives one row per line, with 10 units of vertical padding between
		// rows.
		Create(rootDescription);
		
		// スクロールバー.
		CUIUtl.AdjustDepthWidget( scrollbar, 3 );
		
		// Turned off again in ExecuteAnimOut.
		SetAnimationSlideRight( true, uiPartsList[(int)PARTS.LIST]);
		SetAnimationSlideRight( true, uiPartsList[(int)PARTS.INFO]);
	}


}
