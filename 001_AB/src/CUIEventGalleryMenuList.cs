/*
 * Builds the gallery's button menus: the story menu, the character menu, the skill and costume
 * character menus, and the episode and campaign menus. Create picks a row of sprite names by TYPE
 * and skips rows that should not appear. For each row shown it sets the button's click id, its
 * found and total counts, whether it can be clicked, and either a sprite or a text title. The
 * header title and narration also follow TYPE. Button clicks report the row index, and the
 * header's return button reports INPUT.RETURN.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CUIEventGalleryMenuList : CUIListRootV_Panel
{
#region ENUM
	/// <summary>
	/// RETURN is 1000 so it cannot collide with row indices.
	/// </summary>
	public enum INPUT
	{
		RETURN = 1000,
		OK = 1001,
	}
	/// <summary>
	/// Values index both arrayCommandNameTable and arrayMainHeaderTitle, so the order of types,
	/// table rows and titles must stay aligned.
	/// </summary>
	public enum TYPE
	{
		STORY = 0,		//	一つ目画面
		CHARACTER,		//	二つ目画面
		SKILL_CHARACTER,//	スキルカードギャラリー
		COSTUME_CHARACTER,
		MAIN_STORY,		//	三つ目画面 メインエピソード
		CAMPAIGN,		//	三つ目画面 運営イベント

		NUM,
	}
	public enum PARTS
	{
		LIST = 0,
		HEADER,
		NUM,
	}
#endregion

#region ConstMembers
	/// <summary>
	/// One row of sprite base names per TYPE, in TYPE order; a name's position in its row is the
	/// button's userId. The one-entry MAIN_STORY and CAMPAIGN rows are not read: Create takes their
	/// row count and titles from strTbl.
	/// </summary>
	private static readonly string[][] arrayCommandNameTable =
	{
		new string[]{"13_btn_event_font_main",
					 "13_btn_event_font_chara",
					 "13_btn_event_font_unei",
					},

		new string[]{"13_btn_ep_font_kuuderia",
					 "13_btn_ep_font_ikuseru",
					 "13_btn_ep_font_hageru",
					 "13_btn_ep_font_thifana",
					 "13_btn_ep_font_suteruku",
					 "13_btn_ep_font_rionera",
					 "13_btn_ep_font_jio",
					 "13_btn_ep_font_kooru",
					 "13_btn_ep_font_esuthi",
					 "13_btn_ep_font_asutoriddo",
					 "13_btn_ep_font_tantorisu",
					 "13_btn_ep_font_homu",
					 "13_btn_ep_font_pamera",
					 "13_btn_ep_font_totori",
					 "13_btn_ep_font_meruru",
					 "13_btn_ep_font_ayesha",
					 "13_btn_ep_font_sophie",
					 "13_btn_ep_font_plachta",
					 },

		new string[]{"13_btn_ep_font_rorona",
					 "13_btn_ep_font_kuuderia",
					 "13_btn_ep_font_suteruku",
					 "13_btn_ep_font_ikuseru",
					 "13_btn_ep_font_rionera",
					 "13_btn_ep_font_jio",
					 "13_btn_ep_font_tantorisu",
					 "13_btn_ep_font_totori",
					 "13_btn_ep_font_esuthi",
					 "13_btn_ep_font_meruru",
					 "13_btn_ep_font_asutoriddo",
					 "13_btn_ep_font_ayesha",
					 "13_btn_ep_font_sophie",
					 "13_btn_ep_font_plachta",
					 "13_btn_gallery_font_partner",
					 },

		new string[]{"13_btn_ep_font_rorona",
					 "13_btn_ep_font_kuuderia",
					 "13_btn_ep_font_suteruku",
					 "13_btn_ep_font_ikuseru",
					 "13_btn_ep_font_rionera",
					 "13_btn_ep_font_jio",
					 "13_btn_ep_font_tantorisu",
					 "13_btn_ep_font_totori",
					 "13_btn_ep_font_esuthi",
					 "13_btn_ep_font_meruru",
					 "13_btn_ep_font_asutoriddo",
					 "13_btn_ep_font_ayesha",
					 "13_btn_ep_font_sophie",
					 "13_btn_ep_font_plachta",
					 },

		new string[]{"13_btn_event_font_main",},
		new string[]{"13_btn_event_font_main",},
	};

	/// <summary>
	/// Header titles, one per TYPE in the same order.
	/// </summary>
	private static readonly string[] arrayMainHeaderTitle = 
	{
		"イベント",
		"キャラストーリー",
		"スキルカード",
		"ドレスアップ",
		"エピソード",
		"キャンペーン",
	};
#endregion

	/// <summary>
	/// クリック時のコールバック.
	/// </summary>
	/// <param name="userId"> データユーザ入力值. </param>
	public override void OnClick(int userId)
	{
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();

		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		header.ExecuteAnimOut();
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void InitSub()
	{
		base.InitSub();
	}

#region Method
	/// <summary>
	/// データを作成（形を整える）.
	/// </summary>
	/// <param name="description"> テーブル記述. </param>
	public void Create( Description description )
	{
		// UIパーツリスト作成.
		List<GameObject> itemList = new List<GameObject>();
		GameObject prefab;
		prefab = Resources.Load( "UI/MainMenu/Gallery/GalleryCommand" ) as GameObject;

		// The table row for the type gives the button count, except for MAIN_STORY and CAMPAIGN,
		// where strTbl does.
		string[] strCommandNameTable = arrayCommandNameTable[(int)description.type];

		int loopNum = strCommandNameTable.Length;
		if( description.type == TYPE.MAIN_STORY || description.type == TYPE.CAMPAIGN )
		{
			loopNum = description.strTbl.Length;
		}

		for( int i = 0; i < loopNum; ++ i )
		{
			// Episodes skip row 0 and rows with no events at all, so episodes with nothing found
			// still show as disabled buttons. Campaigns skip row 0 and rows whose column 1 is
			// zero. Other types except STORY drop rows marked false in bValidTbl, so the story
			// menu can pass null.
			if( description.type == TYPE.MAIN_STORY )
			{
				if( i == 0 || description.numTbl[i,0] <= 0 )
				{
					continue;
				}
			}
			else if( description.type == TYPE.CAMPAIGN )
			{
				if( i == 0 || description.numTbl[i,1] <= 0 )
				{
					continue;
				}
			}
			else if( description.type != 0 )
			{
				if( description.bValidTbl[i] == false )
				{
					continue;
				}
			}

			GameObject go = Instantiate(prefab) as GameObject;
			CUIUtl.ChangeLayerAllChildren( go, "UINormal" );
			
			Transform buttonTransform = go.transform.FindChild("Button");
			// userId is the table index i, not the visible position, so skipped rows leave gaps in
			// the ids.
			buttonTransform.GetComponent<CUIOnClick>().userId = i;
			// ボタンのクリックはこのリストへ届く（ボタンのプレハブが持つつながり）
			CUIOnClick onClick = buttonTransform.GetComponent<CUIOnClick>();
			CUIButton button = buttonTransform.GetComponent<CUIButton>();
			// A handler is added only when the button has none, so prefab-wired buttons are not
			// given a second call.
			if( button != null && button.onClick.Count == 0 )
			{
				onClick.uiPartsId = uiPartsId;
				button.onClick.Add( new EventDelegate( onClick, "UIOnClick" ) );
			}

			Transform numTransform = go.transform.FindChild("Complete");
			// Stays false, leaving the button disabled, unless a count source below reports at
			// least one found item.
			bool bCollider = false;
			if( description.type == TYPE.SKILL_CHARACTER )
			{
				// Skill and costume menus read counts from the scene passed in the Description.
				// Global.Assert guards the cast, and the labels are filled only when it passes.
				CSkillGalleryScene script = description.mainMenuSceneBase as CSkillGalleryScene;
				if( Global.Assert( script != null ) )
				{
					UILabel uiFindNum = numTransform.FindChild("LblMyCount").GetComponent<UILabel>();
					uiFindNum.text = script.GetGottonNum( i ).ToString();

					UILabel uiAllNum = numTransform.FindChild("LblAllCount").GetComponent<UILabel>();
					uiAllNum.text = script.GetAllNum( i ).ToString();

					bCollider = ( script.GetGottonNum( i ) > 0 ) ? true : false;
				}
			}
			else if( description.type == TYPE.COSTUME_CHARACTER )
			{
				CCostumeGalleryScene script = description.mainMenuSceneBase as CCostumeGalleryScene;
				if( Global.Assert( script != null ) )
				{
					UILabel uiFindNum = numTransform.FindChild("LblMyCount").GetComponent<UILabel>();
					uiFindNum.text = script.GetGottonNum( i ).ToString();

					UILabel uiAllNum = numTransform.FindChild("LblAllCount").GetComponent<UILabel>();
					uiAllNum.text = script.GetAllNum( i ).ToString();

					bCollider = ( script.GetGottonNum( i ) > 0 ) ? true : false;
				}
			}
			else if( description.numTbl != null )
			{
				UILabel uiFindNum = numTransform.FindChild("LblMyCount").GetComponent<UILabel>();
				uiFindNum.text = description.numTbl[i,1].ToString();

				UILabel uiAllNum = numTransform.FindChild("LblAllCount").GetComponent<UILabel>();
				uiAllNum.text = description.numTbl[i,0].ToString();

				bCollider = ( 0 < description.numTbl[i,1] ) ? true : false;
			}
			// Disabling the collider stops clicks on rows with nothing found, and the base sprite
			// changes to match.
			buttonTransform.collider.enabled = bCollider;					//	有効・無効切り替え
			UISprite uiBaseImage = buttonTransform.FindChild("base").GetComponent<UISprite>();
			uiBaseImage.spriteName = ( bCollider == true ) ? "15_btn_gacha_point_0" : "15_btn_gacha_point_3";

			// Episodes show their name only when enabled and a placeholder sprite otherwise.
			// Campaigns always show the name, since rows with column 1 at zero were skipped. Other
			// types show the row's sprite with a _0 suffix when enabled.
			if( description.type == TYPE.MAIN_STORY )
			{
				if( bCollider == true )
				{
					buttonTransform.FindChild( "font" ).gameObject.SetActive( false );
					buttonTransform.FindChild( "LblTitle" ).gameObject.SetActive( true );
					buttonTransform.FindChild( "LblTitle" ).GetComponent<UILabel>().text = description.strTbl[i];
				}
				else
				{
					buttonTransform.FindChild( "LblTitle" ).gameObject.SetActive( false );
					buttonTransform.FindChild( "font" ).gameObject.SetActive( true );
					UISprite uiCommandImage = buttonTransform.FindChild("font").GetComponent<UISprite>();
					uiCommandImage.spriteName = "13_btn_gallery_font_hatena_3";
					UISpriteData spriteData = uiCommandImage.atlas.GetSprite( "13_btn_gallery_font_hatena_3" );
					uiCommandImage.width = (int)Global.Range( spriteData.width * 1.5f, 0.0f, 700.0f );
				}
			}
			else if( description.type == TYPE.CAMPAIGN )
			{
				buttonTransform.FindChild( "font" ).gameObject.SetActive( false );
				buttonTransform.FindChild( "LblTitle" ).gameObject.SetActive( true );
				buttonTransform.FindChild( "LblTitle" ).GetComponent<UILabel>().text = description.strTbl[i];
			}
			else
			{
				buttonTransform.FindChild( "LblTitle" ).gameObject.SetActive( false );
				buttonTransform.FindChild( "font" ).gameObject.SetActive( true );
				string strCommandImage = ( bCollider == true ) ? strCommandNameTable[i] + "_0" : "13_btn_gallery_font_hatena_3";
				
				// The story menu never uses the placeholder. A disabled story row shows its own
				// name with a _3 suffix instead; row 2 disabled gives arrayCommandNameTable[0][2]
				// plus _3.
				if( description.type == TYPE.STORY )
				{
					strCommandImage = strCommandNameTable[i] +( ( bCollider == true ) ? "_0" : "_3" );
				}
				
				UISprite uiCommandImage = buttonTransform.FindChild("font").GetComponent<UISprite>();
				uiCommandImage.spriteName = strCommandImage;
				UISpriteData spriteData = uiCommandImage.atlas.GetSprite( strCommandImage );
				// The atlas width is scaled by 1.5 and passed through Global.Range with limits 0
				// and 700.
				uiCommandImage.width = (int)Global.Range( spriteData.width *1.5f, 0.0f, 700.0f );
			}

			itemList.Add(go);
		}

		// The story menu uses wider item spacing and a shorter panel than the other lists.
		if( description.type == TYPE.STORY )
		{
			CUIListRootV_Panel.Description listRootDescription =
				new CUIListRootV_Panel.Description(itemList)
					.Position( -36.0f, -30.0f ).Size( 1000.0f, 900.0f ).ItemPadding( 0.0f, 50.0f ).MaxPerLine( 1 );
			Create(listRootDescription);
		}
		else
		{
			CUIListRootV_Panel.Description listRootDescription =
				new CUIListRootV_Panel.Description(itemList)
					.Position( -36.0f, -30.0f ).Size( 1000.0f, 1000.0f ).ItemPadding( 0.0f, 10.0f ).MaxPerLine( 1 );
			Create(listRootDescription);
		}

		CUIUtl.AdjustDepthWidget( scrollbar, 3 );

		// Registering each button with the drag panel lets a drag that starts on a button scroll
		// the list.
		itemList.ForEach(go => AddUIDragPanelContents( go.transform.FindChild( "Button" ).gameObject ));

		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		// Return reports INPUT.RETURN under EVENT_GALLERY_MENU_LIST, the value the owner's click
		// callback checks.
		CUIMainHeader.Description headerDescription = new CUIMainHeader.Description( arrayMainHeaderTitle[(int)description.type] ).AddReturn( CUIManager.UI_PARTS_ID.EVENT_GALLERY_MENU_LIST, (int)INPUT.RETURN );
		header.Create( headerDescription );

		{	//	animation in
			SetAnimationSlideRight( true, new GameObject[]{ uiPartsList[(int)PARTS.LIST] } );
		}

		{	//	ナレーション
			// This initial message stays only if the type matches none of the cases below.
			MSG_ID msgID = MSG_ID.MENU_GALLERY_MAIN_ONE;
			switch( description.type )
			{
			case TYPE.STORY:				msgID = MSG_ID.MENU_GALLERY_EVENT_MAIN_ONE;				break;
			case TYPE.CHARACTER:			msgID = MSG_ID.MENU_GALLERY_EVENT_CHARA_ONE;			break;
			case TYPE.SKILL_CHARACTER:		msgID = MSG_ID.MENU_GALLERY_SKILL_CHARA_ONE;			break;
			case TYPE.COSTUME_CHARACTER:	msgID = MSG_ID.MENU_GALLERY_COSTUME_CHARA_ONE;			break;
			case TYPE.MAIN_STORY:			msgID = MSG_ID.MENU_GALLERY_EVENT_MAINEPISODE_ONE;		break;
			case TYPE.CAMPAIGN:				msgID = MSG_ID.MENU_GALLERY_EVENT_CAMPAIGN_ONE;			break;
			}
			CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( msgID ) );
		}
	}
#endregion

#region ClassDefinition
	public class Description
	{
		public TYPE					type;
		public CMainMenuSceneBase	mainMenuSceneBase;
		public int[,]				numTbl;
		public bool[]				bValidTbl;
		public string[]				strTbl;

		/// <summary>
		/// For skill and costume menus; counts come from the scene, so numTbl is null.
		/// </summary>
		public Description( TYPE _type, CMainMenuSceneBase _mainMenuSceneBase, bool[] _bValidTbl )
		{
			type				= _type;
			mainMenuSceneBase	= _mainMenuSceneBase;
			numTbl				= null;
			bValidTbl			= _bValidTbl;
		}

		/// <summary>
		/// For the story and character menus: counts come from numTbl and, for characters,
		/// visibility from bValidTbl.
		/// </summary>
		public Description( TYPE _type, int[,] _numTbl, bool[] _bValidTbl )
		{
			type				= _type;
			numTbl				= _numTbl;
			bValidTbl			= _bValidTbl;
		}

		/// <summary>
		/// For episode and campaign menus: strTbl gives button titles and the row count. bValidTbl
		/// stays null, which Create does not read for these types.
		/// </summary>
		public Description( TYPE _type, string[] _strTbl, int[,] _numTbl )
		{
			type				= _type;
			numTbl				= _numTbl;
			strTbl				= _strTbl;
		}
	};
#endregion
};
