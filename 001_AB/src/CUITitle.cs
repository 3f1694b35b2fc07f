/*
 * Title-screen UI part with a cache clear button and a news view made of a header, a dialog window
 * and an OK button. InitSub builds all of them from uiPartsList by PARTS index. The news parts
 * start hidden. OpenNews shows them and hides the cache button. CloseNews only clears isNewsOpen
 * and sets isWaitFade, and the owner's per-frame Update call swaps the parts back once no fade is
 * running.
 */
using UnityEngine;
using System;

public class CUITitle : CUIParts
{
	/// <summary>
	/// Each value is an index into uiPartsList, so this order must match the order of the part
	/// list.
	/// </summary>
	private enum PARTS
	{
		CACHE_CLEAR	= 0,	//!< キャッシュクリアボタン 

		NEWS_HEADER,
        NEWS_DIALOG,
        NEWS_OK,
    }

	/// <summary>
	/// User ids sent through SetPartsUserId and compared by the owner's click callback.
	/// </summary>
	public enum COMMAND
	{
		CACHE_CLEAR = 0,	//!< キャッシュクリアボタン 
		OK,
    }

	private bool _isNewsOpen = false;

	/// <summary>
	/// Read by the owner each frame to keep its server-wait state in place while news is shown.
	/// </summary>
	public bool isNewsOpen { get; private set; }

	/*-------------------------------------------------------------------*/
	/*!
		UIの生成
	*/
	public override void InitSub()
	{
		base.InitSub();

		// キャッシュクリアボタン
		CUIMenuButtonController buttonCacheClear = uiPartsList[(int)PARTS.CACHE_CLEAR].GetComponent<CUIMenuButtonController>();

		buttonCacheClear.SetPosition(364, 900);
		buttonCacheClear.SetSize(339, 108);
		buttonCacheClear.SetBaseSprite(CSingleton<CUIAtlasManager>.Instance.GetAtlas("Title/Title"), "80_btn_cache_0", UISprite.Type.Simple);
		buttonCacheClear.SetPartsUserId(CUIManager.UI_PARTS_ID.TITLE, (int)COMMAND.CACHE_CLEAR);
		buttonCacheClear.clickSE = SE_ID.DECIDE;

		CUIMainHeader header = uiPartsList[(int)PARTS.NEWS_HEADER].GetComponent<CUIMainHeader>();

		CUIMainHeader.Description desc = new CUIMainHeader.Description("お知らせ")
			.SetPosition(new Vector3(0, 864, 0))
			.DisableAutoAnimIn();

		header.Create(desc);

		UISprite win = uiPartsList[(int)PARTS.NEWS_DIALOG].transform.FindChild ("win_system").GetComponent<UISprite>();

		// The news window is 10 wider than the screen.
		win.width = (int)Global.ScreenSize.x + 10;

		uiPartsList[(int)PARTS.NEWS_DIALOG].transform.FindChild ("TextureBG").GetComponent<UITexture>().enabled = false;

		CUIMenuButtonController buttonOK = uiPartsList[(int)PARTS.NEWS_OK].GetComponent<CUIMenuButtonController>();

		buttonOK.SetPartsUserId(CUIManager.UI_PARTS_ID.TITLE, (int)COMMAND.OK);
		buttonOK.SetSize(300, 144);
		buttonOK.AdjustDepthWidget(2);
        buttonOK.SetBaseSprite("90_btn_kettei_0", UISprite.Type.Simple);
        buttonOK.SetParent(uiPartsList[(int)PARTS.NEWS_DIALOG]);
        buttonOK.SetPosition(0, -830);
		buttonOK.clickSE = SE_ID.DECIDE;

		// News parts start hidden; OpenNews is the only place that shows them.
		uiPartsList[(int)PARTS.NEWS_HEADER].SetActive(false);
		uiPartsList[(int)PARTS.NEWS_DIALOG].SetActive(false);
		uiPartsList[(int)PARTS.NEWS_OK].SetActive(false);

		this.AdjustDepthWidget(5);
	}

	/*-------------------------------------------------------------------*/
	/*!
		タッチ可否
	*/
	public override bool enableTouch
	{
        set
        {
            // Turns the collider of the whole part on or off, so taps on the part are blocked
            // while it is disabled.
            uiParts.collider.enabled = value;
        }
	}

	/// <summary>
	/// Set by CloseNews; Update restores the title parts on the first frame with no fade and then
	/// clears it.
	/// </summary>
	private bool isWaitFade = false;

	/*-------------------------------------------------------------------*/
	/*!
		更新
	*/
	public void Update()
	{
		// Runs only when the owner calls it; the news parts stay visible until a fade-free frame
		// arrives.
		if( !CFade.Instance.IsFade() && isWaitFade)
		{
			uiPartsList[(int)PARTS.CACHE_CLEAR].SetActive(true);
			uiPartsList[(int)PARTS.NEWS_HEADER].SetActive(false);
			uiPartsList[(int)PARTS.NEWS_DIALOG].SetActive(false);
			uiPartsList[(int)PARTS.NEWS_OK].SetActive(false);

			isWaitFade = false;
		}
	}

	/*-------------------------------------------------------------------*/
	/*!
		ニュースを表示
	*/
	public void OpenNews()
	{
		uiPartsList[(int)PARTS.CACHE_CLEAR].SetActive(false);
		uiPartsList[(int)PARTS.NEWS_HEADER].SetActive(true);
		uiPartsList[(int)PARTS.NEWS_DIALOG].SetActive(true);
		uiPartsList[(int)PARTS.NEWS_OK].SetActive(true);

		isNewsOpen = true;
	}

	/*-------------------------------------------------------------------*/
	/*!
		ニュースを非表示
	*/
	public void CloseNews()
	{

		// Clearing the flag releases the owner at once, while the parts stay visible until Update
		// runs.
		isNewsOpen = false;
		isWaitFade = true;
	}
}
