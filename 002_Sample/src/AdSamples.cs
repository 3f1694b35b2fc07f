/*
 * Registers buttons that load Mobage ad views and report their events through showMessage. Ads are
 * shown only from ReceiveAd handlers, after LoadAd finishes. The top and bottom icon lists are
 * kept in fields and exclude each other: showing one hides and drops the other. Popups and
 * offerwalls are built fresh on each press and are referenced only by their own event handlers.
 */
using System;
using Mobage.Ad;
using Ixdalor.UnitySDK.Sample;

/***
 * Mobage API smaple
 * Includes sample codes for Ad API
 * For developers to use Offerwall UI or Banner UI.
 */
public class AdSamples : TestUi
{
	#region Ad API
	/// <summary>
	/// At most one of the two views is non-null after a show call, since each show method clears
	/// the other first.
	/// </summary>
	private Mobage.Ad.IconListView iconListViewA;
	private Mobage.Ad.IconListView iconListViewB;

	#endregion



	void Awake ()
	{
		showBackButton = true;
		// Ad API
		AddLabel("Show IconList / Popup");
		AddAction(ShowIconListTop);
		AddAction(ShowIconListBottom);
		AddAction(HideIconListView);
		AddAction(ShowPopup);
		AddAction(ShowAdOfferwall);
		AddAction(GetNumberOfAds);

		AddLabel("CustomEvent");
		AddAction("SendCustomEvent", SendCustomEvent);
	}



	#region Ad API
	void ShowIconListTop(){
		// Hides the bottom list first, so only one icon list is on screen.
		HideIconListBottom();

		if( iconListViewA == null ){
			// The view and its handlers are created once; later presses only call LoadAd again.
			iconListViewA = new IconListView( FrameId._1 );
			// The local copy lets the handler check that the field still refers to this view;
			// after HideIconListViewTop sets the field to null, a late ReceiveAd does nothing.
			IconListView viewA = iconListViewA;
			
			iconListViewA.ReceiveAd += (object sender, EventArgs e)=>{
				if( iconListViewA == viewA ) viewA.Show(IconListView.BannerPosition.Top);
			};
			
			iconListViewA.FailedToReceiveAd += (object sender, Mobage.Ad.Error e)=>{
				showMessage("IconListViewA Error: "+e.Code);
			};
			
			iconListViewA.LeaveApplication += (object sender, EventArgs e)=>{
				showMessage("IconListViewA OnLeaveApplication");
			};
			
		}
		iconListViewA.LoadAd ();
	}

	void HideIconListViewTop(){
		if( iconListViewA != null ){
			// Setting the field to null makes the next ShowIconListTop build a new view.
			iconListViewA.Hide();
			iconListViewA  = null;
		}
	}

	void ShowIconListBottom(){
		HideIconListViewTop ();
		if( iconListViewB == null ){
			iconListViewB = new IconListView( FrameId._2 );
			// Same guard as the top list, so a late ReceiveAd for a hidden bottom view is ignored.
			IconListView viewB = iconListViewB;
			
			iconListViewB.ReceiveAd += (object sender, EventArgs e)=>{
				if( iconListViewB == viewB ) viewB.Show(IconListView.BannerPosition.Bottom);
			};
			
			iconListViewB.FailedToReceiveAd += (object sender, Mobage.Ad.Error e)=>{
				showMessage("iconListViewB Error: "+e.Code);
			};
			
			iconListViewB.LeaveApplication += (object sender, EventArgs e)=>{
				showMessage("iconListViewB OnLeaveApplication");
			};
			
		}
		iconListViewB.LoadAd ();
	}

	void HideIconListBottom(){
		if( iconListViewB != null ){
			iconListViewB.Hide();
			iconListViewB  = null;
		}
	}

	void HideIconListView(){
		HideIconListViewTop();
		HideIconListBottom();
	}


	void ShowPopup(){
		// The dialog is destroyed on either load failure or dismiss, so each press ends with the
		// dialog destroyed.
		PopupDialog popupDialogB = new PopupDialog(FrameId._2);
		popupDialogB.ReceiveAd += (object sender, EventArgs e)=>{
			popupDialogB.Show();
		};
		popupDialogB.FailedToReceiveAd += (object sender, Mobage.Ad.Error e)=>{
			showMessage("PopupDialogB Error: "+e.Code);
			popupDialogB.Destroy();
		};
		popupDialogB.LeaveApplication += (object sender, EventArgs e)=>{
			showMessage ("PopupDialogB LeaveApplication");
		};
		popupDialogB.PresentScreen += (object sender, EventArgs e)=>{
			showMessage ("PopupDialogB PresentScreen");
		};
		popupDialogB.DismissScreen += (object sender, EventArgs e)=>{
			showMessage ("PopupDialogB DismissScreen");
			popupDialogB.Destroy();
		};
		popupDialogB.LoadAd();
	}

	void ShowAdOfferwall(){
		// The offerwall is shown once its ad is received; failure and dismiss only report.
		Offerwall offerwallC = new Offerwall(FrameId._3);
		offerwallC.ReceiveAd += (object sender, EventArgs e)=>{
			offerwallC.Show();
		};
		offerwallC.FailedToReceiveAd += (object sender, Mobage.Ad.Error e)=>{
			showMessage("OfferwallC Error:"+e.Code);
		};
		offerwallC.LeaveApplication += (object sender, EventArgs e)=>{
			showMessage ("fferwallC OnLeaveApplication");
		};
		offerwallC.DismissScreen += (object sender, EventArgs e)=>{
			showMessage ("OfferwallC OnDismissScreen");
		};
		offerwallC.LoadAd();
	}
	
	void GetNumberOfAds(){
		// A separate offerwall on the same frame id is built just to ask for the ad count.
		Offerwall offerwallC = new Offerwall (FrameId._3);
		offerwallC.GetNumberOfAds (delegate(int numberOfAds) {
			showMessage("GetNumberOfAds numberOfAds="+numberOfAds);
		}, delegate(Mobage.Ad.Error error) {
			showMessage("GetNumberOfAds error="+error.Code);
		});
	}
	#endregion

	#region EventReporter
	private void SendCustomEvent(){
		// Sends the fixed event name custom_event_1 and reports success or the error code.
		EventReporter.SendCustomEvent ("custom_event_1",
		                               () => showMessage("SendCustomEvent1 Success: custom_event_1"),
		                               (error) => showMessage("SendCustomEvent1 Error:"+error.Code)); }
	#endregion

}
