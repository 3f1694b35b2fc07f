/*
 * Shows one costume as a rotatable, zoomable 3D character model. Create checks the costume ID and
 * builds the header with the caller's return target. It then installs a per-frame callback on
 * surrogate that steps through STATE: start the character and weapon loaders, wait for each in
 * turn, then build the model and release the loaders. Drags on the part rotate the model, and
 * drags on the zoom button set the camera's orthographic size.
 */
using UnityEngine;

public class CUIDressUpModel : CUIParts
{
	public class Description
	{
		public int costumeID = -1;
		public CUIManager.UI_PARTS_ID returnPartsId = CUIManager.UI_PARTS_ID.NUM;
		public int returnUserId = -1;

		public Description(int costumeID, CUIManager.UI_PARTS_ID partsId, int userId)
		{
			this.costumeID = costumeID;
			returnPartsId = partsId;
			returnUserId = userId;
		}
	}

	public enum PARTS
	{
		MAIN = 0,
		HEADER,
	}

	private enum STATE
	{
		NONE = 0,
		LOAD_START,
		LOADING_C,
		LOADING_W,
		CREATE,
	}

	/// <summary>
	/// Zoom button travel in local Y, with the orthographic sizes at its two ends. Moving the
	/// button up shrinks the size, which zooms in.
	/// </summary>
	private const float MIN_ZOOM_Y     = -385f;
	private const float MAX_ZOOM_Y     = 123f;
	private const float MIN_ORTH_SIZE  = 1.3f;
	private const float MAX_ORTH_SIZE  = 0.85f;

	private STATE state;

	private Camera mainCamera;
	private UIRoot root;
	private GameObject goZoomBtn;
	private CModel model;

	private float   degModel    = 0f;
	/// <summary>
	/// Local position every newly created model is placed at.
	/// </summary>
	private Vector3 posModel    = new Vector3(0f, -0.65f, 0f);
	private float   zoomBtnY    = MIN_ZOOM_Y;
	private float   orthographicSize = MIN_ORTH_SIZE;

	public override void OnClick(int userID)
	{
	}

	public override void InitSub()
	{
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		mainCamera.orthographicSize = orthographicSize;
		root = GameObject.Find("UI Root (2D)").GetComponent<UIRoot>();
		goZoomBtn = uiParts.transform.FindChild("SprSldBtn").gameObject;
		goZoomBtn.GetComponent<CUIOnDragZoom>().callbackOnDrag = OnDragZoom;
	}

	/// <summary>
	/// Also destroys any model the load sequence built.
	/// </summary>
	protected override void DestroySub()
	{
	    base.DestroySub();
        if (model != null) {
            model.Destroy();
            model = null;
        }
	}

	public override void ExecuteAnimIn()
	{
	}

	public override void ExecuteAnimOut()
	{
		// Unhooks the zoom drag once the exit animation starts.
		goZoomBtn.GetComponent<CUIOnDragZoom>().callbackOnDrag = null;
	}

	public virtual void Create(CUIDressUpModel.Description description)
	{
		// データ取得
		if (!CGameData.IsCostumeIDValid(description.costumeID))
		{
			Debug.Log("costumeID = " + description.costumeID);
			Global.Assert(false);
			return;
		}
		CFixedCostumeData fixCostumeData = CGameData.GetFixedCostumeData(description.costumeID);
		if (fixCostumeData == null)
		{
			Debug.Log("costumeID = " + description.costumeID);
			Global.Assert(false);
			return;
		}

		CUIMainHeader cuiMainHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		CUIMainHeader.Description cuiMainHeaderDescription = new CUIMainHeader.Description(fixCostumeData.name)
																				.AddReturn(description.returnPartsId, description.returnUserId)
																				.EnableLeftBtncallOnClickBefAnim()
																				.SetType(CUIMainHeader.TYPE.QUEST)
																				.SetPosition(new Vector3(0f, 858f, 0f))
																				.AddCaptionY(-52f);
		cuiMainHeader.Create(cuiMainHeaderDescription);

		// ゲームオブジェクト
		state = STATE.LOAD_START;
		surrogate.callbackUpdateFunc = delegate()
		{
			// Integer division, e.g. model 1205 gives character 12, which picks the weapon to load
			// and attach.
			int characterID = fixCostumeData.modelID / 100;
			CUILoadingController cuiLoading = CUIRoot2DTop.Instance.GetUILoading();
			if (state == STATE.LOAD_START)
			{
				// モデルローダー初期化
				cuiLoading.SetType(CUILoadingController.TYPE.LOADING);
				CCharacterModelLoader.Initialize();
				CWeaponModelLoader.Initialize();

				// ロード開始
				CCharacterModelLoader.Add(fixCostumeData.modelID);
				CWeaponModelLoader.Add(characterID, CGameData.GetWeaponModelID(characterID));

				state = STATE.LOADING_C;
			}
			else if (state == STATE.LOADING_C)
			{
				// Stays in this state while Load returns true; the weapon loader is then polled
				// the same way.
				if (!CCharacterModelLoader.Load())
				{
					state = STATE.LOADING_W;
				}
			}
			else if (state == STATE.LOADING_W)
			{
				if (!CWeaponModelLoader.Load())
				{
					state = STATE.CREATE;
				}
			}
			else if (state == STATE.CREATE)
			{
				// 前のが残っているなら破棄
				if (model != null) {
					model.Destroy();
					model = null;
				}

				// モデル生成
				model = CSingleton<CModelManager>.Instance.CreateCharacterModel(fixCostumeData.modelID,
		                                                   CGameData.GetWeaponModelID(characterID), true);
				model.transform.localPosition = posModel;
				// Angle restarts at 0 for the new model and is applied on the first drag.
				degModel = 0f;

				// モデルローダー終了
				CWeaponModelLoader.Terminate();
				CCharacterModelLoader.Terminate();
				cuiLoading.SetType(CUILoadingController.TYPE.NONE);
				// NONE leaves the callback installed but idle.
				state = STATE.NONE;
			}
		};

		surrogate.callbackOnDrag = OnDragDeg;
	}

	private void OnDragDeg(Vector2 delta)
	{
		// Half a degree per unit of horizontal drag with opposite sign: a drag of +20 gives -10
		// degrees.
		degModel -= delta.x * 0.5f;

		if (model != null) {
			model.transform.SetLocalRotY(degModel);
		}
	}

	private void OnDragZoom(Vector2 delta)
	{
		zoomBtnY += delta.y * root.pixelSizeAdjustment;
		zoomBtnY = Mathf.Clamp(zoomBtnY, MIN_ZOOM_Y, MAX_ZOOM_Y);
		goZoomBtn.transform.SetLocalPosY(zoomBtnY);
		// Linear map of button Y onto the size range. Example: Y = -131 is halfway (254 / 508),
		// giving 1.3 + (0.85 - 1.3) * 0.5 = 1.075.
		orthographicSize = Mathf.Lerp(MIN_ORTH_SIZE, MAX_ORTH_SIZE, ((zoomBtnY - MIN_ZOOM_Y) / (MAX_ZOOM_Y - MIN_ZOOM_Y)));
		mainCamera.orthographicSize = orthographicSize;
	}
}
