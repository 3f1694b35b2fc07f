// Stand-in for the Mobage SDK (ads): icon lists, pop-up dialogs, the offer wall and custom event
// reports. There is no ad server: loading an ad reports that there is no ad to show
// (FailedToReceiveAd on the next frame, code Error.NO_AD); no offer is ever available and nothing
// is granted.
using System;
using System.Collections.Generic;

namespace Mobage.Ad
{
	public enum FrameId { _1 = 1, _2 = 2, _3 = 3 }

	public class Error : EventArgs
	{
		/// <summary>The code of a load that found no ad to show.</summary>
		public const int NO_AD = 1;

		public int Code { get; private set; }
		public Error(int code) { Code = code; }
	}

	/// <summary>What every ad view shares: loading reports, on the next frame, that there is no ad.</summary>
	public abstract class AdView
	{
		public readonly FrameId Frame;
		public bool Shown { get; protected set; }
		public event EventHandler ReceiveAd;
		public event EventHandler<Error> FailedToReceiveAd;
		public event EventHandler LeaveApplication;

		protected AdView(FrameId frame) { Frame = frame; }

		public void LoadAd()
		{
			MobageDispatcher.Later(() => { if (FailedToReceiveAd != null) FailedToReceiveAd(this, new Error(Error.NO_AD)); });
		}
	}

	public class IconListView : AdView
	{
		public enum BannerPosition { Top, Bottom }
		public BannerPosition Position { get; private set; }

		public IconListView(FrameId frame) : base(frame) { }
		public void Show(BannerPosition position) { Position = position; Shown = true; }
		public void Hide() { Shown = false; }
	}

	public class PopupDialog : AdView
	{
		public event EventHandler PresentScreen;
		public event EventHandler DismissScreen;

		public PopupDialog(FrameId frame) : base(frame) { }
		public void Show() { Shown = true; }
		public void Destroy() { Shown = false; }
	}

	public class Offerwall : AdView
	{
		public event EventHandler DismissScreen;

		public Offerwall(FrameId frame) : base(frame) { }
		public void Show() { Shown = true; }

		/// <summary>How many offers there are: none.</summary>
		public void GetNumberOfAds(Action<int> onSuccess, Action<Error> onError)
		{
			MobageDispatcher.Later(() => onSuccess(0));
		}
	}

	public static class EventReporter
	{
		/// <summary>The custom events reported, by name.</summary>
		public static readonly List<string> Sent = new List<string>();

		public static void SendCustomEvent(string name, Action onSuccess, Action<Error> onError)
		{
			Sent.Add(name);
			MobageDispatcher.Later(() => onSuccess());
		}
	}
}

namespace MobageUnity
{
}
