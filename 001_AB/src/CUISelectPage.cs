/*
 * Runs a page-picker dialog with left and right arrows, a slider and return/OK buttons. InitSub
 * finds the slider and lays out the two buttons, so it has to run before Create, which reads the
 * slider. Create takes a zero-based current page and a page count from a Description and shows
 * them as current + 1 over count. It also points the arrows at OnClick, points return/OK at the
 * caller's parts and user IDs, and hooks UpdatePage into the surrogate's update callback. Arrow
 * taps and slider drags both move numPage and keep the label and slider in step.
 */
using System;

public class CUISelectPage : CUIParts
{
	public class Description
	{
		public CUIManager.UI_PARTS_ID	partsID = CUIManager.UI_PARTS_ID.NUM;

		public int	returnUserID = -1;
		public int	okUserID = -1;

		/// <summary>
		/// numPage is a zero-based page index and maxPage is the page count; Create shows numPage +
		/// 1 over maxPage.
		/// </summary>
		public int	numPage = -1;
		public int	maxPage = -1;

		public Description( CUIManager.UI_PARTS_ID partsID, int returnID, int okID, int num, int max )
		{
			this.partsID = partsID;
			returnUserID = returnID;
			okUserID = okID;
			numPage = num;
			maxPage = max;
		}
	};

	// ページ選択を開くユーザーID(ページ送りリストのページボタン CUIListRoot_Page.COMMAND.PAGE)
	public const int SHOW		= -3000;
	// ページ選択の戻る・決定で呼び出し元に返すユーザーID
	public const int PAGE_CLOSE	= -1001;
	public const int DECIDE		= -1002;

/*---- - 変数 --------------------------------------------------------------------------------*/
	private enum PARTS
	{
		//選択ダイアログ
		SELECT_PAGE = 0,	//ページ送り
		BTN_RETURN,			//戻るボタン
		BTN_OK,				//決定ボタン
	};

	private enum COMMAND
	{
		LEFT	= -3500,
		RIGHT	= -3501,
		RETURN	= -3502,
		OK		= -3503,
	};
	
	private UISlider slider;
	/// <summary>
	/// Holds the last value this code wrote into the slider; UpdatePage treats any difference from
	/// it as a drag by the user.
	/// </summary>
	private float sliderValue;
	private UILabel lblNumer;

	public int numPage = -1;
	private int maxPage = -1;

/*---- - メソッド ----------------------------------------------------------------------------*/
	/*---- - 基本操作 -------------------------------------------------------------------------*/
	public override void OnClick( int userID )
	{
		if( userID == (int)COMMAND.LEFT ){
			// Stops at index 0, so a tap on the first page changes nothing.
			if( 0 < numPage ){
				--numPage;
				lblNumer.text = (numPage + 1).ToString();
				// The slider position is index / (count - 1): with 5 pages and index 2 it is 0.25
				// * 2 = 0.5. sliderValue is not updated here, so the next UpdatePage sees a
				// change, rounds it back to the same index and records it.
				slider.value = 1.0f / (maxPage - 1)	* numPage;
			}
		} else if( userID == (int)COMMAND.RIGHT ){
			// Stops at the last index, count - 1.
			if( numPage < maxPage - 1 ){
				++numPage;
				lblNumer.text = (numPage + 1).ToString();
				slider.value = 1.0f / (maxPage - 1)	* numPage;
			}
		}
	}

	public override void InitSub()
	{
		base.InitSub();

		// Create reads this slider, so InitSub must have run first.
		slider = uiPartsList[(int)PARTS.SELECT_PAGE].transform.FindChild( "Slider" ).GetComponent<UISlider>();

		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/Common/atlasCommon" );

		//戻る
		CUIMenuButtonController	controller = uiPartsList [ (int)PARTS.BTN_RETURN ].GetComponent<CUIMenuButtonController>();
		controller.SetPosition( -200.0f, -204.0f );
		controller.SetSize( 300.0f, 144.0f );
		controller.SetBaseSprite( atlas, "50_btn_modoru_0", UISprite.Type.Simple );
		controller.AdjustDepthWidget( 10 );

		controller.clickSE = SE_ID.CANCEL01;

		//決定
		controller = uiPartsList [ (int)PARTS.BTN_OK ].GetComponent<CUIMenuButtonController>();
		controller.SetPosition( 200.0f, -204.0f );
		controller.SetSize( 300.0f, 144.0f );
		controller.SetBaseSprite( atlas, "90_btn_kettei_0", UISprite.Type.Simple );
		controller.AdjustDepthWidget( 10 );
		controller.clickSE = SE_ID.DECIDE;

		CUIUtl.AdjustDepthWidget( uiParts, 140 );
	}

