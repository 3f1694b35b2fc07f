/*
 * Plays a gacha draw as a phase machine that advances once per frame. It loads the player's slot-1
 * character and weapon models and the gacha models, then builds a cannon scene with one hidden
 * barrel for each drawn item that has item data. A timed sequence of fades, effects and barrel
 * drops follows, then items are revealed one by one in a result panel, with an item-get popup for
 * new items. After the result screen it chains dialogs for unlocked characters, customers, recipe
 * books and an extra message, and the decide button returns to the gacha menu. Update dispatches
 * on phase, and dialog callbacks and click handlers also set phase; the draw data is read from
 * static members of CMMGachaScene.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMMGachaMachineScene : CMainMenuSceneBase
{
	/// <summary>
	/// Enum order is not run order: after RESULT the flow is UNLOCK_CHARACTER, UNLOCK_CUSTOMER,
	/// UNLOCK_RECIPE_BOOK, EXTRA_MESSAGE, RESULT_WAIT, and END comes from the result button or from
	/// UpdateInitialize or UpdateOpenItemWait. The empty handlers idle until a callback changes
	/// phase.
	/// </summary>
	private enum PHASE
	{
		START,
		LOAD_PLAYER_START,
		LOAD_PLAYER_CHARACTER_WAIT,
		LOAD_PLAYER_WEAPON_WAIT,
		LOAD_GACHA_START,
		LOAD_GACHA_WAIT,
		INITIALIZE,
		SCENE00,
		SCENE01,
		SCENE02,
		SCENE03,
		SCENE04,
		SCENE05,
		SCENE06,
		SCENE07,
		SCENE08,
		OPEN_ITEM_START,
		OPEN_ITEM,
		OPEN_ITEM_WAIT,
		ITEM_GET,
		ITEM_GET_WAIT,
		RESULT,
		RESULT_WAIT,
		UNLOCK_RECIPE_BOOK,
		UNLOCK_RECIPE_BOOK_WAIT,
		END,
		END_WAIT,
		EXTRA_MESSAGE,
		EXTRA_MESSAGE_WAIT,
		UNLOCK_CHARACTER,
		UNLOCK_CHARACTER_WAIT,
		UNLOCK_CUSTOMER,
		UNLOCK_CUSTOMER_WAIT
	}

	/// <summary>
	/// TOP shares value 0 with MAIN, and NUM is 1, the count of create functions Awake registers.
	/// </summary>
	private enum STATE
	{
		MAIN,
		NUM,
		TOP = 0
	}

	/// <summary>
	/// Equals the -3000 passed to CUIItemGet.Description in UpdateOpenItemWait.
	/// </summary>
	private enum COMMAND
	{
		ITEM_GET = -3000
	}

	/// <summary>
	/// Durations in seconds; the fade and timer calls below pass literals with these same values
	/// (0.15 black fade, 0.2 white fade, 1 initial wait, 2 action, 0.8 barrel fall, 0.5 open
	/// waits).
	/// </summary>
	private const float BLACK_FADE_TIME = 0.15f;

	private const float WHITE_FADE_TIME = 0.2f;

	private const float INITIAL_WAIT_TIME = 1f;

	private const float ACTION_TIME = 2f;

	private const float BARREL_FALL_TIME = 0.8f;

	private const float OPEN_ITEM_START_TIME = 0.5f;

	private const float OPEN_ITEM_TIME = 0.5f;

	/// <summary>
	/// Matches the z of -18 that SetupMainCamera gives the camera.
	/// </summary>
	private const float CAMERA_OFFSET_Z = -18f;

	private PHASE phase;

	private Camera mainCamera;

	private UITexture bgTexture;

	private CUIMMGachaResult uiResult;

	private CUIItemGet uiItemGet;

	private CModel charaModel;

	private CModel cannonModel;

	/// <summary>
	/// Parallel to barrelContainerIndexList: entry k of each belongs to the same barrel.
	/// </summary>
	private List<CModel> barrelModelList = new List<CModel>();

	/// <summary>
	/// Maps barrel k to its position in CMMGachaScene.m_ContainerDataList, since containers with no
	/// item data or category 0 get no barrel. Example: containers [A (category 0), B, C] give
	/// barrels for B and C and this list {1, 2}.
	/// </summary>
	private List<int> barrelContainerIndexList = new List<int>();

	/// <summary>
	/// Barrels revealed so far; advanced by UpdateOpenItemWait or UpdateItemGetWait.
	/// </summary>
	private int barrelIndex;

	/// <summary>
	/// Resume points for the dialog loops, so that re-entering a phase after a dialog closes
	/// continues with the next entry.
	/// </summary>
	private int nextRecipeBookItemIndex;

	private int nextCharacterIndex;

	private int nextCustomerIndex;

	/// <summary>
	/// Counts down by Time.deltaTime; each timed phase reloads it before switching.
	/// </summary>
	private float timer;

	/// <summary>
	/// Set in UpdateInitialize from the gacha category; selects background, cannon model, character
	/// motion and effect timings.
	/// </summary>
	private bool rareVersion;

	/// <summary>
	/// One-shot flags so each event in UpdateScene01 and UpdateScene04 fires once; nothing resets
	/// them.
	/// </summary>
	private bool cannonSEStarted;

	private bool cannonAnimationStarted;

	private bool wandRaised;

	private bool cannonFired;

	private bool barrelZEnable;

	/// <summary>
	/// One dialog helper shared by every message phase; each phase waits for its dialog to close
	/// before opening the next.
	/// </summary>
	private CUIUtl.CUIMsgDialogOK msgDialogOK = new CUIUtl.CUIMsgDialogOK();

	/// <summary>
	/// Fills createStateFuncs before base.Awake runs; the assert keeps its size equal to STATE.NUM.
	/// </summary>
	private void Awake()
	{
		createStateFuncs = new List<System.Action>();
		createStateFuncs.Add(CreateMain);
		Global.Assert(createStateFuncs.Count == 1);
		base.Awake();
	}

	private void Update()
	{
		base.Update();
		UpdateMain();
	}

	/// <summary>
	/// Hides the main menu's player info, command panel and UI background, then enters state 0
	/// (TOP).
	/// </summary>
	public override void Create()
	{
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(false);
		TransitionsState(0);
	}

	/// <summary>
	/// Releases the gacha models and terminates both loaders that UpdateLoadPlayerStart
	/// initialized.
	/// </summary>
	public override void Destroy()
	{
		CSingleton<CModelManager>.Instance.DisposeGachaModel();
		CWeaponModelLoader.Terminate();
		CCharacterModelLoader.Terminate();
		base.Destroy();
	}

	public override void ForceTransitionsTop()
	{
		TransitionsState(0);
	}

	/// <summary>
	/// Creates the event part whose clicks act as skip, at depth 150, above the item-get popup
	/// (140) and screen mask (139). Setting LOAD_PLAYER_START begins loading; START does nothing.
	/// </summary>
	private void CreateMain()
	{
		mainParts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.EVENT) as CUIEvent;
		mainParts.callbackOnClickFunc = OnClickSkip;
		mainParts.AdjustDepthWidget(150);
		phase = PHASE.LOAD_PLAYER_START;
	}

	/// <summary>
	/// Button 0 fades to black over 0.15 s and jumps to RESULT from whatever phase is current;
	/// UpdateResult waits for this fade to finish.
	/// </summary>
	private void OnClickSkip(int userId)
	{
		if (userId == 0)
		{
			CFade.Instance.StartFade(Color.black, false, 0.15f);
			phase = PHASE.RESULT;
		}
	}

	/// <summary>
	/// Ignored while CUIScreenMask is active, which covers the item-get popup; -50 from the result
	/// panel ends the scene.
	/// </summary>
	private void OnClickResult(int userId)
	{
		if (!CUIScreenMask.IsActive())
		{
			if (userId == -50)
			{
				phase = PHASE.END;
			}
		}
	}

	/// <summary>
	/// The result panel and popup are ticked before the dispatch, in every phase.
	/// </summary>
	private void UpdateMain()
	{
		if (uiResult != null)
		{
			uiResult.Update();
		}
		if (uiItemGet != null)
		{
			uiItemGet.Update();
		}
		switch (phase)
		{
		case PHASE.START:
			UpdateStart();
			break;
		case PHASE.LOAD_PLAYER_START:
			UpdateLoadPlayerStart();
			break;
		case PHASE.LOAD_PLAYER_CHARACTER_WAIT:
			UpdateLoadPlayerCharacterWait();
			break;
		case PHASE.LOAD_PLAYER_WEAPON_WAIT:
			UpdateLoadPlayerWeaponWait();
			break;
		case PHASE.LOAD_GACHA_START:
			UpdateLoadGachaStart();
			break;
		case PHASE.LOAD_GACHA_WAIT:
			UpdateLoadGachaWait();
			break;
		case PHASE.INITIALIZE:
			UpdateInitialize();
			break;
		case PHASE.SCENE00:
			UpdateScene00();
			break;
		case PHASE.SCENE01:
			UpdateScene01();
			break;
		case PHASE.SCENE02:
			UpdateScene02();
			break;
		case PHASE.SCENE03:
			UpdateScene03();
			break;
		case PHASE.SCENE04:
			UpdateScene04();
			break;
		case PHASE.SCENE05:
			UpdateScene05();
			break;
		case PHASE.SCENE06:
			UpdateScene06();
			break;
		case PHASE.SCENE07:
			UpdateScene07();
			break;
		case PHASE.SCENE08:
			UpdateScene08();
			break;
		case PHASE.OPEN_ITEM_START:
			UpdateOpenItemStart();
			break;
		case PHASE.OPEN_ITEM:
			UpdateOpenItem();
			break;
		case PHASE.OPEN_ITEM_WAIT:
			UpdateOpenItemWait();
			break;
		case PHASE.ITEM_GET:
			UpdateItemGet();
			break;
		case PHASE.ITEM_GET_WAIT:
			UpdateItemGetWait();
			break;
		case PHASE.RESULT:
			UpdateResult();
			break;
		case PHASE.RESULT_WAIT:
			UpdateResultWait();
			break;
		case PHASE.UNLOCK_RECIPE_BOOK:
			UpdateUnlockRecipeBook();
			break;
		case PHASE.UNLOCK_RECIPE_BOOK_WAIT:
			UpdateUnlockRecipeBookWait();
			break;
		case PHASE.END:
			UpdateEnd();
			break;
		case PHASE.END_WAIT:
			UpdateEndWait();
			break;
		case PHASE.EXTRA_MESSAGE:
			UpdateExtraMessage();
			break;
		case PHASE.EXTRA_MESSAGE_WAIT:
			UpdateExtraMessageWait();
			break;
		case PHASE.UNLOCK_CHARACTER:
			UpdateUnlockCharacter();
			break;
		case PHASE.UNLOCK_CHARACTER_WAIT:
			UpdateUnlockCharacterWait();
			break;
		case PHASE.UNLOCK_CUSTOMER:
			UpdateUnlockCustomer();
			break;
		case PHASE.UNLOCK_CUSTOMER_WAIT:
			UpdateUnlockCustomerWait();
			break;
		default:
			Global.Assert(false);
			break;
		}
	}

	private void UpdateStart()
	{
	}

	/// <summary>
	/// Queues slot 1's character and weapon; they load one after the other in the two wait phases
	/// below.
	/// </summary>
	private void UpdateLoadPlayerStart()
	{
		CCharacterModelLoader.Initialize();
		CWeaponModelLoader.Initialize();
		int modelSlotNo = 1;
		CCharacterModelLoader.Add(CGameData.GetCharaModelID(modelSlotNo));
		CWeaponModelLoader.Add(modelSlotNo, CGameData.GetWeaponModelID(modelSlotNo));
		phase = PHASE.LOAD_PLAYER_CHARACTER_WAIT;
	}

	/// <summary>
	/// Moves on once Load returns false; until then this phase repeats each frame.
	/// </summary>
	private void UpdateLoadPlayerCharacterWait()
	{
		if (!CCharacterModelLoader.Load())
		{
			phase = PHASE.LOAD_PLAYER_WEAPON_WAIT;
		}
	}

	private void UpdateLoadPlayerWeaponWait()
	{
		if (!CWeaponModelLoader.Load())
		{
			phase = PHASE.LOAD_GACHA_START;
		}
	}

	private void UpdateLoadGachaStart()
	{
		CSingleton<CModelManager>.Instance.StartLoadingGachaModel();
		phase = PHASE.LOAD_GACHA_WAIT;
	}

	private void UpdateLoadGachaWait()
	{
		if (!CSingleton<CModelManager>.Instance.WaitLoadingGachaModel())
		{
			phase = PHASE.INITIALIZE;
		}
	}

	private void UpdateInitialize()
	{
		// Without data for the chosen gacha ID the scene goes straight to END.
		CFixedGachaData fixedGachaData = CGameData.GetFixedGachaData(CMMGachaScene.m_GachaID);
		if (fixedGachaData == null)
		{
			Global.Assert(false);
			phase = PHASE.END;
			return;
		}
		DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY category = fixedGachaData.category;
		rareVersion = category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3
			|| category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4;
		// Objects are looked up by name, so scenes without "Main Camera" or "BG" fail here.
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		bgTexture = GameObject.Find("BG").GetComponent<UITexture>();
		bgTexture.mainTexture = Resources.Load((!rareVersion) ? "UI/BG/Gacha/gacha_bg_space02" : "UI/BG/Gacha/gacha_bg_space03") as Texture2D;
		int modelSlotNo = 1;
		charaModel = CSingleton<CModelManager>.Instance.CreateCharacterModel(CGameData.GetCharaModelID(modelSlotNo), CGameData.GetWeaponModelID(modelSlotNo), false);
		charaModel.transform.localScale = Vector3.one;
		charaModel.transform.SetLocalRotY(15f);
		charaModel.transform.SetLocalPos(-0.4f, -0.8f, -10f);
		if (rareVersion)
		{
			cannonModel = CSingleton<CModelManager>.Instance.CreateGachaModel(CModelManager.GACHA_MDL_ID.CANNON02);
		}
		else
		{
			cannonModel = CSingleton<CModelManager>.Instance.CreateGachaModel(CModelManager.GACHA_MDL_ID.CANNON01);
		}
		cannonModel.transform.SetLocalRotY(15f);
		cannonModel.transform.SetLocalPos(0.2f, -1f, -5f);
		// Barrels are created hidden and switched on by SetupBarrelFall.
		for (int j = 0; j < CMMGachaScene.m_ContainerDataList.Count; j++)
		{
			CFixedItemData fixedItemData = CGameData.GetFixedItemData(CMMGachaScene.m_ContainerDataList[j].containerData.GetItemID());
			if (fixedItemData != null && fixedItemData.category != 0)
			{
				CModel cModel = CSingleton<CModelManager>.Instance.CreateGachaModel(CSingleton<CModelManager>.Instance.GetBarrelModelId(fixedItemData.rank));
				cModel.gameObject.SetActive(false);
				barrelModelList.Add(cModel);
				barrelContainerIndexList.Add(j);
			}
		}
		CSoundManager.Instance.PlayBGM(BGM_ID.GACHA, 0.3f, 0f);
		CFade.Instance.StartFade(Color.black, true, 0.3f);
		// One-second wait before the character acts.
		timer = 1f;
		phase = PHASE.SCENE00;
	}

	/// <summary>
	/// After the 1 s wait, starts the character motion, effect and voice, then gives UpdateScene01
	/// 2 s.
	/// </summary>
	private void UpdateScene00()
	{
		SlideRightBGTexture();
		timer -= Time.deltaTime;
		if (timer < 0f)
		{
			if (rareVersion)
			{
				charaModel.SetMotionID(MOTION_ID.ITEM_USE);
			}
			else
			{
				charaModel.SetMotionID(MOTION_ID.SKILL);
			}
			StartCharacter();
			timer = 2f;
			phase = PHASE.SCENE01;
		}
	}

	/// <summary>
	/// Thresholds count down from 2 s. Non-rare: SE at 1.9, cannon motion at 1.5, wand at 1.2, fire
	/// at 1.2; rare: 2.0, 1.6, 1.3, 1.3. The else-if chain fires at most one event per frame, so
	/// wand and cannon, sharing a threshold, fire on consecutive frames. At 0 s a black fade-out
	/// starts.
	/// </summary>
	private void UpdateScene01()
	{
		float num = 2f - ((!rareVersion) ? 0.1f : 0f);
		float num2 = 2f - ((!rareVersion) ? 0.5f : 0.4f);
		float num3 = 2f - ((!rareVersion) ? 0.8f : 0.7f);
		float num4 = 2f - ((!rareVersion) ? 0.8f : 0.7f);
		SlideRightBGTexture();
		timer -= Time.deltaTime;
		if (timer < 0f)
		{
			timer = 0f;
			CFade.Instance.StartFade(Color.black, false, 0.15f);
			phase = PHASE.SCENE02;
		}
		else if (timer < num && !cannonSEStarted)
		{
			CSoundManager.Instance.PlaySE(SE_ID.GACHA02);
			cannonSEStarted = true;
		}
		else if (timer < num2 && !cannonAnimationStarted)
		{
			cannonModel.SetMotionID(MOTION_ID.MOVE);
			cannonAnimationStarted = true;
		}
		else if (timer < num3 && !wandRaised)
		{
			if (rareVersion)
			{
				RaiseWand(0.4f, 1f, 0.7f);
			}
			else
			{
				RaiseWand(0.2f, 1.4f, 0.3f);
			}
			wandRaised = true;
		}
		else if (timer < num4 && !cannonFired)
		{
			FireCannon(0.2f, 1.2f, 0.8f);
			cannonFired = true;
		}
	}

	/// <summary>
	/// Once the fade-out ends, hides character and cannon, recentres the background and fades back
	/// in.
	/// </summary>
	private void UpdateScene02()
	{
		SlideRightBGTexture();
		if (!CFade.Instance.IsFade())
		{
			SlideResetBGTexture();
			charaModel.gameObject.SetActive(false);
			cannonModel.gameObject.SetActive(false);
			CFade.Instance.StartFade(Color.black, true, 0.15f);
			phase = PHASE.SCENE03;
		}
	}

	/// <summary>
	/// After the fade-in, switches the camera to the barrel view and drops the barrels, giving 0.8
	/// s.
	/// </summary>
	private void UpdateScene03()
	{
		SlideLeftBGTexture();
		if (!CFade.Instance.IsFade())
		{
			SetupMainCamera();
			SetupBarrelFall();
			timer = 0.8f;
			phase = PHASE.SCENE04;
		}
	}

	/// <summary>
	/// At 0.1 s in (timer below 0.7) the barrels move to z -20 with a sound; at 0 s a white
	/// fade-out starts.
	/// </summary>
	private void UpdateScene04()
	{
		SlideLeftBGTexture();
		timer -= Time.deltaTime;
		if (timer < 0f)
		{
			timer = 0f;
			CFade.Instance.StartFade(Color.white, false, 0.2f);
			phase = PHASE.SCENE05;
		}
		else if (timer < 0.7f && !barrelZEnable)
		{
			for (int i = 0; i < barrelModelList.Count; i++)
			{
				barrelModelList[i].transform.SetLocalPosZ(-20f);
			}
			CSoundManager.Instance.PlaySE(SE_ID.QUEST_SLEEP01);
			barrelZEnable = true;
		}
	}

	private void UpdateScene05()
	{
		SlideLeftBGTexture();
		if (!CFade.Instance.IsFade())
		{
			phase = PHASE.SCENE06;
		}
	}

	/// <summary>
	/// Under the white screen, hides all models and builds the result panel with items closed.
	/// </summary>
	private void UpdateScene06()
	{
		DeactivateObject();
		SetupResultUI(false);
		phase = PHASE.SCENE07;
	}

	private void UpdateScene07()
	{
		CFade.Instance.StartFade(Color.white, true, 0.2f);
		phase = PHASE.SCENE08;
	}

	/// <summary>
	/// After the white fade-in, waits 0.5 s before the first reveal.
	/// </summary>
	private void UpdateScene08()
	{
		if (!CFade.Instance.IsFade())
		{
			timer = 0.5f;
			phase = PHASE.OPEN_ITEM_START;
		}
	}

	private void UpdateOpenItemStart()
	{
		timer -= Time.deltaTime;
		if (timer < 0f)
		{
			timer = 0f;
			phase = PHASE.OPEN_ITEM;
		}
	}

	/// <summary>
	/// Reveals the current barrel's container slot; once every barrel is revealed, moves to RESULT.
	/// </summary>
	private void UpdateOpenItem()
	{
		if (barrelIndex < barrelModelList.Count)
		{
			uiResult.OpenItem(barrelContainerIndexList[barrelIndex]);
			timer = 0.5f;
			phase = PHASE.OPEN_ITEM_WAIT;
		}
		else
		{
			phase = PHASE.RESULT;
		}
	}

	/// <summary>
	/// After 0.5 s, a new item or costume gets a popup; other items move straight to the next
	/// barrel.
	/// </summary>
	private void UpdateOpenItemWait()
	{
		timer -= Time.deltaTime;
		if (timer < 0f)
		{
			if (barrelIndex < barrelContainerIndexList.Count)
			{
				// Map barrelIndex, which counts barrels, to the container entry that produced that
				// barrel in UpdateInitialize.
				CMMGachaScene.CGachaItemData cGachaItemData = CMMGachaScene.m_ContainerDataList[barrelContainerIndexList[barrelIndex]];
				bool flag = (cGachaItemData.isNewItem || cGachaItemData.isNewCostume) ? true : false;
				// A draw with a single barrel always shows the popup, new or not.
				if (barrelModelList.Count == 1)
				{
					flag = true;
				}
				if (flag)
				{
					Global.Assert(uiItemGet == null);
					uiItemGet = (CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.ITEM_GET) as CUIItemGet);
					CUIItemGet.Description desc = new CUIItemGet.Description(cGachaItemData.containerData.GetItemID(), cGachaItemData.containerData.GetCostumeID(), CUIManager.UI_PARTS_ID.ITEM_GET, -3000);
					uiItemGet.Create(desc);
					uiItemGet.AdjustDepthWidget(140);
					// The mask at depth 139 dims the screen to 50% black under the popup and makes
					// OnClickResult ignore clicks.
					CUIScreenMask.SetActive(true);
					CUIScreenMask.SetDepth(139);
					CUIScreenMask.SetColorColorMask(new Color(0f, 0f, 0f, 0.5f));
					phase = PHASE.ITEM_GET;
				}
				else
				{
					barrelIndex++;
					phase = PHASE.OPEN_ITEM;
				}
			}
			else
			{
				phase = PHASE.END;
			}
		}
	}

	private void UpdateItemGet()
	{
		phase = PHASE.ITEM_GET_WAIT;
	}

	/// <summary>
	/// Waits until the popup stops reporting busy and reports ended, destroys it, and goes on to
	/// the next barrel after 0.5 s via OPEN_ITEM_START.
	/// </summary>
	private void UpdateItemGetWait()
	{
		if (uiItemGet == null || !uiItemGet.WaitFunc())
		{
			if (uiItemGet != null && uiItemGet.IsEnd())
			{
				// The cleanup runs when destruction completes, which hides the mask.
				uiItemGet.callbackDestroyFunc = delegate
				{
					CleanupItemGet();
				};
				uiItemGet.DestroyUIParts();
				uiItemGet = null;
				barrelIndex++;
				timer = 0.5f;
				phase = PHASE.OPEN_ITEM_START;
			}
		}
	}

	/// <summary>
	/// Reached after the last reveal or from skip. Waits while a popup is busy and while the skip
	/// fade runs, then shows the full result with the decide button and starts the unlock dialogs.
	/// </summary>
	private void UpdateResult()
	{
		if (uiItemGet != null && uiItemGet.WaitFunc())
		{
			return;
		}
		if (!CFade.Instance.IsFade())
		{
			bool flag = true;
			if (uiItemGet != null)
			{
				// With a popup still present, the fade-in happens in its destroy callback, after
				// cleanup; flag then stops a second fade-in below.
				uiItemGet.callbackDestroyFunc = delegate
				{
					CleanupItemGet();
					CFade.Instance.StartFade(Color.black, true, 0.15f);
				};
				uiItemGet.DestroyUIParts();
				uiItemGet = null;
				flag = false;
			}
			DeactivateEventSkip();
			DeactivateObject();
			SetupResultUI(true);
			if (flag)
			{
				CFade.Instance.StartFade(Color.black, true, 0.15f);
			}
			CSoundManager.Instance.PlayBGM(BGM_ID.QUEST_SUC_B, 0.3f, 0f);
			phase = PHASE.UNLOCK_CHARACTER;
		}
	}

	private void UpdateResultWait()
	{
	}

	/// <summary>
	/// Scans from the saved index, skipping invalid IDs and missing data, and opens one dialog for
	/// the first recipe book found; closing it re-enters this phase. With none left, moves to
	/// EXTRA_MESSAGE.
	/// </summary>
	private void UpdateUnlockRecipeBook()
	{
		for (int i = nextRecipeBookItemIndex; i < CMMGachaScene.m_ContainerDataList.Count; i++)
		{
			CMMGachaScene.CGachaItemData cGachaItemData = CMMGachaScene.m_ContainerDataList[i];
			if (!CGameData.IsRecipeBookIDValid(cGachaItemData.unlockRecipeBookID))
			{
				continue;
			}
			CFixedRecipeBookData fixedRecipeBookData = CGameData.GetFixedRecipeBookData(cGachaItemData.unlockRecipeBookID);
			if (fixedRecipeBookData != null)
			{
				CMessageManager.SetString(fixedRecipeBookData.name, null, null);
				msgDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGECLEAR_RECIPEBOOK), CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate
				{
					msgDialogOK.CloseDialog(delegate
					{
						phase = PHASE.UNLOCK_RECIPE_BOOK;
					}, false);
				});
				nextRecipeBookItemIndex = i + 1;
				phase = PHASE.UNLOCK_RECIPE_BOOK_WAIT;
				return;
			}
		}
		phase = PHASE.EXTRA_MESSAGE;
	}

	private void UpdateUnlockRecipeBookWait()
	{
	}

	/// <summary>
	/// One dialog per unlocked character, reopened through the close callback; then moves to
	/// customers.
	/// </summary>
	private void UpdateUnlockCharacter()
	{
		for (int i = nextCharacterIndex; i < CMMGachaScene.m_UnlockCharacterID.Count; i++)
		{
			// The cast to byte keeps only the low 8 bits of the ID.
			CMessageManager.SetCharacter((byte)CMMGachaScene.m_UnlockCharacterID[i], 0, 0);
			msgDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.MENU_GACHA_CHARA_UNLOCKED), CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate
			{
				msgDialogOK.CloseDialog(delegate
				{
					phase = PHASE.UNLOCK_CHARACTER;
				}, false);
			});
			nextCharacterIndex = i + 1;
			phase = PHASE.UNLOCK_CHARACTER_WAIT;
			return;
		}
		phase = PHASE.UNLOCK_CUSTOMER;
	}

	private void UpdateUnlockCharacterWait()
	{
	}

	/// <summary>
	/// Same loop as characters for unlocked customers; then moves to recipe books.
	/// </summary>
	private void UpdateUnlockCustomer()
	{
		for (int i = nextCustomerIndex; i < CMMGachaScene.m_UnlockCustomerID.Count; i++)
		{
			CMessageManager.SetCharacter((byte)CMMGachaScene.m_UnlockCustomerID[i], 0, 0);
			msgDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.MENU_GACHA_CUSTOMER_UNLOCKED), CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate
			{
				msgDialogOK.CloseDialog(delegate
				{
					phase = PHASE.UNLOCK_CUSTOMER;
				}, false);
			});
			nextCustomerIndex = i + 1;
			phase = PHASE.UNLOCK_CUSTOMER_WAIT;
			return;
		}
		phase = PHASE.UNLOCK_RECIPE_BOOK;
	}

	private void UpdateUnlockCustomerWait()
	{
	}

	/// <summary>
	/// Sets END_WAIT first so the change request is made once, then asks the menu manager for
	/// MM_GACHA with 3.
	/// </summary>
	private void UpdateEnd()
	{
		phase = PHASE.END_WAIT;
		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_GACHA, 3);
	}

	private void UpdateEndWait()
	{
	}

	/// <summary>
	/// Always parks in RESULT_WAIT for the decide button; the dialog's close callback sets
	/// EXTRA_MESSAGE_WAIT, which returns here to RESULT_WAIT. Without a message, the mask is
	/// cleared so OnClickResult accepts clicks.
	/// </summary>
	private void UpdateExtraMessage()
	{
		if (!string.IsNullOrEmpty(CMMGachaScene.m_ExtraMessage))
		{
			msgDialogOK.OpenDialog(CMMGachaScene.m_ExtraMessage, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate
			{
				msgDialogOK.CloseDialog(delegate
				{
					phase = PHASE.EXTRA_MESSAGE_WAIT;
				}, true);
			});
		}
		else
		{
			CUIScreenMask.SetActive(false);
		}
		phase = PHASE.RESULT_WAIT;
	}

	private void UpdateExtraMessageWait()
	{
		phase = PHASE.RESULT_WAIT;
	}

	/// <summary>
	/// Creates the panel and header once; UpdateScene06 calls with false and UpdateResult with
	/// true. After a skip the first call may be the true one.
	/// </summary>
	private void SetupResultUI(bool allOpen)
	{
		if (uiResult == null)
		{
			CUIMMGachaResult cUIMMGachaResult = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_GACHA_RESULT) as CUIMMGachaResult;
			CUIMMGachaResult.Description desc = new CUIMMGachaResult.Description(CMMGachaScene.m_ContainerDataList);
			cUIMMGachaResult.Create(desc);
			uiResult = cUIMMGachaResult;
			uiResult.callbackOnClickFunc = OnClickResult;
			SetupHeader(CUIManager.UI_PARTS_ID.MM_GACHA_RESULT, "15_caption_03");
		}
		if (allOpen)
		{
			uiResult.ForceOpenAllItem();
			uiResult.EnableDecideButton();
		}
		else
		{
			uiResult.ForceCloseAllItem();
		}
	}

	private void SetupHeader(CUIManager.UI_PARTS_ID partsId, string title)
	{
		GameObject original = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject gameObject = CSingleton<CInstanceManager>.Instance.Instantiate(original) as GameObject;
		CUIUtl.SetChildUIRoot2D(gameObject);
		CUIMainHeader.Description desc = new CUIMainHeader.Description(title);
		CUIMainHeader component = gameObject.GetComponent<CUIMainHeader>();
		component.Create(desc);
		// Stored with the result panel's parts.
		uiResult.uiPartsList.Add(gameObject);
	}

	/// <summary>
	/// Effect and voice at the character's current local position.
	/// </summary>
	private void StartCharacter()
	{
		Vector3 localPosition = charaModel.transform.localPosition;
		CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.GATSHA_B_01, localPosition, Quaternion.identity);
		CSoundManager.Instance.PlayVoice(VOICE_ID.RESIDENT_06);
	}

	/// <summary>
	/// Effect at the character's local position plus the given offsets.
	/// </summary>
	private void RaiseWand(float effectOffsetX, float effectOffsetY, float effectOffsetZ)
	{
		Vector3 localPosition = charaModel.transform.localPosition;
		localPosition.x += effectOffsetX;
		localPosition.y += effectOffsetY;
		localPosition.z += effectOffsetZ;
		CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.GATSHA_B_02, localPosition, Quaternion.identity);
	}

	/// <summary>
	/// Effect at the cannon's local position plus the given offsets.
	/// </summary>
	private void FireCannon(float effectOffsetX, float effectOffsetY, float effectOffsetZ)
	{
		Vector3 localPosition = cannonModel.transform.localPosition;
		localPosition.x += effectOffsetX;
		localPosition.y += effectOffsetY;
		localPosition.z += effectOffsetZ;
		CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.GATSHA_A_01, localPosition, Quaternion.identity);
	}

	private void SetupBarrelFall()
	{
		for (int i = 0; i < barrelModelList.Count; i++)
		{
			barrelModelList[i].gameObject.SetActive(true);
			// Barrel i gets motion value 1 + i, so barrels play different motions in list order.
			barrelModelList[i].SetMotionID((MOTION_ID)(1 + i));
		}
		// A fixed-position effect at z -19, between the camera and the barrels.
		CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.GATSHA_A_02, new Vector3(0.4f, 1.7f, -19f), Quaternion.identity);
	}

	/// <summary>
	/// Moves by a fixed amount each call, once per frame, so the slide speed depends on frame rate;
	/// null-checked for frames before UpdateInitialize.
	/// </summary>
	private void SlideBGTexture(float slideQuantity)
	{
		if (bgTexture != null)
		{
			bgTexture.transform.SetLocalPosX(bgTexture.transform.localPosition.x + slideQuantity);
		}
	}

	private void SlideLeftBGTexture()
	{
		SlideBGTexture(-1f);
	}

	private void SlideRightBGTexture()
	{
		SlideBGTexture(1f);
	}

	private void SlideResetBGTexture()
	{
		if (bgTexture != null)
		{
            bgTexture.transform.SetLocalPosX(0f);
		}
	}

	/// <summary>
	/// Perspective view; with Y rotated 180 degrees the camera faces -z, so barrels at z -20 sit 2
	/// units in front of it.
	/// </summary>
	private void SetupMainCamera()
	{
		mainCamera.orthographic = false;
		mainCamera.gameObject.transform.SetLocalRot(330f, 180f, 0f);
		mainCamera.gameObject.transform.SetLocalPosYZ(0.5f, -18f);
	}

	/// <summary>
	/// Hides the skip part's UI once the result screen is shown.
	/// </summary>
	private void DeactivateEventSkip()
	{
		if (mainParts != null)
		{
			for (int i = 0; i < mainParts.uiPartsList.Count; i++)
			{
				mainParts.uiPartsList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Null-checked because skip can reach RESULT before the models exist.
	/// </summary>
	private void DeactivateObject()
	{
		if (charaModel != null)
		{
			charaModel.gameObject.SetActive(false);
		}
		if (cannonModel != null)
		{
			cannonModel.gameObject.SetActive(false);
		}
		for (int i = 0; i < barrelModelList.Count; i++)
		{
			barrelModelList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Runs after the popup is destroyed: frees unused assets, forces a collection, and lifts the
	/// mask so OnClickResult works again.
	/// </summary>
	private void CleanupItemGet()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		CUIScreenMask.SetActive(false);
	}
}
