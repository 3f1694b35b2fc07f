/*
 * Shows a birthday entry dialog with day, month and year text inputs, an explanation line and two
 * buttons built at run time. InitSub runs first and caches the inputs and labels found under the
 * part's first object. Create depends on those references: it resets the labels, shows the
 * Description's message and instantiates the buttons. GetYear, GetMonth and GetDay parse whatever
 * the user typed, and DestroySub removes the buttons that Create made.
 */
using UnityEngine;
using System;

public class CUIBirthdayInput : CUIParts
{
	/// <summary>
	/// Settings passed to Create. Msg and AddBtn both return the same object, so calls can be
	/// chained one after another.
	/// </summary>
	public class Description
	{
		public class Btn
		{
		 	public bool                    enable  = false;
			public string                  name    = "ボタン";
			public int                     userid  = 0;
			public CUIManager.UI_PARTS_ID  partsid = CUIManager.UI_PARTS_ID.BIRTHDAY_INPUT;
			public string                  btnBaseSpriteName = "90_btn_base_0";
			public SE_ID                   clickSE           = SE_ID.CURSOR01;
		}

		public string msg = "";
		/// <summary>
		/// Always holds two entries to match NUM_BUTTONS. An entry that is never configured keeps
		/// the default name, parts ID, user ID 0, sprite and sound.
		/// </summary>
		public Btn[]  addBtn = {new Btn(),
								new Btn()};
		
		public Description()
		{ }

		public Description Msg(string m)
		{
			msg = m;
			return this;
		}
		
		public Description AddBtn( int id, CUIManager.UI_PARTS_ID partsid, int userid, string spriteName, SE_ID clickSE )
		{
			// Any id below 2 passes the assert, but the array itself only accepts 0 and 1.
			Global.Assert(id < NUM_BUTTONS );
		
			addBtn[id].enable                  =  true;
			// The caption is blanked, so a button configured through AddBtn shows no text.
			addBtn[id].name                    = "";
			addBtn[id].partsid                 =  partsid;
			addBtn[id].userid                  =  userid;
			addBtn[id].btnBaseSpriteName       =  spriteName;
			addBtn[id].clickSE                 =  clickSE;
			
			return this;
		}
	}

	////////////////////////////////////////////
	private const int NUM_BUTTONS = 2;		// 表示してるボタンの数
	
	private UIInput	inputDay;
	private UIInput inputMonth;
	private UIInput inputYear;
	private UILabel lblLblInputDay;
	private UILabel lblLblInputMonth;
	private UILabel lblLblInputYear;
	private UILabel lblLblCaptionDay;
	private UILabel lblLblCaptionMonth;
	private UILabel lblLblCaptionYear;
	private CUIDialogButtonController[] btnCtrl = new CUIDialogButtonController[NUM_BUTTONS];
	private UILabel lblLblExplain;
	
	/////////////////////////////
	/// Constructor
	public CUIBirthdayInput()
	{
	}
	//////////////////////////////
	

	public override void OnClick( int userID )
	{
	}

	// 初回のみ呼び出し
	public override void InitSub()
	{
		Transform trans = uiParts.transform;
		inputDay   = trans.FindChild("InputDay").GetComponent<UIInput>();
		inputMonth = trans.FindChild("InputMonth").GetComponent<UIInput>();
		inputYear  = trans.FindChild("InputYear").GetComponent<UIInput>();
		
		lblLblInputDay   = inputDay.transform.Find("Label").GetComponent<UILabel>();
		lblLblInputMonth = inputMonth.transform.Find("Label").GetComponent<UILabel>();
		lblLblInputYear  = inputYear.transform.Find("Label").GetComponent<UILabel>();

		lblLblCaptionDay   = trans.FindChild("LblCaptionDay").GetComponent<UILabel>();
		lblLblCaptionMonth = trans.FindChild("LblCaptionMonth").GetComponent<UILabel>();
		lblLblCaptionYear  = trans.FindChild("LblCaptionYear").GetComponent<UILabel>();

		lblLblExplain = uiParts.transform.FindChild("LblExplain").GetComponent<UILabel>();
	}

	// Useのタイミングで呼び出し
	protected override void DestroySub()
	{
		for (int i = 0; i < NUM_BUTTONS; i++)
		{
			// Skips empty slots, so this loop does nothing before Create has run, and nothing on a
			// second pass.
			if (btnCtrl[i] == null) continue;
			CSingleton<CInstanceManager>.Instance.Destroy(btnCtrl[i].gameObject);
			// Emptying the slot stops a later pass from destroying the same object again.
			btnCtrl[i] = null;
		}
	}
	public override void ExecuteAnimIn()
	{
		SetAnimationOpenClose(true, uiParts);
	}

	public override void ExecuteAnimOut()
	{
		SetAnimationOpenClose(false, uiParts);
	}

	public void Create( Description description )
	{
		lblLblInputDay.text   = string.Empty;
		lblLblInputMonth.text = string.Empty;
		lblLblInputYear.text  = string.Empty;
		
		lblLblCaptionDay.color   = FontColor.Normal;
		lblLblCaptionMonth.color = FontColor.Normal;
		lblLblCaptionYear.color  = FontColor.Normal;
		lblLblExplain.color      = FontColor.Normal;	
		lblLblExplain.text = description.msg;

		GameObject prefabBtn = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/DialogButton" ) as GameObject;
		
		// Both buttons are built whatever their enable flag holds, because Create never reads that
		// flag.
		for (int i = 0; i < NUM_BUTTONS; i++) {
			GameObject btnObj =  CSingleton<CInstanceManager>.Instance.Instantiate( prefabBtn ) as GameObject;
			CUIUtl.ChangeLayerAllChildren( btnObj, "UINormal" );
				
			CUIDialogButtonController btn = btnObj.GetComponent<CUIDialogButtonController>();
			btn.SetParent( uiParts );
			// The buttons sit 400 apart on one row: x is -210 for index 0 and 190 for index 1, and
			// y is -250.
			btn.SetPosition( (-210 + 400 * i), -250 );
			btn.SetSize( 300, 144 );
		
			btn.SetPartsUserId( description.addBtn[i].partsid, description.addBtn[i].userid);
			
			btn.AdjustDepthWidget( 3 );
		
			btn.SetNameString( description.addBtn[i].name );
			btn.SetBaseSprite( description.addBtn[i].btnBaseSpriteName, UISprite.Type.Sliced );
			btn.clickSE     = description.addBtn[i].clickSE;
			btnCtrl[i] =  btn;
		}
		// Raises the depth of every object in uiPartsList by 100, after the buttons are in place.
		AdjustDepthWidget( 100 );
	}
	
	public int GetYear()
	{
		return ( StringToInteger( inputYear.value ) );
	}
	
	public int GetMonth()
	{
		return ( StringToInteger( inputMonth.value ) );
	}
	
	public int GetDay()
	{
		return ( StringToInteger( inputDay.value ) );
	}
	
	/// <summary>
	/// Returns 0 when the text is empty, null, not a whole number, or too large for an int, so 0
	/// also stands for invalid input. For example, "1990" gives 1990 and "19a0" gives 0.
	/// </summary>
	private int StringToInteger( string value )
	{
		int checkNumber = 0;
		if ( Int32.TryParse( value, out checkNumber ) )
		{
			return checkNumber;
		}
		return 0;
	}
	
}
