/*
 * Shows the gallery top menu of five buttons (item, skill card, event, event CG, dress-up), each
 * with an owned count and a total. InitSub lays the buttons out from uiPartsList entries 1 to 5
 * and caches the count labels. Create then fills in the counts and enables a button only when it
 * has something to show; the skill card and dress-up buttons are always enabled. The static
 * counters work from fixed data and saved flags and can be called on their own.
 */
using UnityEngine;

public class CUIGalleryList : CUIParts
{
	public class Description
	{
		public Description()
		{
		}
	}

	private enum PARTS
	{
		MAIN,
		BTN_ITEM,
		BTN_SKILL_CARD,
		BTN_EVENT,
		BTN_EVENT_CG,
		BTN_DRESSUP,
		NUM,
	}

	/// <summary>
	/// Values 0 to 4 follow the BTN order, which is also the user id InitSub gives each button;
	/// CANCEL is -1.
	/// </summary>
	public enum COMMAND
	{
		CANCEL = -1,
		ITEM,
		SKILL_CARD,
		EVENT,
		EVENT_CG,
		DRESSUP,
	}

	private enum BTN
	{
		ITEM,
		SKILL_CARD,
		EVENT,
		EVENT_CG,
		DRESSUP,
		NUM,
	}

	/// <summary>
	/// Holds the owned and total labels for one button.
	/// </summary>
	private class CProg
	{
		public UILabel lblLblNum;
		public UILabel lblLblMax;
	}

	private CUIMenuButtonController[] ctrlMenuBtn = new CUIMenuButtonController[(int)BTN.NUM];

	/// <summary>
	/// Five entries, indexed by BTN.
	/// </summary>
	private CProg[] prog =
	{
		new CProg(),
		new CProg(),
		new CProg(),
		new CProg(),
		new CProg(),
	};

	public CUIGalleryList()
	{
	}

	public override void OnClick( int userId )
	{
	}

	public override void InitSub()
	{
		base.InitSub();

		UIAtlas atlasMMEdit = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMMEdit" );
		for( int i=0;i<(int)BTN.NUM;++i )
		{
			// Entry 0 of uiPartsList is skipped and the buttons are stacked 240 apart, from y 434
			// down to -526.
			ctrlMenuBtn[i] = uiPartsList[1+i].GetComponent< CUIMenuButtonController >();
			ctrlMenuBtn[i].SetPosition( -160, 434 - 240 * i );
			ctrlMenuBtn[i].SetSize( 730, 220 );
			// Clicks report under MM_GALLERY_LIST with the button's BTN index as the user id.
			ctrlMenuBtn[i].SetPartsUserId( CUIManager.UI_PARTS_ID.MM_GALLERY_LIST, i );
			ctrlMenuBtn[i].SetActiveBaseSprite( true );
			ctrlMenuBtn[i].SetBaseSprite( atlasMMEdit, "15_btn_gacha_point_0", UISprite.Type.Advanced );
			ctrlMenuBtn[i].SetActiveIconSprite( true );
			ctrlMenuBtn[i].AdjustDepthWidget( 2 );
			ctrlMenuBtn[i].SetBatchNum( 0 );
		}
		ctrlMenuBtn[(int)BTN.ITEM].SetIconSprite( atlasMMEdit, "13_btn_gallery_font_item_0", UISprite.Type.Simple );
		ctrlMenuBtn[(int)BTN.ITEM].SetSizeIcon( 297, 88 );
		ctrlMenuBtn[(int)BTN.SKILL_CARD].SetIconSprite( atlasMMEdit, "13_btn_gallery_font_skill_0", UISprite.Type.Simple );
		ctrlMenuBtn[(int)BTN.SKILL_CARD].SetSizeIcon( 438, 88 );
		ctrlMenuBtn[(int)BTN.EVENT].SetIconSprite( atlasMMEdit, "13_btn_gallery_font_event_0", UISprite.Type.Simple );
		ctrlMenuBtn[(int)BTN.EVENT].SetSizeIcon( 288, 88 );
		ctrlMenuBtn[(int)BTN.EVENT_CG].SetIconSprite( atlasMMEdit, "13_btn_gallery_font_eventcg_0", UISprite.Type.Simple );
		ctrlMenuBtn[(int)BTN.EVENT_CG].SetSizeIcon( 432, 90 );
		ctrlMenuBtn[(int)BTN.DRESSUP].SetIconSprite( atlasMMEdit, "13_btn_gallery_font_dress_0", UISprite.Type.Simple );
		ctrlMenuBtn[(int)BTN.DRESSUP].SetSizeIcon( 402, 88 );

		Transform tr = uiParts.transform;
		prog[(int)BTN.ITEM].lblLblNum = tr.FindChild( "LblItemNum" ).GetComponent< UILabel >();
		prog[(int)BTN.ITEM].lblLblMax = tr.FindChild( "LblItemMax" ).GetComponent< UILabel >();
		prog[(int)BTN.SKILL_CARD].lblLblNum = tr.FindChild( "LblSkillCardNum" ).GetComponent< UILabel >();
		prog[(int)BTN.SKILL_CARD].lblLblMax = tr.FindChild( "LblSkillCardMax" ).GetComponent< UILabel >();
		prog[(int)BTN.EVENT].lblLblNum = tr.FindChild( "LblEventNum" ).GetComponent< UILabel >();
		prog[(int)BTN.EVENT].lblLblMax = tr.FindChild( "LblEventMax" ).GetComponent< UILabel >();
		prog[(int)BTN.EVENT_CG].lblLblNum = tr.FindChild( "LblEventCGNum" ).GetComponent< UILabel >();
		prog[(int)BTN.EVENT_CG].lblLblMax = tr.FindChild( "LblEventCGMax" ).GetComponent< UILabel >();
		prog[(int)BTN.DRESSUP].lblLblNum = tr.FindChild( "LblDressUpNum" ).GetComponent< UILabel >();
		prog[(int)BTN.DRESSUP].lblLblMax = tr.FindChild( "LblDressUpMax" ).GetComponent< UILabel >();
	}

