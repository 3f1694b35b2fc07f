/*
 * Shows one character's costume slots as a five-per-line grid and opens a model viewer for an
 * owned slot. Create takes the slot table built by CCostumeGalleryScene and sets the header name.
 * It makes one list item per slot, showing the slot number and an owned or hidden look, and fills
 * the owned and total counters. Clicks reach OnClick with the slot index. OpenDressUpInfo hides
 * this screen and creates a CUIDressUpModel, and the CLOSE it returns tears the viewer down and
 * restores what was hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUISelectCostume : CUIListRootV_Panel
{
	public class Description
	{
		public int                  characterIndex;
		public int[]                arrayCostumeID;
		public CUIDescriptionPosSize    scr = new CUIDescriptionPosSize(0f, 0f, 600, 500);

		public Description(int characterIndex, int[] arrayCostumeID)
		{
			this.characterIndex = characterIndex;
			this.arrayCostumeID = arrayCostumeID;
		}

		public Description Position(float x, float y)
		{
			scr.pos.v.Set(x, y);
			return this;
		}

		public Description Size(float w, float h)
		{
			scr.size.v.Set(w, h);
			return this;
		}
	}

	/// <summary>
	/// Negative click IDs are commands; zero and above are slot indices. CANCEL is the header's
	/// return ID, and OnClick ignores it.
	/// </summary>
	public enum COMMAND
	{
		CANCEL	= -1,
		CLOSE	= -2,
	}

	public enum PARTS
	{
		LIST = 0,
		HEADER,
		WINDOW,
	}

	/// <summary>
	/// Slot table of the shown character; an entry counts as owned when IsCostumeIDValid accepts
	/// it.
	/// </summary>
	private int[] arrayCostumeID;

	/// <summary>
	/// Non-null only while the model viewer is open, which stops a second one from opening.
	/// </summary>
	public CUIDressUpModel	dressUpModel;

	public override void OnClick(int userID)
	{
		// A slot click on an unowned slot only plays the disabled sound. An owned slot opens the
		// viewer unless one is already open.
		if (userID >= 0)
		{
			// 衣装を持っていないなら鳴らすだけ
			if (!CGameData.IsCostumeIDValid(arrayCostumeID[userID])) {
				// 鳴らす
				CSoundManager.Instance.PlaySE(SE_ID.DISABLE01);
				return;
			}

			// 開く
			if (dressUpModel == null) {
				OpenDressUpInfo(userID);
			}
		}
		else if (userID == (int)COMMAND.CLOSE)
		{
			// 着せ替えを破棄
			if (dressUpModel != null) {
				dressUpModel.DestroyUIParts();
				dressUpModel = null;
				uiPartsList[(int)PARTS.LIST  ].SetActive(true);
				uiPartsList[(int)PARTS.HEADER].SetActive(true);
				uiPartsList[(int)PARTS.WINDOW].SetActive(true);
				CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
				CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
				CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);
				return;
			}
		}
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();

		CUIMainHeader cuiMainHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		cuiMainHeader.ExecuteAnimOut();
	}

	public void Create(Description description)
	{
		// ヘッダー
		CUIMainHeader cuiMainHeader = this.uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		int characterID = CCostumeGalleryScene.arrayCharacter[description.characterIndex];
		CFixedCharacterData charaData = CGameData.GetFixedCharacterData(characterID);
		// The title falls back to an empty string when the character record is missing.
		string strName = Global.Assert(charaData != null) ? charaData.name : string.Empty;
		CUIMainHeader.Description	cuiMainHeaderDescription = new CUIMainHeader.Description(strName)
																				.AddReturn(CUIManager.UI_PARTS_ID.SELECT_COSTUME, -1);
		cuiMainHeader.Create(cuiMainHeaderDescription);

		arrayCostumeID = description.arrayCostumeID;
		List<GameObject> arrayGameObject = new List<GameObject>();
		GameObject gameObjectOrg = Resources.Load("UI/MainMenu/Gallery/CostumeListItem") as GameObject;

		int getNum = 0;
		int allNum = arrayCostumeID.Length;
		for (int i = 0; i < allNum; ++i)
		{
			// Each slot gets its own instance of the item prefab. Owned slots show the costume
			// texture and base frame, and the others show the hidden sprite.
			GameObject gameObject = Object.Instantiate(gameObjectOrg) as GameObject;
			CUIUtl.ChangeLayerAllChildren(gameObject, "UINormal");

			Transform subPT = gameObject.transform.FindChild("StlCostume");
			int costumeID = arrayCostumeID[i];
			if (CGameData.IsCostumeIDValid(costumeID))
			{
				subPT.gameObject.SetActive(true);
				UITexture subUISprite = subPT.GetComponent<UITexture>();
				CSingleton<CUICostumeStlManager>.Instance.SetupTexture(subUISprite, costumeID);
				++getNum;
			}
			else
			{
				subPT.gameObject.SetActive(false);
			}

			// 枠
			subPT = gameObject.transform.FindChild("BaseSprite");
			subPT.gameObject.SetActive(CGameData.IsCostumeIDValid(costumeID));
			subPT = gameObject.transform.FindChild("HiddenSprite");
			subPT.gameObject.SetActive(!CGameData.IsCostumeIDValid(costumeID));

			// 番号
			int no = i + 1;
			int nPos = 23;
			subPT = gameObject.transform.FindChild("NoSprite1");
			UISprite subUISprite2 = subPT.GetComponent<UISprite>();
			subUISprite2.spriteName = "90_font_lv_num" + (no % 10);
			no /= 10;
			subPT = gameObject.transform.FindChild("NoSprite10");
			subUISprite2 = subPT.GetComponent<UISprite>();
			if (no > 0)
			{
				subUISprite2.spriteName = "90_font_lv_num" + (no % 10);
				subUISprite2.gameObject.SetActive(true);
				nPos -= 22;
			}
			else
			{
				subUISprite2.gameObject.SetActive(false);
			}
			no /= 10;
			subPT = gameObject.transform.FindChild("NoSprite100");
			subUISprite2 = subPT.GetComponent<UISprite>();
			if (no > 0)
			{
				subUISprite2.spriteName = "90_font_lv_num" + (no % 10);
				subUISprite2.gameObject.SetActive(true);
				nPos -= 22;
			}
			else
			{
				subUISprite2.gameObject.SetActive(false);
			}
			subPT = gameObject.transform.FindChild("NoSprite");
			subPT.SetLocalPosX(nPos);

			CUIButtonClickAnimation cuiButtonClickAnimation = gameObject.GetComponent<CUIButtonClickAnimation>();
			cuiButtonClickAnimation.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
			// Clicks route to this part with the slot index as the user ID.
			cuiButtonClickAnimation.SetPartsUserId(CUIManager.UI_PARTS_ID.SELECT_COSTUME, i);
			arrayGameObject.Add(gameObject);
		}

		// コンプリート
		Transform content = uiPartsList[(int)PARTS.WINDOW].transform;
		Transform parts = content.FindChild("Complete");
		Transform partsLabel = parts.FindChild("LblMyCount");
		UILabel uiLabel = partsLabel.GetComponent<UILabel>();
		// Owned and total counts for the Complete panel.
		uiLabel.text = getNum.ToString();
		// コンプリート
		partsLabel = parts.FindChild("LblAllCount");
		uiLabel = partsLabel.GetComponent<UILabel>();
		uiLabel.text = allNum.ToString();

		CUIListRootV_Panel.Description cuiListRootV_PanelDescription
							= new CUIListRootV_Panel.Description(arrayGameObject)
								.Position(-10f, -90f)
								.Size(1000f, 1050f)
								.ItemPadding(0f, 10f)
								.MaxPerLine(5)
								.AdjustDepthWidget(1);
		Create(cuiListRootV_PanelDescription);

		SelfClassSetupAnimationIn(typeof(CUISelectItem));
	}

	private void OpenDressUpInfo(int index)
	{
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(false);
		uiPartsList[(int)PARTS.LIST  ].SetActive(false);
		uiPartsList[(int)PARTS.HEADER].SetActive(false);
		uiPartsList[(int)PARTS.WINDOW].SetActive(false);

		// 着せ替えモデル
		dressUpModel = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.DRESS_UP_MODEL) as CUIDressUpModel;
		// The viewer's return target is this part with CLOSE, which OnClick handles by destroying
		// it.
		CUIDressUpModel.Description description = new CUIDressUpModel.Description(arrayCostumeID[index], CUIManager.UI_PARTS_ID.SELECT_COSTUME, (int)COMMAND.CLOSE);
		dressUpModel.Create(description);
	}
}
