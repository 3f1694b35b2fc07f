/*
 * Keeps one persistent connection to the Noah SDK alive and reacts to its callbacks. Start issues
 * the first Connect. After a short startup delay, Update retries Connect up to three times until
 * OnConnect reports success, then issues Commit up to three times until OnCommit marks it done.
 * Pausing the app closes the banner and suspends the SDK, while resuming resets every flag and
 * arms a one-second countdown that resumes and reconnects. GUID requests wait in a queue that is
 * drained one entry per frame only while connected, and the static Noah* helpers let other code
 * reach the singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NoahUnity;

/// <summary>
/// SDK results arrive through the NoahHandlerInterface methods below, and other code reaches the
/// object through the inherited instance accessor, which creates one if none exists.
/// </summary>
public class CNoahMgr : CNoahSingleton<CNoahMgr>,NoahHandlerInterface
{

	public static string consumer_key = "YOUR_CONSUMER_KEY";
	
	public static string secret_key = "YOUR_SECRET_KEY";
	
	public static string action_id = "YOUR_ACTION_ID";

	/// <summary>
	/// Shared limit for retryCount and retryCommit, so each connection cycle issues at most three
	/// Connect and three Commit calls from Update, one per frame.
	/// </summary>
	private const int ReConnect = 3;

	private readonly bool noahDebug;

	/// <summary>
	/// Set by OnCommit on a success or RESULT_FAIL_RETRY result, which stops Update from issuing
	/// more Commit calls.
	/// </summary>
	private bool endCommit;
	/// <summary>
	/// True only after OnConnect reports RESULT_SUCCESS_OK, and cleared on resume; it gates
	/// commits, the request queue and the banner helpers.
	/// </summary>
	private bool connectSuccess;
	
	
	//resume連続呼び出し回避用
	private bool startResume;
	/// <summary>
	/// Set false when the resume countdown fires and back to true once Update has re-queued the
	/// stored GUID; it starts true, so nothing is re-queued at launch.
	/// </summary>
	private bool endResume = true;
	/// <summary>
	/// Seconds left before the delayed resume, where a negative value means none is pending.
	/// </summary>
	private float resumeStartRestTime = -1;
	
	//起動時長時間回線保持回避用
	private float reconnectStartTime = 0.2f;

	private bool setTargetGUID;
	/// <summary>
	/// Last GUID passed to RequestGUID, kept so it can be queued again after a resume.
	/// </summary>
	private string targetGUID = "";

	private int retryCount;
	private int retryCommit;

	//受取判定
	protected bool bOfferClose = true;
	
	/// <summary>
	/// Set true by OnBannerView on a success result; CloseBanner does not change it.
	/// </summary>
	private bool isBannerOpened;
	
	
	/// <summary>
	/// Set true by Start and by every decoded OnConnect result, and other code reads or changes it
	/// through this property.
	/// </summary>
	public bool OFFER_CLOSE {
		get {
			return bOfferClose;		
		}
		set {
			bOfferClose = value;		
		}
	}

	/// <summary>
	/// First-in, first-out list of pending SDK calls, whose head Update runs only while IsReady is
	/// true.
	/// </summary>
	private List<Request> requestList = new List<Request>();


	void Start ()
	{
		connectSuccess = false;
		endCommit = false;
		bOfferClose = true;	//受取判定
		Noah.Instance.SetDebugMode(noahDebug);
		Noah.Instance.Connect(consumer_key, secret_key, action_id, null, null);
		Debug.Log("Noah connect start");
	}

	void Update ()
	{
		// Resume and the reconnect run once, on the frame the timer reaches zero, and -1 disarms
		// it until the next resume.
		if (resumeStartRestTime > 0)
		{
			resumeStartRestTime -= Time.deltaTime;
			if (resumeStartRestTime <= 0)
			{
				Noah.Instance.Resume();
				Noah.Instance.Connect(consumer_key, secret_key, action_id, null, null);
				endResume = false;
				resumeStartRestTime = -1;
			}
		}
		
		// The timer keeps falling every frame, so only roughly the first 0.2 seconds are skipped,
		// and the request queue waits during that window as well.
		reconnectStartTime -= Time.deltaTime;
		if (reconnectStartTime > 0)
		{
			return;
		}
		
		// While a resume is pending, retries wait until OnConnect clears startResume.
		if (!startResume)
		{
			if (connectSuccess)
			{
				if (retryCount > 0)
				{
					retryCount = 0;
				}
				
				if (endCommit)
				{
					if (retryCommit > 0)
					{
						retryCommit = 0;
					}
				}
				else if (retryCommit < ReConnect)
				{
					// One Commit per frame: frames 1, 2 and 3 after connecting leave retryCommit
					// at 1, 2 and 3, and then this branch stops firing.
					Noah.Instance.Commit(action_id, null);
					retryCommit++;
				}
				else if (!endResume)
				{
					// Reached once three Commit calls are out and endCommit is still false. After
					// a resume, the stored GUID is queued again once, because endResume is set
					// right after.
					if (setTargetGUID)
					{
						RequestGUID(targetGUID);
					}
					endResume = true;
				}
			}
			else if (retryCount < ReConnect)
			{
				// Attempts run on consecutive frames with no delay, so three failed frames use up
				// the retries until a resume resets retryCount.
				Noah.Instance.Connect(consumer_key, secret_key, action_id, null, null);
				retryCount++;
			}
		}
		
		{
			if (IsReady() && requestList.Count > 0)
			{
				Request request = requestList[0];
				// A null entry is dropped, while an entry whose Execute returns false stays at the
				// head and is tried again next frame.
				if (request == null || request.Execute())
				{
					requestList.RemoveAt(0);
				}
				// An empty queue disables the component, which halts the retry and resume logic
				// above until RequestGUID or a resume sets enabled again.
				enabled = (requestList.Count > 0);
			}
		}
	}
	
	public bool IsReady()
	{
		return connectSuccess;
	}
	
	#region public
	
	/// <summary>
	/// Each call appends a new entry, so repeating a GUID sends it again. Setting enabled makes
	/// sure Update runs to drain the queue.
	/// </summary>
	public void RequestGUID(string guid)
	{
		setTargetGUID = true;
		targetGUID = guid;

		Debug.Log (guid);
		requestList.Add(new RequestSetGUID(targetGUID));
		enabled = true;
	}
	
	public bool GetBannerOpened()
	{
		return isBannerOpened;
	}
	/// <summary>
	/// When not connected, this returns false and the request is not kept for later.
	/// </summary>
	public bool ShowBanner(Noah.BannerSize sizeType, float posX, float posY)
	{
		if (IsReady())
		{
			Noah.Instance.ShowBannerView(sizeType, posX, posY, null);
			return true;
		}
		return false;
	}
	
	public void CloseBanner()
	{
		Noah.Instance.CloseBanner();
	}
	
	#endregion
	
	#region NoahHandlerInterface implementation
	
	/// <summary>
	/// Unity passes true when the app goes to the background and false when it comes back.
	/// </summary>
	public void OnApplicationPause(bool flag)
	{
		if (flag)
		{
			Noah.Instance.CloseBanner();
			Noah.Instance.Suspend();
			Debug.Log("Noah suspend start");
		}
		else
		{
			// Clearing these makes Update run the whole connect and commit sequence again once the
			// countdown ends.
			connectSuccess = false;
			endCommit = false;
			retryCount = 0;
			retryCommit = 0;
			// Resume and Connect wait one second of frame time, counted down in Update.
			resumeStartRestTime = 1f;
			startResume = true;
			enabled = true;
			Debug.Log("Noah resume start");
		}
	}

	public void OnDestroy()
	{
		// Suspend is called before Close, the same order used when the app is paused.
		Noah.Instance.Suspend();
		Noah.Instance.Close();
	}
	
	public void On15minutes()
	{
	}

	public void OnCommit(string arg)
	{
		// Each handler expects a JSON object with an integer "result". A payload that is not an
		// object is ignored, while a missing key or a non-numeric value throws from ToString or
		// int.Parse.
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		// Invalid-parameter and server failures leave endCommit false, so Update keeps committing
		// until its three attempts are used.
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_RETRY:
		{
			// A retry result also ends committing, so Update sends no further Commit.
			endCommit = true;
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			endCommit = true;
			break;
		}
		}
		Debug.Log("noah OnCommit result:" + Noah.ConvertResultState(int.Parse(result)));
	}
	
	public void OnConnect(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			// Clearing startResume here lets Update's retry handling run again without waiting for
			// the countdown.
			connectSuccess = true;
			startResume = false;
			break;
		}
		}
		// Once the resume connect has been issued, any result lets Update retry again.
		if (resumeStartRestTime < 0)
		{
			startResume = false;
		}
		// Reset on every decoded result, whether or not the connect succeeded.
		bOfferClose = true;	//受取判定
		Debug.Log("noah OnConnect result:" + Noah.ConvertResultState(int.Parse(result)));
		// The SDK's last error message is logged even after a success.
		string errorMessage = Noah.Instance.GetLastErrorMessage();
		Debug.Log(errorMessage);
	}
	
	/// <summary>
	/// Like several handlers below, this decodes and sorts the result but changes no field.
	/// </summary>
	public void OnDelete(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		}
	}
	
	public void OnGetPoint(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		}
	}
	
	public void OnGUID(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		}
		Debug.Log("OnGUID:" + Noah.ConvertResultState(int.Parse(result)));
	}
	
	public void OnPurchased(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		}
	}
	
	public void OnUsedPoint(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_NOT_SET_ITEMKEY:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_AUTH:
		{
			break;
		}
		}
	}
	
	public void OnWidget(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		// Unlike the other handlers, the decoded value is forwarded even when it is null.
		if (Noah.Instance.widgetCallback != null)
		{
			Noah.Instance.widgetCallback(jsonResults);
		}
		else
		{
			Debug.LogWarning("Undefined widgetCallback");
		}
	}
	
	public void OnBannerView(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			// No other case in this switch touches the flag, so a close result leaves it true.
			isBannerOpened = true;
			break;
		}
		case Noah.ResultState.RESULT_CLOSEBANNER:
		{
			break;
		}
		case Noah.ResultState.RESULT_EXCLUSIVE_BANNER:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER_ERROR:
		{
			break;
		}
		}
		Debug.Log("OnBannerView:" + Noah.ConvertResultState(int.Parse(result)));
	}
	
	public void OnReview(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		case Noah.ResultState.RESULT_CLOSEBANNER:
		{
			break;
		}
		case Noah.ResultState.RESULT_EXCLUSIVE_BANNER:
		{
			break;
		}
		}
	}
	
	public void OnRewardView(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_FAIL_INVALID_PARAM:
		{
			break;
		}
		case Noah.ResultState.RESULT_FAIL_SERVER:
		{
			break;
		}
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		}
		Debug.Log("OnRewardView:" + Noah.ConvertResultState(int.Parse(result)));
	}
	
	
	//受取樁ハンドラ
	public void OnOffer(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		case Noah.ResultState.RESULT_EXCLUSIVE_BANNER:
		{
			break;
		}
		}
	}
	
	//バナークリック時受取樁Show時にこのハンドラが呼ばれる
	public void OnBannerClickOfferUnity(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		case Noah.ResultState.RESULT_EXCLUSIVE_BANNER:
		{
			break;
		}
		}
	}
	
	//キャンペーンWall表示パターン３は受取樁Show時にこのハンドラが呼ばれる
	public void OnWidgetOpenUnity(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		case Noah.ResultState.RESULT_EXCLUSIVE_BANNER:
		{
			break;
		}
		}
	}
	
	//キャンペーンWallのShop表示時に送られるコールバック
	public void OnShop(string arg)
	{
		Hashtable jsonResults = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonResults == null)
		{
			return;
		}
		string result = jsonResults["result"].ToString();
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.RESULT_SUCCESS_OK:
		{
			break;
		}
		case Noah.ResultState.RESULT_EXCLUSIVE_BANNER:
		{
			break;
		}
		}
	}

	public void NoahBannerWallViewControllerDidFnish(string arg)
	{
	}

	public void NoahOfferViewControllerDidDisappear(string arg)
	{
	}

	/// <summary>
	/// The effect is applied only while connected; otherwise this returns false and the effect is
	/// not saved.
	/// </summary>
	public static bool NoahSetBannerSlideIn(Noah.BannerEffect effectType)
	{
		if (CNoahMgr.instance.IsReady())
		{
			Noah.Instance.SetBannerEffect(effectType);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// バナー表示をする
	/// </summary>
	/// <returns>
	/// The show banner view.
	/// </returns>
	/// <param name='sizeType'>
	/// バナーサイズタイプ
	/// </param>
	/// <param name='posX'>
	/// 表示位置を上端から何%の位置にするか
	/// </param>
	/// <param name='posY'>
	/// 表示位置を上端か何%の位置にするかを指定
	/// </param>
	public static bool NoahShowBannerView(Noah.BannerSize sizeType, float posX, float posY)
	{
		// Reading instance creates the manager if none exists, so this can be called before the
		// scene holds one.
		return CNoahMgr.instance.ShowBanner(sizeType, posX, posY);
	}

	/// <summary>
	/// 現在表示しているバナーを閉じる
	/// </summary>
	public static void NoahCloseBannerView()
	{
		CNoahMgr.instance.CloseBanner();
	}
	
	/// <summary>
	/// GUIDを設定する
	/// </summary>
	public static void NoahSetGUID()
	{
		// The login ID is queued as the GUID and goes to the SDK once the connection is ready.
		CNoahMgr.instance.RequestGUID(CConnectionMgr.Instance.LOGIN_ID);
	}
	
	/// <summary>
	/// 受け取り壁のフラグを取得する
	/// </summary>
	public static bool NoahGetOfferFlag()
	{
		return Noah.Instance.GetOfferFlag();
	}

	/// <summary>
	/// 受け取り壁表示をする
	/// </summary>
	public static void NoahOffer()
	{
		// Unlike the banner helpers, this and NoahShowRewardView call the SDK without checking
		// IsReady.
		Noah.Instance.Offer(CConnectionMgr.Instance.LOGIN_ID, Noah.Orientation.LANDSCAPE, null);
	}

	/// <summary>
	/// キャンペーンウォールをReward画面で表示
	/// </summary>
	public static void NoahShowRewardView(Noah.RewardEffect effect,float posX,float posY)
	{
		Noah.Instance.SetRewardEffect(effect);
		Noah.Instance.ShowRewardView(posX, posY, null);
	}
		
	#endregion
	
	#region Request

	/// <summary>
	/// Execute returns true when the entry may be removed from the queue.
	/// </summary>
	private abstract class Request
	{
		public abstract bool Execute();
	}

	private class RequestSetGUID : Request
	{
		private string currentGUID;
		public RequestSetGUID(string guid)
		{
			currentGUID = guid;
		}
		public override bool Execute()
		{
			Noah.Instance.SetGUID(currentGUID, null);
			// Always reports done, so each queued GUID is sent once and not retried.
			return true;
		}
	}
	#endregion
}
