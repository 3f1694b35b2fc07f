/*
 * Sets up the quality-up confirmation screen. Create builds the header, places the OK button
 * inside the info panel and fills that panel through MIX.CMix. The header gets no return or right
 * button during the tutorial, and OK is enabled only when MIX.CMix.IsMakeQualityUp reports true.
 */
using System;
using UnityEngine;

public class CUIMixQualityUp : CUIParts
{
	private enum PARTS
	{
		HEADER,		//ヘッダー
		QU_INFO,	//QU情報
		OK,			//決定ボタン
	}

	public CUIMixQualityUp()
	{
	}

	/// <summary>
	/// Gives callers the info panel that Create filled.
	/// </summary>
	public GameObject GetInfo()
	{
		return uiPartsList[(int)PARTS.QU_INFO];
	}
	
	/// <summary>
	/// Clicks are not handled in this part; OK sends 1001 under the MIX_QUALITY_UP id.
	/// </summary>
	public override void OnClick(int userID)
	{
	}
	
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}
	
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		header.ExecuteAnimOut();
		// The info panel slides out with the header.
		SetAnimationSlideRight(false, uiPartsList[(int)PARTS.QU_INFO]);
	}
	
	public override void InitSub()
	{
		base.InitSub();
	}
	
	/// <summary>
	/// 生成
	/// </summary>
	public void Create() 
	{
		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		CUIMainHeader.Description desc = null;
		if( MIX.CMix.IsTutorial() )
		{
			desc = new CUIMainHeader.Description("06_caption_05")
				.SetPosition(new Vector3(0, 636f, 0));
		}
		else
		{
			desc = new CUIMainHeader.Description("06_caption_05")
				.AddReturn(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP, 1000)
				.SetRightBtn( CUIMainHeader.RIGHT_BTN.MIX, CUIManager.UI_PARTS_ID.MIX_QUALITY_UP, 1002 )
				.SetPosition(new Vector3(0, 636f, 0));
		}
		header.Create(desc);
		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMix");
	
		CUIMenuButtonController btnOK = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
		btnOK.SetParent(uiPartsList[(int)PARTS.QU_INFO]);
		btnOK.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP, 1001);
		btnOK.SetPosition(359.0f, -578.0f);
		btnOK.SetSize(300.0f, 144.0f);
		btnOK.AdjustDepthWidget(2);
		btnOK.SetActive(true);
		btnOK.SetBaseSprite(atlas, "06_btn_kyouka_0", UISprite.Type.Simple);
		bool bQU = MIX.CMix.IsMakeQualityUp();
		btnOK.SetState( (bQU) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
		// The controller and the object's CUIButton are both switched by the same flag, together
		// with the DISABLE look.
		btnOK.enabled = bQU;
		btnOK.clickSE = SE_ID.DECIDE;
		uiPartsList[(int)PARTS.OK].GetComponent<CUIButton>().enabled = bQU;
		
		MIX.CMix.SetQualityUpInfo(uiPartsList[(int)PARTS.QU_INFO], MIX.CMix.BaseContainerID);
		MIX.CMix.SetQualityUpMaterialInfo(uiPartsList[(int)PARTS.QU_INFO]);
		
		SetAnimationSlideRight(true, uiPartsList[(int)PARTS.QU_INFO]);
	}
}
