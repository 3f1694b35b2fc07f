// Stand-in for the Noah ad SDK (NoahUnity): connect, commit, banners, offer wall, reward view and
// GUID. There is no ad service here: connecting succeeds, every request reports success to the
// handler (the scene's NoahHandlerInterface components, as the native SDK's messages reach them),
// banners are shown nowhere, no offer is available and no reward is ever granted.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace NoahUnity
{
	/// <summary>What the SDK reports to: each call gets the JSON {"result": n}.</summary>
	public interface NoahHandlerInterface
	{
		void OnConnect(string arg);
		void OnCommit(string arg);
		void OnGUID(string arg);
		void OnBannerView(string arg);
		void OnRewardView(string arg);
		void OnOffer(string arg);
	}

	public class Noah
	{
		public enum ResultState
		{
			RESULT_SUCCESS_OK = 0,
			RESULT_FAIL_INVALID_PARAM = 1,
			RESULT_FAIL_SERVER = 2,
			RESULT_FAIL_RETRY = 3,
			RESULT_FAIL_NOT_SET_ITEMKEY = 4,
			RESULT_FAIL_AUTH = 5,
			RESULT_CLOSEBANNER = 6,
			RESULT_EXCLUSIVE_BANNER = 7,
			RESULT_FAIL_SERVER_ERROR = 8,
		}

		public enum BannerSize { kSizeSP, kSizeTablet }
		public enum BannerEffect { kNone, kSlideIn }
		public enum RewardEffect { REWARD_EFFECT_NORMAL }
		public enum Orientation { PORTRAIT, LANDSCAPE }

		static readonly Noah instance = new Noah();
		public static Noah Instance { get { return instance; } }

		bool debugMode;
		bool connected;
		bool suspended;
		string lastError = string.Empty;
		string guid = string.Empty;
		BannerEffect bannerEffect;
		RewardEffect rewardEffect;

		/// <summary>Called with what a campaign wall widget reports.</summary>
		public Action<Hashtable> widgetCallback;

		/// <summary>Whether a banner is up (drawn nowhere).</summary>
		public bool BannerShown { get; private set; }

		public static ResultState ConvertResultState(int result)
		{
			return (ResultState)result;
		}

		static void Report(Action<NoahHandlerInterface, string> call, ResultState result)
		{
			string arg = "{\"result\":\"" + (int)result + "\"}";
			foreach (NoahHandlerInterface handler in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).OfType<NoahHandlerInterface>().ToArray())
				call(handler, arg);
		}

		ResultState Ready()
		{
			if (connected && !suspended) return ResultState.RESULT_SUCCESS_OK;
			lastError = "not connected";
			return ResultState.RESULT_FAIL_INVALID_PARAM;
		}

		public void SetDebugMode(bool on) { debugMode = on; }

		public void Connect(string consumerKey, string secretKey, string actionId, object reserved0, object reserved1)
		{
			bool valid = !string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(secretKey) && !string.IsNullOrEmpty(actionId);
			connected = valid;
			suspended = false;
			lastError = valid ? string.Empty : "missing key";
			Report((h, a) => h.OnConnect(a), valid ? ResultState.RESULT_SUCCESS_OK : ResultState.RESULT_FAIL_INVALID_PARAM);
		}

		public string GetLastErrorMessage() { return lastError; }

		public void Commit(string actionId, object reserved) { Report((h, a) => h.OnCommit(a), Ready()); }

		public void Suspend() { suspended = true; }
		public void Resume() { suspended = false; }
		public void Close() { connected = false; BannerShown = false; }

		public void SetGUID(string value, object reserved)
		{
			ResultState result = Ready();
			if (result == ResultState.RESULT_SUCCESS_OK) guid = value;
			Report((h, a) => h.OnGUID(a), result);
		}

		public void SetBannerEffect(BannerEffect effect) { bannerEffect = effect; }

		/// <summary>A phone banner is 320x50 points, a tablet one 728x90.</summary>
		public Vector2 GetBannerSize(BannerSize size)
		{
			return size == BannerSize.kSizeSP ? new Vector2(320, 50) : new Vector2(728, 90);
		}

		public void ShowBannerView(BannerSize size, float x, float y, object reserved)
		{
			ResultState result = Ready();
			if (result == ResultState.RESULT_SUCCESS_OK) BannerShown = true;
			Report((h, a) => h.OnBannerView(a), result);
		}

		public void CloseBanner() { BannerShown = false; }

		/// <summary>Whether an offer wall can be shown: no offers here.</summary>
		public bool GetOfferFlag() { return false; }

		public void Offer(string userId, Orientation orientation, object reserved)
		{
			Report((h, a) => h.OnOffer(a), Ready());
		}

		public bool GetRewardFlag() { return false; }
		public int GetRewardNum() { return 0; }
		public Vector2 GetRewardSize() { return new Vector2(320, 480); }
		public void SetRewardEffect(RewardEffect effect) { rewardEffect = effect; }

		public void ShowRewardView(float x, float y, object reserved)
		{
			Report((h, a) => h.OnRewardView(a), Ready());
		}
	}
}
