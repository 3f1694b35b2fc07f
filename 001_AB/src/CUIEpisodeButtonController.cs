/*
 * Drives one episode button on the map. Setup picks the numbered or the character-face variant,
 * places it and sets its state badge. SetNormalBtnSprBG and SetBtnState choose the background
 * sprite. OnPress and Update turn a hold of more than 0.7 seconds into showing the episode name on
 * the parent CUIMapController, and hide it again on release. Awake caches every child that the
 * other methods use, so it must run before Setup, EnableTouch or the sprite setters.
 */
using UnityEngine;
using static DefsFixEnum;

public class CUIEpisodeButtonController : MonoBehaviour
{
	public enum TYPE
	{
		NORMAL,
		CHAR,

		NUM
	};
	public enum BTN_STATE
	{
		NORMAL = 0,
		FORCUS,
		SELECTED,
		DISABLE,
		NUM
	};
	public enum STATE
	{
		NONE = 0,
		NEW,
		CLEAR,
		PERFECT,
		SECRET,
		NUM
	};

	private const float
		TIME_DETAIL = 0.7f;

	private GameObject goNormal;
	private GameObject goNormalBtn;
	private BoxCollider collNormalBtn;
	private UISprite sprNormalSprBG;
	private GameObject goNormalSprState;
	private UISprite sprNormalSprState;
	private UIDragObject dragNormalBtn;
	private GameObject goNormalSprNum1;
	private UISprite sprNormalSprNum1;
	private GameObject goNormalSprNum10;
	private UISprite sprNormalSprNum10;
	private GameObject goNormalSprNum100;
	private UISprite sprNormalSprNum100;

	private GameObject goChara;
	private GameObject goCharaBtn;
	private BoxCollider collCharaBtn;
	private UITexture texCharaStlChara;
	private GameObject goCharaSprState;
	private UISprite sprCharaSprState;

	/// <summary>
	/// Holds the userID passed to Setup. This is the value given to ShowEpisodeName.
	/// </summary>
	private int areaID = -1;

	private BTN_STATE btnState;

	private bool pressed;
	private float pressedTime;
	private bool longPress;

	void Awake()
	{
		goNormal = transform.FindChild("Normal").gameObject;
		goNormalBtn = goNormal.transform.FindChild("Btn").gameObject;
		collNormalBtn = goNormalBtn.collider as BoxCollider;
		sprNormalSprBG = goNormalBtn.transform.FindChild("SprBG").GetComponent<UISprite>();
		goNormalSprState = goNormal.transform.FindChild("SprState").gameObject;
		sprNormalSprState = goNormalSprState.GetComponent<UISprite>();
		dragNormalBtn = goNormalBtn.GetComponent<UIDragObject>();
		goNormalSprNum1 = goNormal.transform.FindChild("SprNum1").gameObject;
		sprNormalSprNum1 = goNormalSprNum1.GetComponent<UISprite>();
		goNormalSprNum10 = goNormal.transform.FindChild("SprNum10").gameObject;
		sprNormalSprNum10 = goNormalSprNum10.GetComponent<UISprite>();
		goNormalSprNum100 = goNormal.transform.FindChild("SprNum100").gameObject;
		sprNormalSprNum100 = goNormalSprNum100.GetComponent<UISprite>();

		goChara = transform.FindChild("Chara").gameObject;
		goCharaBtn = goChara.transform.FindChild("Btn").gameObject;
		collCharaBtn = goCharaBtn.collider as BoxCollider;
		texCharaStlChara = goCharaBtn.transform.FindChild("StlChara").GetComponent<UITexture>();
		goCharaSprState = goChara.transform.FindChild("SprState").gameObject;
		sprCharaSprState = goCharaSprState.GetComponent<UISprite>();
	}
	void Start()
	{
	}
	void Update()
	{
		// Once the deadline passes while the button is held, the long press fires. pressedTime is
		// reset to 0, so the condition stays true and ShowEpisodeName is called again every frame
		// until release.
		if (pressed && pressedTime < Time.realtimeSinceStartup)
		{
			pressedTime = 0.0f;
			longPress = true;

			CUIMapController mapController = base.gameObject.GetComponentInParent<CUIMapController>();
			mapController.ShowEpisodeName(areaID);
		}
	}
	public void OnPress(bool pressed)
	{
		this.pressed = pressed;
		// Every press or release restarts the 0.7 second deadline, but only a held press lets
		// Update act on it.
		pressedTime = Time.realtimeSinceStartup + TIME_DETAIL;

		if (!pressed && longPress)
		{
			// Setting clickNotification to None stops NGUI from sending the click for this
			// release, so a long press does not also count as a tap.
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
			longPress = false;

			CUIMapController mapController = base.gameObject.GetComponentInParent<CUIMapController>();
			mapController.HideEpisodeName();
		}
	}

