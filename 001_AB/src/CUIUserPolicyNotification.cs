/*
 * Shows a terms-of-use consent dialog: a caption and a message label under the notification part,
 * and three buttons that report CTitle commands under the USER_POLICY_NOTIFICATION parts id.
 * InitSub fills in the labels and calls SetupButton for each button. OnClick hides the message and
 * the terms button for one specific id. The open and close animations act on the whole uiParts
 * object.
 */
using UnityEngine;
using Miscellaneous;

public class CUIUserPolicyNotification : CUIParts
{
	private UILabel lblMessage = null;
	
	/// <summary>
	/// These values index uiPartsList, so their order must match that list's slots.
	/// </summary>
	private enum PARTS
	{
		NOTIFICATION = 0,
		USER_POLICY_BTN,
		AGREE_BTN,
		DISAGREE_BTN
	}



	public CUIUserPolicyNotification()
		: base()
	{}



	// 利用規約ボタンが押された時の処理を記述
	override public void OnClick(int userId)
	{
		// 利用規約ボタンを押した時にお知らせの文章とボタンを消す
		if(userId == 1005)
		{
			// The label is cached by InitSub, so this guard covers a click that arrives before
			// setup.
			if(lblMessage != null)
			{
				lblMessage.gameObject.SetActive(false);
			}
			
			uiPartsList[(int)PARTS.USER_POLICY_BTN].SetActive(false);
		}
	}

	
	public override void InitSub()
	{
		base.InitSub();


		// Both labels are looked up as named children of the notification part. Their text and
		// colour are set once here.
		Transform notificationTransform = this.uiPartsList[(int)PARTS.NOTIFICATION].transform;
		// キャプションの設定
		// テキスト初期設定
		UILabel captionLabel = notificationTransform.FindChild("LblCaption").GetComponent<UILabel>();
		captionLabel.color = FontColor.Normal;
		captionLabel.text = "利用規約確認のお願い";
		
		// テキスト初期設定
		this.lblMessage = notificationTransform.FindChild("LblMessage").GetComponent<UILabel>();		
		this.lblMessage.color = FontColor.Normal;
		this.lblMessage.text = "アトリエ クエストボードを\nご利用いただくには\n「利用規約」に同意して\nいただく必要がございます\n\n下記ボタンより\n「利用規約」をご確認の上\n「同意する」ボタンを押して\nゲームをお楽しみ下さい\n";



		SetupButton( PARTS.USER_POLICY_BTN, CTitle.COMMAND.USER_POLICY, 0, -215, "01_btn_kiyaku_0" );
		SetupButton( PARTS.AGREE_BTN, CTitle.COMMAND.AGREE, -210, -385, "01_btn_agree_0" );
		SetupButton( PARTS.DISAGREE_BTN, CTitle.COMMAND.DISAGREE, 190, -385, "01_btn_disagree_0" );
 
		this.AdjustDepthWidget( 5 );
	}



	public override void ExecuteAnimIn()
	{
		this.SetAnimationOpenClose(true, new GameObject[] { this.uiParts });
	}
	


	public override void ExecuteAnimOut()
	{
		this.SetAnimationOpenClose(false, new GameObject[] { this.uiParts });
	}


	private void SetupButton( PARTS parts, CTitle.COMMAND command, int positionX, int positionY, string spriteName )
	{
		// ボタンのセットアップを行なう
		CUIMenuButtonController uiMenuButtonController = this.uiPartsList[(int)parts].GetComponent<CUIMenuButtonController>();
		uiMenuButtonController.SetPosition( positionX, positionY );
		uiMenuButtonController.SetSize( 300, 144 );
		uiMenuButtonController.SetBaseSprite( CSingleton<CUIAtlasManager>.Instance.GetAtlas("Title/Title"), spriteName, UISprite.Type.Simple );
		// Clicks are reported as this parts id plus the CTitle command value, not the PARTS index.
		uiMenuButtonController.SetPartsUserId( CUIManager.UI_PARTS_ID.USER_POLICY_NOTIFICATION, (int)command );
		uiMenuButtonController.clickSE = SE_ID.DECIDE;
	}
}
