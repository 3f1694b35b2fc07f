/*
 * Builds a looping, flick-scrolled strip of banner buttons for the title screen, and opens a store
 * page for a click id. InitSub clones one button prefab per banner, tags each with COMMAND.BANNER
 * plus its banner index, and passes the list to Create. OpenURL matches ids up to the numBanner
 * field.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUITitleBanner : CUIListRootH_Panel
{
	public enum COMMAND
	{
		BANNER
	}
	
	private int numBanner = 0;

	
	
	public CUITitleBanner()
		: base()
	{
	}
	
	
	public override void InitSub()
	{
		base.InitSub();

		// バナーの生成に使用するプレハブを取得する
		List<GameObject> bannerGameObjectList = new List<GameObject>();
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/StlButton") as GameObject;

		// 現状、バナーに表示する画像の数を示す
		int num = 0;
		
		// Nothing is built while the count is zero, which also keeps the modulo below from
		// dividing by zero. The animation setup after this block still runs.
		if (num > 0)
		{
			for (int i = -1; i <= num; ++i)
			{
				// The loop runs from -1 to num, which makes num+2 buttons with wrapped indices.
				// With num = 3, ii runs 2,0,1,2,0, so each end holds a copy of the opposite end
				// for the looping scroll.
				int ii = (i + num) % num;
				
				// ボタンのゲームオブジェクトを生成する
				GameObject uiButtonGameObject = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;

				// ボタンのセットアップを行なう
				CUIStlButtonController uiStlButtonController = uiButtonGameObject.GetComponent<CUIStlButtonController>();
				uiStlButtonController.SetStl(null);
				uiStlButtonController.SetSize(1080, 128);
				uiStlButtonController.GetUIButtonClickAnimation().SetPartsUserId(CUIManager.UI_PARTS_ID.TITLE_BANNER, (int)COMMAND.BANNER + ii);
				uiStlButtonController.AdjustDepthWidget(3);
				
				bannerGameObjectList.Add(uiButtonGameObject);
			}


			// InitItemIndex adds one because list slot 0 holds the wrapped copy.
			Description description = new Description(bannerGameObjectList)
											.Position(0, -900)
											.Size(1080, 138)
											.ItemPadding(-47.5f, 0)
											.EnableFlickScrollMode(new Description.FlickScrollOpt()
																			.EnableCenterOnChild()
																			.Loop(true)
																			.InactiveScale(0.7f)
																			.InitItemIndex(1 + Global.Rand( num ))
																			.Cover(true)
																			)
											.DisableScrollbar()
											.AnimIn(UI.ANIM_IN.NONE)
											.AnimOut(UI.ANIM_OUT.NONE);
			Create(description);
		}

		SelfClassSetupAnimationIn(typeof(CUITitleBanner));
	}
	
	
	
	public void OpenURL(int userId)
	{
		// 指定されたユーザIDに一致するボタンURLでブラウザを開く
		for (int i = 0; i < this.numBanner; ++i)
		{
			// This matches the COMMAND.BANNER + ii ids set in InitSub. The first match opens the
			// fixed page and stops the search.
			if (userId == (int)COMMAND.BANNER + i)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
				break;
			}
		}
	}
}