	protected override void DestroySub()
	{
	}

	public override void ExecuteAnimIn()
	{
		SetAnimationSlideRight( true, uiParts );
	}

	public override void ExecuteAnimOut()
	{
		SetAnimationSlideRight( false, uiParts );
	}

	public virtual void Create( Description description )
	{
		int itemGalleryAll, itemGalleryGet;
		GetAllAndGetGalleryItemNum( out itemGalleryAll, out itemGalleryGet );
		int skillGalleryAll, skillGalleryGet;
		GetAllAndGetGallerySkillNum( out skillGalleryAll, out skillGalleryGet );
		int costumeGalleryAll, costuneGalleryGet;
		GetAllAndGetGalleryCostumeNum( out costumeGalleryAll, out costuneGalleryGet );

		// The order must match BTN. The item button needs at least one owned item and the event
		// buttons need at least one entry.
		bool[] activeMenu = {
			( itemGalleryGet > 0 ),
			( true ),
			( CGameData.GetEventGalleryNum() > 0 ),
			( CGameData.GetEventStillGalleryNum() > 0 ),
			( true ),
		};
		for( int i=0;i<(int)BTN.NUM;++i )
		{
			// A disabled button also has touch turned off, so the state and input stay in step.
			ctrlMenuBtn[i].SetState( activeMenu[i] ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
			ctrlMenuBtn[i].SetEnableTouch( activeMenu[i] );
		}
		prog[(int)BTN.ITEM].lblLblNum.text = itemGalleryGet.ToString();
		prog[(int)BTN.ITEM].lblLblMax.text = itemGalleryAll.ToString();
		prog[(int)BTN.SKILL_CARD].lblLblNum.text = skillGalleryGet.ToString();
		prog[(int)BTN.SKILL_CARD].lblLblMax.text = skillGalleryAll.ToString();
		prog[(int)BTN.EVENT].lblLblNum.text = CGameData.GetEventGalleryNum().ToString();
		prog[(int)BTN.EVENT].lblLblMax.text = CGameData.GetEventGalleryMaxNum().ToString();
		prog[(int)BTN.EVENT_CG].lblLblNum.text = CGameData.GetEventStillGalleryNum().ToString();
		prog[(int)BTN.EVENT_CG].lblLblMax.text = CGameData.GetEventStillGalleryMaxNum().ToString();
		prog[(int)BTN.DRESSUP].lblLblNum.text = costuneGalleryGet.ToString();
		prog[(int)BTN.DRESSUP].lblLblMax.text = costumeGalleryAll.ToString();
	}

	/// <summary>
	/// Counts items that have fixed data and a nonzero galleryNo, and counts one as owned when its
	/// ITEM flag is set. The loop starts at index 0.
	/// </summary>
	public static void GetAllAndGetGalleryItemNum( out int all, out int get )
	{
		int	itemDataNum = CGameData.GetFixedItemDataNum();
		all = get = 0;
		for( int index = 0; index < itemDataNum; index++ )
		{
			CFixedItemData fixedItemData = CGameData.GetFixedItemData( index );
			if( fixedItemData == null || fixedItemData.galleryNo == 0 )
			{
				continue;
			}
			if( CValiableDataMgr.ITEM.GetFlag( index ) )
			{
				get++;
			}
			all++;
		}
	}

	public static void GetAllAndGetGallerySkillNum( out int skillGalleryAll, out int skillGalleryGet )
	{
		skillGalleryAll = 0;
		skillGalleryGet = 0;
		int	skillDataNum = CGameData.GetFixedSkillDataNum();
		if( skillDataNum <= 0 )
		{
			Global.Assert( false );
			return;
		}

		// Both maps are indexed by skill id, so several items sharing one skill count only once.
		var	skillLotteryMap	= new bool[ skillDataNum ];
		var	skillGetMap		= new bool[ skillDataNum ];

		CItemData itemData	= CGameData.GetItemData();

		// Item ids start at 1. Items with no category, no valid skill, a skill with galleryNo 0,
		// or a non-playable character are skipped.
		for( int itemId = 1; itemId < CGameData.GetFixedItemDataNum(); itemId++ )
		{
			CFixedItemData fixedItemData = CGameData.GetFixedItemData( itemId );
			if( fixedItemData == null )
			{
				Global.Warn();
				continue;
			}
			if( fixedItemData.category == CGameData.ITEM_CATEGORY.NONE )
			{
				continue;
			}
			int skillID = fixedItemData.skill;
			if( !CGameData.IsSkillIDValid( skillID ) )
			{
				continue;
			}
			CFixedSkillData fixedSkillData = CGameData.GetFixedSkillData( skillID );
			if( fixedSkillData == null )
			{
				Global.Warn();
				continue;
			}
			// ギャラリー的に0なら除外。
			if( fixedSkillData.galleryNo == 0 )
			{
				continue;
			}
			// 配布キャラは除外。
			CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( fixedSkillData.characterID );
			if( fixedCharacterData == null )
			{
				Global.Warn();
				continue;
			}
			if( !fixedCharacterData.playable )
			{
				continue;
			}
			// A skill is counted in the total as soon as any qualifying item has it, and it counts
			// as owned only when that item's flag is set.
			skillLotteryMap[skillID] = true;
			// 未入手ならここをスルーする。
			if( !itemData.GetFlag( itemId ) )
			{
				continue;
			}
			skillGetMap[skillID] = true;
		}

		foreach( var item in skillLotteryMap )
		{
			if( item )
			{
				skillGalleryAll++;
			}
		}

		foreach( var item in skillGetMap )
		{
			if ( item )
			{
				skillGalleryGet++;
			}
		}
	}

	public static void GetAllAndGetGalleryCostumeNum( out int costumeGalleryAll, out int costuneGalleryGet )
	{
		// 衣装コンプは配布を抜かす。
		costumeGalleryAll = 0;
		costuneGalleryGet = 0;
		int	costumeDataNum = CGameData.GetFixedCostumeDataNum();
		if( costumeDataNum <= 0 )
		{
			Global.Assert( false );
			return;
		}

		CCostumeGalleryData	costumeGalleryData = CGameData.GetCostumeGalleryData();
		// Costume ids start at 1. A costume counts toward the total when its modelID is positive,
		// its character is playable and its galleryNo is nonzero, and it counts as owned when its
		// gallery flag is set.
		for( int costumeId = 1; costumeId < costumeDataNum; costumeId++ )
		{
			CFixedCostumeData fixedCostumeData	= CGameData.GetFixedCostumeData( costumeId );
			if( fixedCostumeData == null )
			{
				Global.Warn();
				continue;
			}
			// A non-positive modelID only warns and skips, so such rows affect neither count.
			if( fixedCostumeData.modelID <= 0 )
			{
				Global.Warn();
				continue;
			}
			// 配布キャラはカウントしない。
			CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( fixedCostumeData.characterID );
			if( fixedCharacterData == null )
			{
				Global.Warn();
				continue;
			}
			if( !fixedCharacterData.playable )
			{
				continue;
			}
			// さらに、galleryNoが0のものは除外したい。
			if( fixedCostumeData.galleryNo == 0 )
			{
				continue;
			}
			costumeGalleryAll++;
			if( !costumeGalleryData.GetFlag( costumeId ) )
			{
				continue;
			}
			costuneGalleryGet++;
		}
	}
}