	public override void ExecuteAnimIn()
	{
		SetAnimationOpenClose( true, uiParts );
	}

	public override void ExecuteAnimOut()
	{
		SetAnimationOpenClose( false, uiParts );
	}

	public virtual void Create( Description description )
	{
		numPage = description.numPage;
		maxPage = description.maxPage;

		UnityEngine.Transform partsTrans = uiParts.transform.FindChild( "CreateNum" );

		partsTrans.FindChild( "Denom" ).GetComponent<UILabel>().text = maxPage.ToString();
		lblNumer = partsTrans.FindChild( "Numer" ).GetComponent<UILabel>();
		lblNumer.text = (numPage + 1).ToString();

		uiPartsList[ (int)PARTS.SELECT_PAGE ].transform.FindChild( "ButtonL" ).GetComponent<CUIButtonClickAnimation>().SetPartsUserId(
				CUIManager.UI_PARTS_ID.SELECT_PAGE,
				( int )COMMAND.LEFT
			);
		uiPartsList[ (int)PARTS.SELECT_PAGE ].transform.FindChild( "ButtonL" ).GetComponent<CUIButtonClickAnimation>().callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
		uiPartsList[ (int)PARTS.SELECT_PAGE ].transform.FindChild( "ButtonR" ).GetComponent<CUIButtonClickAnimation>().SetPartsUserId(
				CUIManager.UI_PARTS_ID.SELECT_PAGE,
				( int )COMMAND.RIGHT
			);
		uiPartsList[ (int)PARTS.SELECT_PAGE ].transform.FindChild( "ButtonR" ).GetComponent<CUIButtonClickAnimation>().callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

		// With more than one page the slider sits at index / (count - 1); for example, 4 pages at
		// index 1 gives 1/3. With one page or fewer it sits at 0. numberOfSteps equals the page
		// count, so each step is one page.
		slider.value = sliderValue = (maxPage > 1) ? 1.0f / (maxPage - 1)	* numPage : 0.0f;
		slider.numberOfSteps = description.maxPage;

		//戻る
		CUIMenuButtonController	controller = uiPartsList [ (int)PARTS.BTN_RETURN ].GetComponent<CUIMenuButtonController>();
		controller.SetPartsUserId( description.partsID, description.returnUserID );

		//決定
		controller = uiPartsList [ (int)PARTS.BTN_OK ].GetComponent<CUIMenuButtonController>();
		controller.SetPartsUserId( description.partsID, description.okUserID );

		// 表示更新用コールバック
		if( surrogate.callbackUpdateFunc == null ){
			surrogate.callbackUpdateFunc = this.UpdatePage;
		} else {
			surrogate.callbackUpdateFunc += this.UpdatePage;
		}
	}

	/// <summary>
	/// スライダーによるページ更新
	/// </summary>
	private void UpdatePage()
	{
		// ページ変更
		if( sliderValue != slider.value ){
			float delta = 1.0f / (maxPage - 1);
			// Snaps a drag to the nearest page: with 5 pages the step is 0.25, so a slider at 0.6
			// gives 2.4, which rounds to index 2. The label then shows 3 and the slider is pulled
			// back to 0.5.
			float count = UnityEngine.Mathf.Round( slider.value / delta );

			numPage = ( int )count;

			lblNumer.text = ( numPage + 1 ).ToString();
			slider.value = sliderValue = (maxPage > 1) ? 1.0f / (maxPage - 1)	* numPage : 0.0f;
		}
	}
}