	public void Setup(Vector2 sxy, int areaID, int characterID, STATE state, CUIManager.UI_PARTS_ID partsID, int userID, Transform dragTrans)
	{
		string[] strState = { string.Empty, "new", "clear", "parfect", "uraquest" };
		// Non-main-story areas return 0, which hides every digit below.
		int episoedID = GetEpisodeID(areaID);
		GameObject btnGO = null;
		GameObject sprStateGO = null;
		UISprite sprState = null;
		if (characterID == 0)
		{
			goNormal.SetActive(true);
			goChara.SetActive(false);

			btnGO = goNormalBtn;
			sprStateGO = goNormalSprState;
			sprState = sprNormalSprState;
			dragNormalBtn.target = dragTrans;

			goNormalSprNum1.SetActive(episoedID > 0);
			goNormalSprNum10.SetActive(episoedID > 9);
			goNormalSprNum100.SetActive(episoedID > 99);
			// Each digit sprite shows one decimal place. Episode 123 gives sprites ending in 3, 2
			// and 1 at x = +22, 0 and -22. Episode 45 shows two digits at +11 and -11, and 7 shows
			// one digit at 0.
			sprNormalSprNum1.spriteName = "90_font_lv_num" + ((episoedID / 1) % 10);
			sprNormalSprNum10.spriteName = "90_font_lv_num" + ((episoedID / 10) % 10);
			sprNormalSprNum100.spriteName = "90_font_lv_num" + (episoedID / 100);
			if (episoedID > 99)
			{
				goNormalSprNum1.transform.SetLocalPosX(+22.0f);
				goNormalSprNum10.transform.SetLocalPosX(+0.0f);
				goNormalSprNum100.transform.SetLocalPosX(-22.0f);
			}
			else if (episoedID > 9)
			{
				goNormalSprNum1.transform.SetLocalPosX(+11.0f);
				goNormalSprNum10.transform.SetLocalPosX(-11.0f);
			}
			else
			{
				goNormalSprNum1.transform.SetLocalPosX(+0.0f);
			}
		}
		else
		{
			goNormal.SetActive(false);
			goChara.SetActive(true);

			btnGO = goCharaBtn;
			sprStateGO = goCharaSprState;
			sprState = sprCharaSprState;

			CSingleton<CUICharaStlManager>.Instance.SetupTexture(texCharaStlChara, CUICharaStlManager.CALL_TYPE.FACE_352x334, characterID);
		}

		transform.SetLocalPosXY(sxy.x, sxy.y);

		btnGO.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(partsID, userID);

		sprStateGO.SetActive(state != STATE.NONE);
		// strState is indexed by the STATE value, so its order must follow the enum. NONE hides
		// the badge. The NEW badge is 68x27, every other state 96x28.
		sprState.spriteName = "03_mrk_map_" + strState[(int)state];
		if (state == STATE.NEW)
		{
			sprState.width = 68;
			sprState.height = 27;
		}
		else
		{
			sprState.width = 96;
			sprState.height = 28;
		}
		this.areaID = userID;
	}
	public void EnableTouch(bool enabled)
	{
		collNormalBtn.enabled = enabled;
		collCharaBtn.enabled = enabled;
	}
	/// <summary>
	/// Picks a base name ending in _0 and lets GetSpriteNameState replace that digit with the
	/// current state. Negative IDs use the treasure set, 0 and 1 the main-story set, and 12 or 13
	/// are chosen by the player's sex. Any other ID uses its two-digit form, so 7 in the SELECTED
	/// state gives 03_btn_episord_chara_07_2.
	/// </summary>
	public void SetNormalBtnSprBG(int characterID)
	{
		if (characterID < 0)
		{
			// お宝エピソード.
			sprNormalSprBG.spriteName = GetSpriteNameState("03_btn_episord_ura_0");
		}
		else if (characterID == 0 || characterID == 1)
		{
			// メインストーリエピソード.
			sprNormalSprBG.spriteName = GetSpriteNameState("03_btn_episord_0");
		}
		else if (characterID == 12 || characterID == 13)
		{
			// 親友.
			if (CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE)
			{
				characterID = 12;
			}
			else if (CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE)
			{
				characterID = 13;
			}
			else
			{
				Global.Warn();
			}
			sprNormalSprBG.spriteName = GetSpriteNameState("03_btn_episord_chara_" + characterID.ToString("00") + "_0");
		}
		else
		{
			sprNormalSprBG.spriteName = GetSpriteNameState("03_btn_episord_chara_" + characterID.ToString("00") + "_0");
		}
	}
	public void SetBtnState(BTN_STATE btnState)
	{
		if (this.btnState != btnState)
		{
			this.btnState = btnState;
			// Rebuilds the name from the current sprite name, which works because each name here
			// ends in the one-digit state value.
			sprNormalSprBG.spriteName = GetSpriteNameState(sprNormalSprBG.spriteName);
		}
	}
	public BTN_STATE GetBtnState()
	{
		return btnState;
	}

	private string GetSpriteNameState(string sprName)
	{
		// Drops the last character and appends the state number, so 03_btn_episord_0 with DISABLE
		// (3) becomes 03_btn_episord_3. This relies on BTN_STATE values staying single digits.
		return sprName.Substring(0, sprName.Length - 1) + ((int)btnState).ToString();
	}

	/// <summary>
	/// Returns the 1-based rank of a main-story area among main-story IDs, counting from 1 upward.
	/// If areas 1, 2 and 4 are main story and 3 is not, area 4 gives 3. Other categories, and IDs
	/// not reached by the scan, give 0.
	/// </summary>
	public static int GetEpisodeID(int areaID)
	{
		CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(areaID);
		if (fixedAreaData.episodeCategory != E_FIX_DEFS_VARIETY_ID.MAINSTORY)
		{
			return 0;
		}
		int episodeNo = 1;
		for (int i = 1, iNum = CGameData.GetFixedAreaDataNum(); i < iNum; ++i)
		{
			CFixedAreaData fixedAreadData2 = CGameData.GetFixedAreaData(i);
			if (fixedAreadData2.episodeCategory != E_FIX_DEFS_VARIETY_ID.MAINSTORY)
			{
				continue;
			}
			if (areaID == i)
			{
				return episodeNo;
			}
			++episodeNo;
		}

		return 0;
	}
};
