/*
 * Drives one list entry built from a prefab. Awake looks up the named child widgets once, and
 * callers then show, hide and restyle those children through the Set methods to display an item or
 * character icon, rank, level or experience digits, and status badges. InitDisp puts every part
 * back to a default look so that one instance can be reused for another entry, and it also undoes
 * the widget depth shift tracked in adjustDepthWidget. The button background sprite name is
 * rebuilt from baseType and state whenever either one changes. The equip text and equip character
 * badges blink in Update from a static flag shared by every instance, and that flag only changes
 * while EnableTimer runs as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class CUIListElementController : CUIListElementControllerBase
{
	// メンバ[Unity System]

	private UISprite	sprBtnSprite;
	/// <summary>
	/// Each go/spr or go/tex pair is a child object and its widget, found by name in Awake. The
	/// children whose lookup is guarded stay null when the prefab has no such child, and the
	/// methods that use them check for null first.
	/// </summary>
	private GameObject	goStlItem;
	private UITexture	texStlItem;
	private GameObject	goStlChara;
	private UITexture	texStlChara;
	private GameObject	goSprPlus;
	private UISprite	sprSprPlus;
	private GameObject	goSprRank;
	private UISprite	sprSprRank;
	private GameObject	goSprLv;
	private UISprite	sprSprLv;
	/// <summary>
	/// These are six digit slots, with the ones place first. SetLevel uses slots 0 to 2 and SetExp
	/// uses all six, so the two methods write to the same first three objects.
	/// </summary>
	private GameObject	goSprLvNum0;
	private GameObject	goSprLvNum1;
	private GameObject	goSprLvNum2;
	private GameObject	goSprLvNum3;
	private GameObject	goSprLvNum4;
	private GameObject	goSprLvNum5;
	private UISprite	sprSprLvNum0;
	private UISprite	sprSprLvNum1;
	private UISprite	sprSprLvNum2;
	private UISprite	sprSprLvNum3;
	private UISprite	sprSprLvNum4;
	private UISprite	sprSprLvNum5;
	private GameObject	goSprCheck;
	private GameObject	goSprCharaName;
	private UISprite	sprSprCharaName;
	private GameObject	goSprLock;
	private UISprite	sprSprLock;
	private GameObject	goSprEquipKind;
	private UISprite	sprSprEquipKind;
	private GameObject	goSprLvMax;
	private GameObject	goSprCursor;
	private GameObject	goSprEquipString;
	private UISprite	sprSprEquipString;
	private GameObject	goSprEquipChara;
	private UISprite	sprSprEquipChara;
	private GameObject 	goSprNotMix;
	private GameObject 	goSprNew;
	private GameObject	goSprEffect;
	private GameObject	goTxtEffectBack;
	private GameObject	goSprEffectB;

	// メンバ

	private CUIButtonClickAnimation	uiBtnClickAnim;
	/// <summary>
	/// baseType and state together choose the background sprite name in UpdateBtnSprite.
	/// </summary>
	private BASE_TYPE				baseType;
	private STATE					state;
	/// <summary>
	/// This is the net depth offset applied through AdjustDepthWidget. InitDisp applies its
	/// negation and then resets it to zero.
	/// </summary>
	public int						adjustDepthWidget;

	// 定義

	public enum BASE_TYPE
	{
		NORMAL,
		REMOVE,
		NUM,
	}

	public enum TYPE
	{
		NONE,
		ITEM,
		CHARACTOR,
		PLUS,
		NUM
	}

	/// <summary>
	/// lv chooses which label sprite sits before the digits. level is the number to show, or -1 to
	/// hide the whole level display. max shows the max marker in place of the digits.
	/// </summary>
	public struct SLevelParam
	{
		public SLevelParam(bool lv, int level, bool max)
		{
			this.lv		= lv;
			this.level	= level;
			this.max	= max;
		}

		/// <summary>
		/// none hides the level display, because its level of -1 takes the first branch of
		/// SetLevel.
		/// </summary>
		static private SLevelParam _none = new SLevelParam(true, -1, false);
		static public SLevelParam none { get { return _none; } }

		public bool				lv;
		public int				level;
		public bool				max;
	}

	// メソッド:static public

	// 点滅ON/OFF
	private static bool		enableTimer = true;
	/// <summary>
	/// Flips the shared blink flag every two seconds and never ends. Nothing happens until a caller
	/// runs it with StartCoroutine, and since the flag is static, every running copy toggles the
	/// same value.
	/// </summary>
	public static IEnumerator EnableTimer()
	{
		while(true)
		{
			yield return new WaitForSeconds(2.0f);

			enableTimer = !enableTimer;
		}
	}

	// メソッド:

	void Awake()
	{
		// The results of these lookups are used without a null check, so the prefab must contain
		// each of these children or Awake throws. The children looked up further down are optional
		// and guarded.
		sprBtnSprite			= transform.FindChild("BtnSprite").gameObject.GetComponent<UISprite>();

		goStlItem				= transform.FindChild("StlItem").gameObject;
		texStlItem				= goStlItem.GetComponent<UITexture>();
		goStlChara				= transform.FindChild("StlChara").gameObject;
		texStlChara				= goStlChara.GetComponent<UITexture>();
		goSprPlus				= transform.FindChild("SprPlus").gameObject;
		sprSprPlus				= goSprPlus.GetComponent<UISprite>();
		goSprRank				= transform.FindChild("SprRank").gameObject;
		sprSprRank				= goSprRank.GetComponent<UISprite>();
		goSprLv					= transform.FindChild("SprLv").gameObject;
		sprSprLv				= goSprLv.GetComponent<UISprite>();
		goSprLvNum0				= transform.FindChild("SprNum0").gameObject;
		sprSprLvNum0			= goSprLvNum0.GetComponent<UISprite>();
		goSprLvNum1				= transform.FindChild("SprNum1").gameObject;
		sprSprLvNum1			= goSprLvNum1.GetComponent<UISprite>();
		goSprLvNum2				= transform.FindChild("SprNum2").gameObject;
		sprSprLvNum2			= goSprLvNum2.GetComponent<UISprite>();
		goSprLvNum3				= transform.FindChild("SprNum3").gameObject;
		sprSprLvNum3			= goSprLvNum3.GetComponent<UISprite>();
		goSprLvNum4				= transform.FindChild("SprNum4").gameObject;
		sprSprLvNum4			= goSprLvNum4.GetComponent<UISprite>();
		goSprLvNum5				= transform.FindChild("SprNum5").gameObject;
		sprSprLvNum5			= goSprLvNum5.GetComponent<UISprite>();
		goSprCheck				= transform.FindChild("SprCheck").gameObject;
		goSprCharaName			= transform.FindChild("SprCharaName").gameObject;
		sprSprCharaName			= goSprCharaName.GetComponent<UISprite>();
		Transform	tSprLock	= transform.FindChild("SprLock");
		if(tSprLock != null)
			goSprLock			= tSprLock.gameObject;
		if(tSprLock != null)
			sprSprLock			= tSprLock.GetComponent<UISprite>();
		Transform	tSprEquipKind		= transform.FindChild("SprEquipKind");
		if(tSprEquipKind != null)
			goSprEquipKind		= tSprEquipKind.gameObject;
		if(tSprEquipKind != null)
			sprSprEquipKind		= tSprEquipKind.GetComponent<UISprite>();
		Transform	tSprLvMax= transform.FindChild("SprLvMax");
		if(tSprLvMax != null)
			goSprLvMax			= tSprLvMax.gameObject;
		Transform	tSprCursor= transform.FindChild("SprCursor");
		if(tSprCursor != null)
			goSprCursor			= tSprCursor.gameObject;
		Transform	tSprEquipString= transform.FindChild("SprEquipString");
		if(tSprEquipString != null)
			goSprEquipString	= tSprEquipString.gameObject;
		if(tSprEquipString != null)
			sprSprEquipString	= goSprEquipString.GetComponent<UISprite>();
		Transform tSprNotMix = transform.FindChild("SprNotMix");
		if (tSprNotMix != null)
			goSprNotMix = tSprNotMix.gameObject;
		Transform tSprNew = transform.FindChild("SprNew");
		if (tSprNew != null)
			goSprNew = tSprNew.gameObject;
		Transform tSprEffect= transform.FindChild("SprEffect");
		if(tSprEffect != null)
			goSprEffect			= tSprEffect.gameObject;
		Transform tTxtEffectBack = transform.FindChild("TxtEffectBack");
		if(tTxtEffectBack != null)
			goTxtEffectBack		= tTxtEffectBack.gameObject;
		Transform tSprEffectB = transform.FindChild("SprEffectB");
		if (tSprEffectB != null)
			goSprEffectB = tSprEffectB.gameObject;
		Transform	tSprEquipChara= transform.FindChild("SprEquipChara");
		if(tSprEquipChara != null)
			goSprEquipChara		= tSprEquipChara.gameObject;
		if(tSprEquipChara != null)
			sprSprEquipChara	= goSprEquipChara.GetComponent<UISprite>();

		// The click handling and the user id live on this component, and the user id and click
		// overrides below forward to it.
		uiBtnClickAnim	= gameObject.GetComponent<CUIButtonClickAnimation>();
	}

	void Start()
	{
	}

	void Update()
	{
		// Blinking enables and disables the sprite component, not its object. activeSelf therefore
		// stays as SetEquip or SetEquipChara left it, and the badge still counts as shown while it
		// is blinked off.
		if(sprSprEquipString != null && goSprEquipString.activeSelf)
		{
			sprSprEquipString.enabled	= enableTimer;
		}

		if(sprSprEquipChara != null && goSprEquipChara.activeSelf)
		{
			sprSprEquipChara.enabled	= enableTimer;
		}
	}

	/// <summary>
	/// Returns the prefab path for this element type. Because the method is static, it hides the
	/// base class version, which only asserts.
	/// </summary>
	static public string GetPrefabPath()
	{
		return "UI/Common/ListElement";
	}

	public override void SetState(STATE state)
	{
		// The field has to be stored before the redraw, because UpdateBtnSprite reads it.
		this.state = state;
		UpdateBtnSprite();
	}

	public override STATE GetState()
	{
		return state;
	}

	public override void SetPartsUserId(CUIManager.UI_PARTS_ID partsId, int userId)
	{
		uiBtnClickAnim.SetPartsUserId(partsId, userId);
	}

	public override int GetUserId()
	{
		// Reads back the id that SetPartsUserId stored on the click animation's onClick.
		return uiBtnClickAnim.onClick.userId;
	}

	public override void SetCallOnClick(CUIButtonClickAnimation.CALL_ONCLICK callOnClick)
	{
		uiBtnClickAnim.callOnClick = callOnClick;
	}

	public override void SetCursor(bool value)
	{
		if(goSprCursor != null)
		{
			goSprCursor.SetActive(value);
		}
	}

	public void InitDisp()
	{
		SetEnableTouch(true);
		goStlItem.SetActive(false);
		texStlItem.color	= Color.white;
		goStlChara.SetActive(false);
		texStlChara.color	= Color.white;
		goSprPlus.SetActive(false);
		sprSprPlus.color	= Color.white;
		goSprCharaName.SetActive(false);
		sprSprCharaName.color	= Color.white;
		SetBaseType(BASE_TYPE.NORMAL);
		SetState(CUIListElementControllerBase.STATE.NORMAL);
		// Each setter below gets its hiding value: -1 hides the rank badge, the level display and
		// the experience digits, and false hides each of the badges.
		SetRank(-1);
		SetLevel(SLevelParam.none);
		SetExp(-1);
		SetCheck(false);
		SetLock(false);
		SetEquip(false);
		SetCursor(false);
		SetNotMix(false);
		SetNew(false);
		SetEffect(false);
		SetEffectBack(0);
		SetEffectB(false);
		SetEquipKind(0);
		DisableEquipChara();

		// 深度はもとに戻しておく
		CUIUtl.AdjustDepthWidget(gameObject, -adjustDepthWidget);
		adjustDepthWidget	= 0;
	}

	public void SetPosition(float x, float y)
	{
		gameObject.transform.SetLocalPosXY(x, y);
	}

	public void SetScale(float x, float y)
	{
		gameObject.transform.SetLocalScaleXY(x, y);
		// Keeps the click animation's base scale in step with the transform, so the animation
		// works from the current size.
		uiBtnClickAnim.baseLocalScale	= new Vector2(x, y);
	}

	public void SetChild(GameObject parent)
	{
		CUIUtl.SetChild(gameObject, parent);
	}

	public void AdjustDepthWidget(int adjustment)
	{
		CUIUtl.AdjustDepthWidget(gameObject, adjustment);
		// Keeps a running total so that InitDisp can undo every adjustment at once.
		adjustDepthWidget	+= adjustment;
	}

	public void SetEnableTouch(bool value)
	{
		// Turning off the collider stops touches from reaching this element without hiding it.
		collider.enabled	= value;
	}

	public CUIButtonClickAnimation GetUIButtonClickAnimation()
	{
		return uiBtnClickAnim;
	}

	public bool IsCursor()
	{
		if(goSprCursor == null)
		{
			return false;
		}
		return goSprCursor.activeSelf;
	}

	/// <summary>
	/// Hides all three icon kinds first, so only the chosen kind is visible. index is the texture
	/// index for ITEM and CHARACTOR. For PLUS only zero versus non-zero matters, so index 3 gives
	/// the "_1" sprite.
	/// </summary>
	public void SetType(TYPE type, int index = 0)
	{
		goStlItem.SetActive(false);
		goStlChara.SetActive(false);
		goSprPlus.SetActive(false);
		switch(type)
		{
		case TYPE.NONE:
			break;
		case TYPE.ITEM:
			goStlItem.SetActive(true);
			CSingleton<CUIItemStlManager>.Instance.SetupTexture(texStlItem, index);
			break;
		case TYPE.CHARACTOR:
			goStlChara.SetActive(true);
			CSingleton<CUICharaStlManager>.Instance.SetupTexture(texStlChara, 
						CUICharaStlManager.CALL_TYPE.FACE_138x138, index);
			break;
		case TYPE.PLUS:
			goSprPlus.SetActive(true);
			sprSprPlus.spriteName = "90_icon_plus_" + (index == 0 ? "0" : "1");
			break;
		default:
			// NUM, or any value outside the enum, asserts.
			Global.Assert(false);
			break;
		}
	}

	public void SetBaseType(BASE_TYPE baseType)
	{
		this.baseType = baseType;
		UpdateBtnSprite();
	}

	public void SetRank(int rank)
	{
		// A negative rank hides the badge. Ranks 0 to 7 get a two-digit suffix, so rank 3 gives
		// "90_mrk_rank_item_03".
		Global.Assert(rank <= 7);
		goSprRank.SetActive(rank >= 0);
		if(0 <= rank && rank <= 7)
		{
			sprSprRank.spriteName = "90_mrk_rank_item_" + rank.ToString("00");
		}
	}

	public void SetLevel(SLevelParam sLevelParam)
	{
		Global.Assert(sLevelParam.level >= -1);
		// Level -1 hides the label, the first three digit slots and the max marker.
		if(sLevelParam.level == -1)
		{
			if(goSprLvMax != null)
				goSprLvMax.SetActive(false);
			goSprLv.SetActive(false);
			goSprLvNum0.SetActive(false);
			goSprLvNum1.SetActive(false);
			goSprLvNum2.SetActive(false);
		}
		else if(sLevelParam.max)
		{
			// The max marker replaces the label and the digits.
			if(goSprLvMax != null)
				goSprLvMax.SetActive(true);
			goSprLv.SetActive(false);
			goSprLvNum0.SetActive(false);
			goSprLvNum1.SetActive(false);
			goSprLvNum2.SetActive(false);
		}
		else
		{
			if(goSprLvMax != null)
				goSprLvMax.SetActive(false);
			goSprLv.SetActive(true);
			goSprLvNum0.SetActive(true);
			goSprLvNum1.SetActive(sLevelParam.level >= 10);
			goSprLvNum2.SetActive(sLevelParam.level >= 100);
			// The level is split into ones, tens and hundreds. Level 47 sets num0 to 7 and num1 to
			// 4, and num2 stays hidden.
			sprSprLvNum0.spriteName = "90_font_lv_num" + (sLevelParam.level % 10).ToString();
			sprSprLvNum1.spriteName = "90_font_lv_num" + (sLevelParam.level / 10 % 10).ToString();
			sprSprLvNum2.spriteName = "90_font_lv_num" + (sLevelParam.level / 100).ToString();
			// The label moves right by 22 for each missing digit, so x is 23 for one digit, 1 for
			// two digits and -21 for three.
			int	posx	= -21;
			if(sLevelParam.level < 10)
			{
				posx	+= 44;
			}
			else if(sLevelParam.level < 100)
			{
				posx	+= 22;
			}
			goSprLv.transform.SetLocalPosX(posx);
			// lv true picks "90_font_lv", and false picks "90_font_hinshitsu".
			sprSprLv.spriteName	= sLevelParam.lv ? "90_font_lv" : "90_font_hinshitsu";
		}
	}

	/// <summary>
	/// Uses the same digit slots as SetLevel, so calling it after SetLevel overwrites num0 to num2.
	/// A negative value hides all six slots. 1234 shows slots 0 to 3 as 4, 3, 2, 1.
	/// </summary>
	public void SetExp(int exp)
	{
		Global.Assert(exp < 100000);
		if(exp < 0)
		{
			goSprLvNum0.SetActive(false);
			goSprLvNum1.SetActive(false);
			goSprLvNum2.SetActive(false);
			goSprLvNum3.SetActive(false);
			goSprLvNum4.SetActive(false);
			goSprLvNum5.SetActive(false);
		}
		else
		{
			goSprLvNum0.SetActive(true);
			goSprLvNum1.SetActive(exp >= 10);
			goSprLvNum2.SetActive(exp >= 100);
			goSprLvNum3.SetActive(exp >= 1000);
			goSprLvNum4.SetActive(exp >= 10000);
			goSprLvNum5.SetActive(exp >= 100000);
			sprSprLvNum0.spriteName = "90_font_lv_num" + (exp % 10).ToString();
			sprSprLvNum1.spriteName = "90_font_lv_num" + (exp / 10 % 10).ToString();
			sprSprLvNum2.spriteName = "90_font_lv_num" + (exp / 100 % 10).ToString();
			sprSprLvNum3.spriteName = "90_font_lv_num" + (exp / 1000 % 10).ToString();
			sprSprLvNum4.spriteName = "90_font_lv_num" + (exp / 10000 % 10).ToString();
			sprSprLvNum5.spriteName = "90_font_lv_num" + (exp / 100000).ToString();
		}
	}

	public void SetCheck(bool value)
	{
		goSprCheck.SetActive(value);
	}

	public bool IsCheck()
	{
		// Checked status is the check badge's own active flag. No separate field stores it.
		return goSprCheck.activeSelf;
	}

	public void SetCharaName(int characterID)
	{
		// Visibility and the sprite name use separate tests. Any id above zero shows the name, and
		// only ids that CGameData accepts change the sprite, with a two-digit suffix such as 5
		// giving "_05".
		goSprCharaName.SetActive(characterID > 0);
		if(CGameData.IsCharacterIDValid(characterID))
			sprSprCharaName.spriteName	= "90_font_chara_name_" + characterID.ToString("00");
	}

	/// <summary>
	/// Lock, party and basket all use this one badge object and differ only in sprite name, so
	/// whichever was set last wins. IsLock and IsBasket tell them apart by that name.
	/// </summary>
	public void SetLock(bool value)
	{
		if(goSprLock != null)
		{
			if(sprSprLock != null)
			{
				sprSprLock.spriteName = "90_icon_lock";
			}
			goSprLock.SetActive(value);
		}
	}

	public bool IsLock()
	{
		// Returns true only while the badge carries the lock sprite. After SetParty or SetBasket
		// it returns false, even though the badge is shown.
		if (goSprLock != null && sprSprLock.spriteName == "90_icon_lock")
		{
			return goSprLock.activeSelf;
		}
		return false;
	}

	public void SetParty(bool value)
	{
		if(goSprLock != null)
		{
			if(sprSprLock != null)
			{
				sprSprLock.spriteName = "05_icon_party";
			}
			goSprLock.SetActive(value);
		}
	}

	public void SetEquip(bool value)
	{
		if(goSprEquipString != null)
		{
			goSprEquipString.SetActive(value);
		}
	}

	public void SetEquipChara(int characterID)
	{
		if(goSprEquipChara != null)
		{
			goSprEquipChara.SetActive(true);
			// The character id becomes a two-digit part of the sprite name. While the badge is
			// active, Update makes it blink.
			sprSprEquipChara.spriteName	= "03_btn_episord_chara_" + characterID.ToString("00") + "_0";
		}
	}

	public void DisableEquipChara()
	{
		if(goSprEquipChara != null)
		{
			goSprEquipChara.SetActive(false);
		}
	}

	public void SetNotMix(bool value)
	{
		if(goSprNotMix != null)
		{
			goSprNotMix.SetActive(value);
		}
	}

	public void SetNew(bool value)
	{
		if(goSprNew != null)
		{
			goSprNew.SetActive(value);
		}
	}

	public void SetEffect(bool value)
	{
		if(goSprEffect != null)
		{
			goSprEffect.SetActive(value);
		}
	}

	public void SetEffectBack(int equipmentSpecialCategory)
	{
		if (goTxtEffectBack == null)
		{
			return;
		}

		// The category decides whether the back texture is visible. The texture is only swapped
		// when the loader returns one; otherwise the previous texture stays.
		bool judgeTxtEditBack = CGameData.isItemEffectBack(equipmentSpecialCategory);

		goTxtEffectBack.SetActive(judgeTxtEditBack);

		if(judgeTxtEditBack)
		{
			Texture2D texture = CUIItemEffectBackStlLoader.GetTexture(equipmentSpecialCategory);
			if(texture != null)
			{
				goTxtEffectBack.GetComponent<UITexture>().mainTexture = texture;
			}
		}
	}

	public void SetEffectB(bool value)
	{
		if(goSprEffectB != null)
		{
			goSprEffectB.SetActive(value);
		}
	}

	public void SetBasket(bool value)
	{
		if(goSprLock != null)
		{
			if(sprSprLock != null)
			{
				sprSprLock.spriteName = "90_icon_item";
			}
			goSprLock.SetActive(value);
		}
	}

	public bool IsBasket()
	{
		if (goSprLock != null && sprSprLock.spriteName == "90_icon_item")
		{
			return goSprLock.activeSelf;
		}
		return false;
	}

	public void SetEquipKind(int kind)
	{
		if(goSprEquipKind != null)
		{
			// Kinds 1 to 5 show the icon and are cast to COLOR_CHARGE to look up its sprite name.
			// Zero or any other value hides it.
			goSprEquipKind.SetActive(0 < kind && kind < 6);
			if(0 < kind && kind < 6)
			{
				sprSprEquipKind.spriteName	= CGameData.GetEquipmentKindIconSName((CGameData.COLOR_CHARGE)kind);
			}
		}
	}

	void UpdateBtnSprite()
	{
		switch(baseType)
		{
		case BASE_TYPE.NORMAL:
			// The state number becomes the suffix: base NORMAL in state SELECTED gives
			// "90_btn_list_2".
			sprBtnSprite.spriteName = "90_btn_list_" + (int)state;
			break;
		case BASE_TYPE.REMOVE:
			sprBtnSprite.spriteName = "05_btn_list_hazusu_" + (int)state;
			break;
		default:
			Global.Assert(false);
			break;
		}

		// The item texture dims to 60% gray only in DISABLE and goes back to white in the other
		// states. It is only tinted when the item icon is already showing at the time the state or
		// base type changes.
		if(goStlItem.activeSelf)
		{
			texStlItem.color	= (state == STATE.DISABLE) ? new Color(0.6f, 0.6f, 0.6f) : Color.white;
		}
	}
};
