/*
 * Drives a party-member selection screen that builds on the character selection list. Create reads
 * the party slot's current member and lists every joined character. It then fills a detail panel
 * with stats, three characteristics and four equipment buttons. OnClick refreshes the panel and
 * Decide button when a list entry is picked, and opens an item-information part for an equipment
 * button. That part hides every UI part while open, and the INFO_RETURN command destroys it and
 * shows them again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIMMPartySelectCharacter : CUISelectCharacterList
{
	/// <summary>
	/// Identifies which party and which member slot is being edited; the defaults -1 and MEMBER.NUM
	/// are left in place only if the caller passes them.
	/// </summary>
	public class Description
	{
		public int partyID = -1;
		public CPartyData.MEMBER memberID = CPartyData.MEMBER.NUM;

		public Description (int party, CPartyData.MEMBER member)
		{
			partyID = party;
			memberID = member;
		}
	}

	/// <summary>
	/// Indexes into uiPartsList; EQUIPMENT_BTN is 4 and the four equipment buttons occupy indices 4
	/// to 7, so nothing may be inserted after it.
	/// </summary>
	private enum PARTS
	{
		LIST = 0,
		SELECT_LIST,

		SELECT_CHARACTER,
		DECIDE_BTN,
		EQUIPMENT_BTN,
	}

	/// <summary>
	/// Equipment buttons use WEAPON_BTN minus the slot index, so slot 0 is -200 and slot 3 is -203.
	/// </summary>
	public enum COMMAND
	{
		DECIDE = -1000,
		WEAPON_BTN = -200,
		PROTECTOR_BTN = -201,
		ACCESSORY_BTN = -202,
		PARTNER_BTN = -203,

		INFO_RETURN = -205,
	}

	// REMMOVE用のCharacterID
	private const int REMOVE_ID = 0;

	// 初期設定のidx
	private int partyID = -1;
	private CPartyData.MEMBER memberID = CPartyData.MEMBER.NUM;

	// 初期設定のキャラID
	private int initCharacterID;
	// REMOVEを起動するかどうか
	private bool    enableRemove;

	private GameObject goStlChara;
	private UITexture texStlChara;
	private GameObject goSprEquipKind;
	private UISprite sprSprEquipKind;
	private UILabel lblLblCharaName;
	private UILabel lblLblHPNum;
	private UILabel lblLblATKNum;
	private UILabel lblLblDEFNum;
	private UILabel lblLblMOVENum;
	private UILabel lblLblGATHERNum;


	private UILabel[] lblLblPropertyName = new UILabel[3];
	private UILabel[] lblLblPropertyExp = new UILabel[3];

	/// <summary>
	/// Non-null only while the item-information part is open; OnClick uses it to block a second
	/// open and to know there is something to close.
	/// </summary>
	private CUIItemInformation itemInfo;

	/// <summary>
	/// True only for the four equipment IDs -203 to -200, so DECIDE and INFO_RETURN fall outside
	/// the range.
	/// </summary>
	protected bool IsEquipUserID( int userID) {
		return (int)COMMAND.PARTNER_BTN <= userID && userID <= (int)COMMAND.WEAPON_BTN;
	}

	/// <summary>
	/// The base class handles the list selection first, so selectID and selectedIDList are already
	/// updated when the panel is refreshed here.
	/// </summary>
	public override void OnClick( int userID)
	{
		base.OnClick( userID);

		if( IsIDUserID( userID))
		{
			SetupCharacterInfo();
			SetupDecideBtn();
		}
		else if( IsEquipUserID( userID))
		{
			// Reverses the ID assigned in SetupCharacterInfo: userID -202 gives -200 - (-202) = 2,
			// the third equipment slot.
			int equipKind = (int)COMMAND.WEAPON_BTN - userID;
			ulong containerID = CGameData.GetEquipmentContainerID( selectID, (CCharacterData.EQUIPMENT)( equipKind));

			if( itemInfo == null) {
				OpenItemInformation( containerID);
			}
		}
		else if( userID == (int)CUIMMPartySelectCharacter.COMMAND.INFO_RETURN)
		{
			// Ignored while the screen mask is active, leaving the panel open until a later return
			// click.
			if(itemInfo != null && !CUIScreenMask.IsActive())
			{
				// アイテム情報破棄時に呼ばれる
				itemInfo.callbackDestroyFunc = () => {
					uiPartsList.ForEach( (GameObject go) => {
						go.SetActive( true);
					});
				};

				itemInfo.DestroyUIParts();
				// Clearing the reference lets the next equipment click open a new panel.
				itemInfo = null;
			}
		}
	}

	/// <summary>
	/// Looks up the detail widgets by child name under the SELECT_CHARACTER part; a missing child
	/// name fails here.
	/// </summary>
	public override void InitSub()
	{
		base.InitSub();

		Transform ptSelectCharacter = uiPartsList[(int)PARTS.SELECT_CHARACTER].transform;
		goStlChara = ptSelectCharacter.FindChild("StlChara").gameObject;
		texStlChara = goStlChara.GetComponent<UITexture>();
		goSprEquipKind = ptSelectCharacter.transform.FindChild("SprEquipKind").gameObject;
		sprSprEquipKind = goSprEquipKind.GetComponent<UISprite>();
		lblLblCharaName = ptSelectCharacter.FindChild("LblCharaName").GetComponent<UILabel>();
		lblLblHPNum = ptSelectCharacter.FindChild("LblHPNum").GetComponent<UILabel>();
		lblLblATKNum = ptSelectCharacter.FindChild("LblATKNum").GetComponent<UILabel>();
		lblLblDEFNum = ptSelectCharacter.FindChild("LblDEFNum").GetComponent<UILabel>();
		lblLblMOVENum = ptSelectCharacter.FindChild("LblMOVENum").GetComponent<UILabel>();
		lblLblGATHERNum = ptSelectCharacter.FindChild("LblGATHERNum").GetComponent<UILabel>();
		for( int i = 0; i < 3; ++i)
		{
			lblLblPropertyName[i] = ptSelectCharacter.FindChild("LblPropertyName" + i.ToString()).GetComponent<UILabel>();
			lblLblPropertyExp[i] = ptSelectCharacter.FindChild("LblPropertyExp" + i.ToString()).GetComponent<UILabel>();
		}

		// Positions for equipment slots 0 to 3 in that order, applied to uiPartsList indices 4 to
		// 7.
		Vector2[] arrVecPivot = new Vector2[]
		{
			new Vector2( -85f, 160),
			new Vector2( 247f, 160),
			new Vector2( 413,  160),
			new Vector2( 81f,  160),
		};

		for( int i = 0; i < 4; ++i)
		{
			CUIListElementController ctrlListElement = uiPartsList[(int)PARTS.EQUIPMENT_BTN + i].GetComponent<CUIListElementController>();
			ctrlListElement.SetPosition( arrVecPivot[i].x, arrVecPivot[i].y);
			ctrlListElement.SetScale( 0.95122f, 0.95122f);
			ctrlListElement.AdjustDepthWidget( 2);
		}

		CUIMenuButtonController ctrlDecide = uiPartsList[(int)PARTS.DECIDE_BTN].GetComponent<CUIMenuButtonController>();
		ctrlDecide.SetPosition(359f, -848f);
		ctrlDecide.SetSize( 300f, 144f);
		ctrlDecide.SetBaseSprite( CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMainMenu"), "90_btn_kettei_0", UISprite.Type.Simple);
		// Routes the Decide press back to this part as COMMAND.DECIDE; this class has no branch
		// for it, so it reaches only the base OnClick.
		ctrlDecide.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER, (int)CUIMMPartySelectCharacter.COMMAND.DECIDE);
		ctrlDecide.AdjustDepthWidget( 1);
		ctrlDecide.clickSE = SE_ID.DECIDE;
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
		// Only the detail panel slides; the list parts are animated by the base call.
		SetAnimationSlideRight( true, new GameObject[]{ uiPartsList[(int)PARTS.SELECT_CHARACTER]});
	}	
	
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		SetAnimationSlideRight( false, new GameObject[]{ uiPartsList[(int)PARTS.SELECT_CHARACTER]});
	}

	/// <summary>
	/// Init must run first because it sets initCharacterID, selectID and enableRemove, which the
	/// list building below reads.
	/// </summary>
	public virtual void Create( Description description)
	{
		Init( description);

		List< int> listInfo = new List<int>();
		if( enableRemove) {
			// The remove entry goes first, and DisableSort below keeps it there.
			listInfo.Add(REMOVE_ID);
		}

		// Only characters with the JOINED flag are offered, in the order the character list stores
		// them.
		CValiableDataMgr.CHARACTER.LIST.ForEach(delegate(CCharacterData data) {
			if(data.GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED)) {
				listInfo.Add((int)data.GetCharacterID());
			}
		});

		List<int> listFirstSelected = new List<int>();
		int firstFocusID = -1;
		if( CGameData.IsCharacterIDValid( initCharacterID)) {
			listFirstSelected.Add(initCharacterID);
			// IndexOf returns -1 when the current member is not among the listed characters, which
			// is passed on unchanged as the focus index.
			firstFocusID = listInfo.IndexOf(initCharacterID);
		}

		CUISelectCharacterList.Description listDesc = new CUISelectCharacterList.Description(
			CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER, listInfo
			).Position(0, -339).Size(1008, 533).SelectedIDList(listFirstSelected).InitFocusID(firstFocusID).DisableSort();
		
		Create( listDesc);
		// Fills the panel and Decide state for the initial selection, since no click has happened
		// yet.
		SetupCharacterInfo();
		SetupDecideBtn();
		SelfClassSetupAnimationIn(typeof(CUIMMPartySelectCharacter));
	}

	protected override void SetupListElement( int characterID, CUIListElementController ctrlListElement)
	{
		ctrlListElement.InitDisp();
		ctrlListElement.AdjustDepthWidget( 30);

		// REMOVE_ID 0 draws a remove entry with no character data.
		if( characterID == REMOVE_ID)
		{
			ctrlListElement.SetBaseType( CUIListElementController.BASE_TYPE.REMOVE);

			ctrlListElement.SetEquipKind( 0);
		}
		else
		{
			CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( characterID);
			CCharacterData characterData = CGameData.GetCharacterData( characterID);
			if( fixedCharacterData == null || characterData == null)
			{
				// Missing data leaves the element as InitDisp set it.
				Global.Assert( false);
				return;
			}

			ctrlListElement.SetType( CUIListElementController.TYPE.CHARACTOR, characterID);
			ctrlListElement.SetLevel( CUIListElementController.SLevelParam.none);
			// Marks the character that currently holds this party slot.
			ctrlListElement.SetParty( characterID == initCharacterID);
			ctrlListElement.SetEquipKind( (int)CGameData.GetEquipmentKind( characterID));
		}
	}

	/// <summary>
	/// No per-element effect here; the visible reaction to a selection is the panel refresh in
	/// OnClick.
	/// </summary>
	protected override void SelectListElement( int characterID, CUIListElementController ctrlListElement)
	{
	}

	protected override void UnselectListElement( int characterID, CUIListElementController ctrlListElement)
	{
	}

	private void Init( Description description)
	{
		partyID = description.partyID;
		memberID = description.memberID;

		CPartyData pd = CGameData.GetPartyData( partyID);
		// If the party is missing, initCharacterID, selectID and enableRemove keep their earlier
		// values.
		if( pd == null)
		{
			Global.Assert( false);
			return;
		}

		// 今セットされているIDで初期登録
		initCharacterID = pd.GetMember( memberID);
		// Starts the selection on the current member so the panel shows that character
		// immediately.
		selectID = initCharacterID;
		enableRemove = false;
	}

	private void SetupCharacterInfo()
	{
		// Covers an empty slot or a cleared selection by showing placeholders.
		if( !CGameData.IsCharacterIDValid( selectID))
		{
			SetupCharacterInfoEmpty();
			return;
		}

		CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( selectID);
		CCharacterData characterData = CGameData.GetCharacterData( selectID);
		if( fixedCharacterData == null || characterData == null)
		{
			Global.Assert( false);
			SetupCharacterInfoEmpty();
			return;
		}

		goStlChara.SetActive( true);
		CSingleton<CUICharaStlManager>.Instance.SetupTexture( texStlChara, CUICharaStlManager.CALL_TYPE.FACE_440x540, selectID);

		lblLblCharaName.text = fixedCharacterData.name;
		lblLblHPNum.text = CGameData.GetCharacterMaxHitPoint( selectID).ToString();
		lblLblATKNum.text = CGameData.GetCharacterAttack( selectID).ToString();
		lblLblDEFNum.text = CGameData.GetCharacterDefense( selectID).ToString();
		lblLblMOVENum.text = CGameData.GetCharacterMove( selectID).ToString();
		lblLblGATHERNum.GetComponent< UILabel>().text = CGameData.GetCharacterGather( selectID).ToString();

		for( int i = 0; i < 3; ++i)
		{
			CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID = fixedCharacterData.arrayCharacteristicID[i];
			CFixedCharacteristicData characteristicData = CGameData.GetFixedCharacteristicData( (int)characteristicID);
			// A characteristic with no data leaves its name and explanation blank.
			lblLblPropertyName[i].text = characteristicData == null ? string.Empty :  characteristicData.name;
			lblLblPropertyExp[i].text = characteristicData == null ? string.Empty :  characteristicData.explanation;
		}
	
		for( int i = 0; i < 4; ++i)
		{
			CUIListElementController ctrlListElement = uiPartsList[(int)PARTS.EQUIPMENT_BTN + i].GetComponent<CUIListElementController>();
			ctrlListElement.InitDisp();
			ctrlListElement.AdjustDepthWidget( 30);

			// The loop index doubles as the EQUIPMENT value, so slot i reads the i-th equipment
			// container.
			CCharacterData.EQUIPMENT equip = ( CCharacterData.EQUIPMENT) i;
			ulong containerID = CGameData.GetEquipmentContainerID( selectID, equip);
			if( CValiableDataMgr.IsValidContainerID( containerID))
			{
				CContainerData data = CGameData.GetContainerData( containerID);
				if( data == null)
				{
					// On bad container or item data the slot is skipped after InitDisp, with no
					// item shown.
					Debug.Log("containerID = " + containerID);
					Global.Assert( false);
					continue;
				}

				int itemId = data.GetItemID();
				if( !CGameData.IsItemIDValid( itemId))
				{
					Global.Assert( false);
					continue;
				}

				CFixedItemData fixedItemData = CGameData.GetFixedItemData( data.GetItemID());
				ctrlListElement.SetType( CUIListElementController.TYPE.ITEM, fixedItemData.stillID);
				ctrlListElement.SetRank( fixedItemData.rank);
				ctrlListElement.SetLevel( CLevelParamExtention.GetLevelParam( data));
				// Assigns WEAPON_BTN - i so OnClick can recover the slot; i = 1 gives -201.
				ctrlListElement.GetUIButtonClickAnimation().SetPartsUserId( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER, (int)COMMAND.WEAPON_BTN - i);
				ctrlListElement.SetEffect( fixedItemData.extraFlag);
				ctrlListElement.SetEffectBack(fixedItemData.GetEquipSpecialCategory());
				ctrlListElement.SetEffectB( CGameData.IsDerivedItem( itemId));
				ctrlListElement.SetEquipKind( (int)fixedItemData.GetColorCharge());
			}
			else
			{
                // An empty slot cannot be touched, so OnClick never receives its ID.
                ctrlListElement.SetEnableTouch( false);
                ctrlListElement.SetState( CUIListElementControllerBase.STATE.DISABLE);
				ctrlListElement.SetEffect( false);
				ctrlListElement.SetEffectB( false);
				ctrlListElement.SetEquipKind( 0);
			}
		}
	}

	private void SetupCharacterInfoEmpty()
	{
		goStlChara.SetActive( false);

		// Placeholder text stands in for every stat so no previous character's values remain.
		lblLblCharaName.text = "－－－";
		lblLblHPNum.text = "---";
		lblLblATKNum.text = "---";
		lblLblDEFNum.text = "---";
		lblLblMOVENum.text = "---";
		lblLblGATHERNum.text = "---";

		for( int i = 0; i < 3; ++i)
		{
			lblLblPropertyName[i].text = string.Empty;
			lblLblPropertyExp[i].text = string.Empty;
		}
	
		// All four equipment buttons are disabled, since there is no character to read equipment
		// from.
		for( int i = 0; i < 4; ++i)
		{
			CUIListElementController ctrlListElement = uiPartsList[(int)PARTS.EQUIPMENT_BTN + i].GetComponent<CUIListElementController>();
			ctrlListElement.InitDisp();
			ctrlListElement.AdjustDepthWidget( 30);

			ctrlListElement.SetEnableTouch( false);
			ctrlListElement.SetState( CUIListElementControllerBase.STATE.DISABLE);
		}
	}

	private void SetupDecideBtn()
	{
		CUIMenuButtonController ctrlDecide = uiPartsList[(int)PARTS.DECIDE_BTN].GetComponent<CUIMenuButtonController>();
		// Decide is usable only while the base list holds at least one selected ID.
		if( 0 < selectedIDList.Count)
		{
			ctrlDecide.SetState( CUIMenuButtonController.STATE.NORMAL);
			ctrlDecide.SetEnableTouch( true);
		}
		else
		{
			ctrlDecide.SetState( CUIMenuButtonController.STATE.DISABLE);
			ctrlDecide.SetEnableTouch( false);
		}
	}

	private void OpenItemInformation( ulong containerID)
	{
		// Hides every part before the item panel is created; the INFO_RETURN callback in OnClick
		// reverses this.
		uiPartsList.ForEach( (GameObject go) => {
			go.SetActive( false);
		});

		itemInfo = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.ITEM_INFORMATION) as CUIItemInformation;
		// The return button sends INFO_RETURN back to this part, which is how OnClick learns to
		// close the panel.
		CUIItemInformation.Description description = new CUIItemInformation.Description( containerID).EnableReturn( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER, (int)CUIMMPartySelectCharacter.COMMAND.INFO_RETURN).SetHeaderBasePosY( 746f);
		itemInfo.Create( description);
	}
}
