/*
 * Registers buttons on a TestUi screen that each call one Mobage SDK API (people, bank, blacklist,
 * profanity, remote notification, leaderboard, text data, app data) and show the success or error
 * result through showMessage. Every call is asynchronous, so shared fields such as requestToken,
 * newScore and entryIds change only when a button or a callback runs. The server-flow buttons
 * interleave HTTP requests to the game server with SDK calls. Authorize fetches a temporary
 * credential, lets the SDK authorize it, then trades the verifier for a token. PurchaseServerFlow
 * gets a transaction id from the server, continues it in the SDK, then commits it on the server.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using UnityEngine;
using Ixdalor.UnitySDK.Sample;
using Mobage.Bank;

/**
 * Mobage API smaple
 * Includes sample codes for People, Platform API.
 * For developers to use the basic functions of the Mobage API.
 **/
public class APISamples : TestUi
{
	#region const tokenURL
	// tokenURL
	const string GAMESERVER_ENDPOINT = "http://localhost/MyGameServer/";
	/// <summary>
	/// The JSON reply from this endpoint must carry an oauth_token key, which Authorize reads.
	/// </summary>
	const string URL_REQ_TEMP = GAMESERVER_ENDPOINT + "request_temporary_credential.php";
	/// <summary>
	/// Ends in the query key, so the verifier is appended directly with no encoding.
	/// </summary>
	const string URL_REQ_TOKEN = GAMESERVER_ENDPOINT + "request_token.php?verifier=";
	#endregion

	#region BankURL
	// BankURL
	const string URL_CREATE_TRANSACTION = GAMESERVER_ENDPOINT + "bank_debit_post.php";
	/// <summary>
	/// The transaction id is appended as-is after the query key in CommitTransaction.
	/// </summary>
	const string URL_COMMIT_TRANSACTION = GAMESERVER_ENDPOINT + "bank_debit_commit_transaction.php?transaction_id=";
	#endregion


	/// <summary>
	/// Set to the raw response body when GetRequestToken succeeds; stays null until the whole
	/// Authorize chain completes.
	/// </summary>
	string requestToken = null;

	/// <summary>
	/// The initializer copies the static id once, when the component is created, so later changes
	/// to HelloMobageSample.currentUserId are not seen by GetUser, GetUsers, GetFriends or
	/// GetScore; CheckBlacklist reads it fresh instead.
	/// </summary>
	string userId = HelloMobageSample.currentUserId;

	/// <summary>
	/// The field list sent with every People call; GetUserString prints id, nickname, displayName
	/// and thumbnailUrl, so age and hasApp are fetched but not shown.
	/// </summary>
	List<string> peopleFields = new List<string>(){
               "id",
                "age",
                "displayName",
                "thumbnailUrl",
                "hasApp"
        };
	/// <summary>
	/// The same item id is used by both purchase flows and by the inventory lookup.
	/// </summary>
	string itemId = "item_1_1_1";
	#region Leaderboard
	string leaderboardId = "test_leaderboard_1";
	/// <summary>
	/// Sent by GetAllLeaderboards, which prints only id, title and updated from each result.
	/// </summary>
	List<string> allFields = new List<string>(){
				"id",
				"appId",
				"title",
				"unit",
				"allowLowerScore",
				"reverse",
				"defaultScore",
				"archived",
				"published",
				"updated"
		};

	/// <summary>
	/// Doubled before each UpdateScore call, so successive presses send 0.2, 0.4, 0.8 and so on,
	/// making every submitted score higher than the last.
	/// </summary>
	double newScore = 0.1;
	/// <summary>
	/// Sent by both GetScore and GetTopScoresList.
	/// </summary>
	List<string> scoresFields = new List<string>(){
				"userId",
				"value",
				"displayValue",
				"rank"
		};


	#endregion

	#region TextData
	string groupName = "textgroup1";
	/// <summary>
	/// Grows by one id for each successful CreatecEntry; GetEntries sends the whole list, while
	/// UpdateEntry and DeleteEntry use only index 0.
	/// </summary>
	List<string> entryIds = new List<string> ();
	#endregion

	void Awake ()
	{
		// Sets buttonsOnRow and showBackButton before any labels or actions are added.
		buttonsOnRow = 4;
		showBackButton = true;

		// People API
		AddLabel ("People");
		AddAction (GetCurrentUser);
		AddAction (GetUser);
		AddAction (GetUsers);
		AddAction (GetFriends);

		// Bank API
		AddLabel ("Bank");
		AddAction (ShowBankUI);
		AddAction (GetBlance);
		AddAction ("PurchaseItem", PurchaseItem);
		AddAction (GetInventoryItem);

		AddLabel ("Authorize / Bank ServerFlow  / BalanceButton");
		AddAction (Authorize);
		AddAction (PurchaseServerFlow);
		AddAction (ShowBalanceButton);
		AddAction (DismissBalance);


		// BlackList API
		AddLabel ("Blacklist *Input target UserId. (Optional)");
		// The key string must match the one CheckBlacklist passes to GetTextField, or the input is
		// not read back.
		AddTextField ("CheckBlacklist_targetUserId");
		AddAction (CheckBlacklist);

		AddLabel ("Profanity *Input free text.");
		// Read back by CheckProfanity under the same key.
		AddTextField ("CheckProfanity_text");
		AddAction (CheckProfanity);
		// Remote Notification
		AddLabel ("RemoteNotification");
		AddAction (GetRemotNEnabled);
		AddAction (SetRemoteNEnabled);

		// Read back by SendNotification under the same key.
		AddTextField ("SendNotification_text");
		AddAction (SendNotification);


		AddLabel ("Leaderboard");
		AddAction (GetAllLeaderboards);
		AddAction (GetLeaderboard);
		AddAction (GetTopScoresList);
		AddAction (GetScore);
		AddAction (UpdateScore);
		AddAction (DeleteScore);



		AddLabel ("Textdata");
		AddAction (CreatecEntry);
		AddAction (GetEntries);
		AddAction (UpdateEntry);
		AddAction (DeleteEntry);

		AddLabel ("Appdata");
		AddAction (UpdateAppEntries);
		AddAction (GetAppEntries);
		AddAction (DeleteAppEntries);
	}

	#region People API / Bank API

	void GetCurrentUser ()
	{
		// Success formats the returned user with GetUserString; failure shows the error object.
		MobagePeople.getCurrentUser (peopleFields, delegate(MobageUser user) {
			showMessage ("getCurrentUser:\n" + GetUserString (user));
		}, delegate(MobageError error) {
			showMessage ("error:\n" + error);
		});
	}

	void GetUser ()
	{
		// Uses the userId copied at creation, not the current static value.
		MobagePeople.getUser (userId, peopleFields, delegate(MobageUser user) {
			showMessage ("getUser:\n" + GetUserString (user));
		}, delegate(MobageError error) {
			showMessage ("error:\n" + error);
		});
	}

	void GetUsers ()
	{
		// Wraps the single id in a list; the MobageResult paging data passed to the callback is
		// ignored.
		List<string> userIds = new List<string>{userId};

		MobagePeople.getUsers (userIds, peopleFields, delegate(List<MobageUser> users, MobageResult result) {
			StringBuilder sb = new StringBuilder ();
			foreach (MobageUser user in users) {
				sb.Append (GetUserString (user)).Append ("\n");
			}
			showMessage ("getUsers:\n" + sb.ToString ());
		}, delegate(MobageError error) {
			showMessage ("error:\n" + error);
		});
	}

	void GetFriends ()
	{
		MobageOption option = new MobageOption ();
		// An empty MobageOption leaves paging to the SDK defaults; each returned user is printed
		// on its own lines.
		MobagePeople.getFriends (userId, peopleFields, option, delegate(List<MobageUser> users, MobageResult result) {
			StringBuilder sb = new StringBuilder ();
			foreach (MobageUser user in users) {
				sb.Append (GetUserString (user)).Append ("\n");
			}
			showMessage ("getFriends:\n" + sb.ToString ());
		}, delegate(MobageError error) {
			showMessage ("error:\n" + error);
		});
	}

	void GetFriendsWithGame()
	{
		MobageOption option = new MobageOption ();
		// Same shape as GetFriends but calls getFriendsWithGame; the result paging data is not
		// shown.
		MobagePeople.getFriendsWithGame (userId, peopleFields, option, delegate(List<MobageUser> users, MobageResult result) {
			StringBuilder sb = new StringBuilder ();
			foreach (MobageUser user in users) {
				sb.Append (GetUserString (user)).Append ("\n");
			}
			showMessage ("getFriendsWithGame:\n" + sb.ToString ());
		},delegate(MobageError error) {
			showMessage ("error:\n" + error);
		});
	}
	string GetUserString (MobageUser user)
	{
		// Each field is placed on its own line, starting with a newline, so users stacked by
		// GetUsers stay readable.
		return string.Format ("\nuserId:{0} \nnickname:{1} \ndisplayName:{2} \nthumbnailUrl:{3}",
		                      user.id, user.nickname, user.displayName, user.thumbnailUrl);
	}

	void GetBlance ()
	{
		// The balance arrives as an int; the error branch shows only error.description.
		Account.GetBalance ((int balance) => {
			showMessage ("GetBalance:" + balance);
		}, 	(MobageError error) => {
			showMessage ("GetBalance error:" + error.description);
		});
	}

	void ShowBankUI ()
	{
		// The delegate runs when the bank dialog is dismissed.
		MobageService.showBankUI (delegate() {
			showMessage ("Dialog dismiss");
		});
	}

	void PurchaseItem ()
	{
		// Client-side purchase: create the transaction, then open it, then close it, each step
		// started only from the previous step's success callback.
		List<MobageBillingItem> items = new List<MobageBillingItem> ();
		MobageBillingItem item = new MobageBillingItem ();
		item.quantity = 1;
		// The item data is read out, given the id and written back to item.item, so the change
		// lands in the billing item even if MobageItemData is a value type.
		MobageItemData itemData = item.item;
		itemData.id = itemId;
		item.item = itemData;

		items.Add (item);
		string metaData = "test";
		// createTransaction has three outcomes (success, failure and user cancel), each with its
		// own delegate; only success continues to open.
		MobageBankDebit.createTransaction (items, metaData, delegate(MobageTransaction transaction) {
			//Success:
			showMessage ("createTransaction :\n" + transaction.id);
			//Closes the transaction
			MobageBankDebit.openTransaction (transaction.id, delegate(MobageTransaction obj)  {
				// Closing happens only after openTransaction succeeds, using the transaction
				// object it returns.
				closeTransaction (obj);
			}, delegate (MobageError error) {
				showMessage ("openTransaction error:\n" + error.description);
			});
		}, delegate(MobageError error) {
				//Failure:
				showMessage ("createTransaction error:\n" + error);
		}, delegate() {
				//Cancel:
				showMessage ("createTransaction cancel");
		});
	}

	void closeTransaction (MobageTransaction transaction)
	{
		MobageBankDebit.closeTransaction (transaction.id, delegate(MobageTransaction tran)  {
				// Prints the id of the transaction passed in, not of the one returned in tran.
				showMessage ("closeTransaction :\n" + transaction.id);
		}, delegate(MobageError error) {
				showMessage ("closeTransaction error:\n" + error);
		});
	}

	void GetInventoryItem ()
	{
		// Shows the id, name and price of the item looked up by itemId.
		MobageBankInventory.getItem (itemId, delegate(MobageItemData itemData) {
			showMessage ("BankInventorygetItem:\n" + string.Format ("id={0}, name={1}, price={2}", itemData.id, itemData.name, itemData.price));
		},  delegate(MobageError error) {
			showMessage ("GetBankInventoryItem error:\n" + error);
		});
	}

	// Server FLow
	void Authorize ()
	{
		// Each request gets its own HttpClient; handlers are attached before Get starts the
		// request.
		HttpClient client = HttpClient.Create ();
		client.OnSuccess += delegate(int status, string content) {
			// If the body is not a JSON object, dic is null and GetStr receives null.
			IDictionary dic = Json.Deserialize (content) as IDictionary;
			// Falls back to an empty string when the key is missing, and that value is still
			// passed to authorizeToken.
			string temporaryCredential = DicUtil.GetStr (dic, "oauth_token", string.Empty);
			showMessage ("success temporary:\n" + temporaryCredential);

			// On success the SDK returns a verifier, which is exchanged for the token; the whole
			// temporary response body goes along as the second argument.
			MobageAuth.authorizeToken (temporaryCredential, delegate(string verifier) {
				//Success:
				GetRequestToken (verifier, content);
			}, delegate(MobageError error) {
				//Failure
				showMessage ("error: \n" + error);
			});
		};
		client.OnError += delegate(int status, string content) {
			showMessage ("error: " + content);
		};
		client.Get (URL_REQ_TEMP);
	}

	void GetRequestToken (string verifier, string auth_token)
	{
		HttpClient client = HttpClient.Create ();
		client.OnSuccess += delegate(int status, string content) {
			// Stores the body as-is, without parsing.
			requestToken = content;
			showMessage ("GetRequestToken success:\n" + requestToken);
		};
		client.OnError += delegate(int status, string content) {
			showMessage ("GetRequestToken error: " + content);
		};
		client.Get (URL_REQ_TOKEN + verifier);
	}

	void PurchaseServerFlow ()
	{
		// Server-side purchase: the server creates the transaction, the SDK continues it with the
		// user, and the server commits it, each step started from the previous success.
		List<MobageBillingItem> items = new List<MobageBillingItem> ();
		MobageBillingItem item = new MobageBillingItem ();
		item.quantity = 1;
		MobageItemData itemData = item.item;
		itemData.id = itemId;
		item.item = itemData;
		items.Add (item);
		showMessage ("CreateTransaction url http://localhost/MyGameServer/bank_debit_post.php");
		// create transaction
		HttpClient client = HttpClient.Create ();
		client.OnSuccess += delegate(int status, string content) {
			IDictionary dic = Json.Deserialize (content) as IDictionary;
			// Stops when the body is not a JSON object, so no SDK call is made.
			if (dic == null) {
				showMessage ("MobageTransaction data == null");
				return;
			}
			// A missing id becomes an empty string and is still handed to continueTransaction.
			string transactionId = DicUtil.GetStr (dic, "id", string.Empty);
			showMessage ("transactionId:\n" + transactionId);
			// Commits using the id from the returned transaction object, and only on success, not
			// on cancel or error.
			MobageBankDebit.continueTransaction (transactionId, delegate(MobageTransaction transaction) {
				CommitTransaction (transaction.id);
			}, delegate(MobageError error) {
				showMessage ("continueTransaction error:\n" + error);
			}, delegate() {
				//Cancel:
				showMessage ("continueTransaction Cancel:");
			});
		};

		client.OnError += delegate(int status, string content) {
			showMessage ("HttpClient OnError " + content);
		};
		client.Get (URL_CREATE_TRANSACTION);
	}

	void CommitTransaction (string transactionId)
	{
		HttpClient client = HttpClient.Create ();
		client.OnSuccess += delegate(int status, string content) {
			// Shows the server's raw response body.
			showMessage ("closed transactionId:\n" + content);
		};
		client.OnError += delegate(int status, string content) {
			showMessage ("HttpClient OnError " + content);
		};
		client.Get (URL_COMMIT_TRANSACTION + transactionId);
	}

	void ShowBalanceButton ()
	{
		// Creates the button only when BalanceButtonStatus is false, so repeated presses do not
		// stack buttons.
		if( ! MobageBalanceButton.BalanceButtonStatus ){
			
			// Width of button
			int w = Math.Min(210, Math.Min(Screen.width, Screen.height) / 2);
			// Height of button
			int h = w / 3;
			// The width is the smaller of 210 and half the shorter screen side, and the height is
			// a third of it; on 1080x1920 this gives 210x70, and on 320x480 it gives 160x53
			// through integer division. The button sits flush right, 5 pixels from the top.
			MobageBalanceButton.initWithFrame(new Rect(Screen.width - w, 5, w, h));
		}
	}
	void DismissBalance()
	{
		// Dismisses the balance button.
		MobageBalanceButton.DismissWithFrame ();
	}
	#endregion

	#region BlackList API
	void CheckBlacklist ()
	{
		// This local hides the field and reads the current user id at press time.
		string userId = HelloMobageSample.currentUserId;
		// The target may be empty, since the label marks it as optional; it is passed on
		// unchanged.
		string targetUserId = GetTextField ("CheckBlacklist_targetUserId");
		MobageOption option = new MobageOption ();
		MobageBlacklist.checkBlacklist (userId, targetUserId, option, delegate(List<string> listedUsers, MobageResult result) {
			showMessage ("CheckBlacklist listedUsers:" + DicUtil.ToString ((IList)listedUsers));
			// Uses the format overload of showMessage to print the paging start, count and total.
			showMessage ("CheckBlacklist Start:{0}, Count:{1}, Total:{2}",
			               result.getStart ().ToString (), result.getCount ().ToString (),
			               result.getTotal ().ToString ());
		}, delegate(MobageError error) {
			showMessage ("error: \n" + error);
		});
	}
	#endregion

	#region Profanity API
	void CheckProfanity ()
	{
		// The raw text-field content is checked and echoed back with the verdict.
		string key = GetTextField ("CheckProfanity_text");
		MobageProfanity.checkProfanity (key, delegate(bool valid) {
			if (valid)
				showMessage ("'{0}' valid:true", key);
			else
				showMessage ("'{0}' valid:false", key);
		}, delegate(MobageError error) {
			showMessage ("error: \n" + error);
		});
	}
	#endregion

	#region Leaderboard API
	void GetAllLeaderboards ()
	{
		MobageSocialLeaderboard.getAllLeaderboards (allFields, delegate(List<MobageLeaderboardResponse> response,
		                                                                         MobageResult result) {
			StringBuilder sb = new StringBuilder ();
			foreach (MobageLeaderboardResponse leaderboard in response) {
				// Also writes each leaderboard's ToString to the Unity console, beyond the
				// shortened on-screen summary.
				UnityEngine.Debug.Log (leaderboard.ToString ());
				sb.Append (string.Format ("id={0}, title={1}, updated={2}\n",
				                          leaderboard.id, leaderboard.title, leaderboard.updated));
			}
			showMessage ("GetAllLeaderboards onSuccess:\n" + sb.ToString ());
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void GetLeaderboard ()
	{
		// Requests only the three fields it prints, unlike the wider list in allFields.
		List<string> fields = new List<string> () {
			"id",
			"title",
			"updated"
		};
		MobageSocialLeaderboard.getLeaderboard (leaderboardId, fields, delegate(MobageLeaderboardResponse response) {
			showMessage ("getLeaderboard onSuccess:\n" + string.Format ("id={0}, title={1}, updated={2}\n",
			                                                            response.id, response.title, response.updated));
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void UpdateScore ()
	{
		// Doubled before sending, so a failed update still leaves newScore doubled and the next
		// try sends twice as much.
		newScore = newScore * 2;
		MobageSocialLeaderboard.updateCurrentUserScore (leaderboardId, newScore, delegate(MobageLeaderboardTopScore score) {
			showMessage ("updateCurrentUserScore onSuccess:\n" + score.ToString ());
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void DeleteScore ()
	{
		// Deletes the current user's score on leaderboardId; success has no payload.
		MobageSocialLeaderboard.deleteCurrentUserScore (leaderboardId, delegate() {
			showMessage ("deleteCurrentUserScore onSuccess:\n");
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void GetScore ()
	{
		// Looks up the score of the userId copied at creation.
		MobageSocialLeaderboard.getScore (leaderboardId, userId, scoresFields, delegate(MobageLeaderboardTopScore score) {
			showMessage ("getScore onSuccess:\n" + score.ToString ());
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void GetTopScoresList ()
	{
		// Limits the result to 50 entries; each score prints on its own line.
		MobageOption option = new MobageOption () {
			count = 50
		};
		MobageSocialLeaderboard.getTopScoresList (leaderboardId, scoresFields, option,
		                                          delegate(List<MobageLeaderboardTopScore> response, MobageResult result) {
			StringBuilder sb = new StringBuilder ();
			foreach (MobageLeaderboardTopScore score in response) {
				sb.Append (score.ToString ()).Append ("\n");
			}
			showMessage ("getTopScoresList onSuccess:\n" + sb.ToString ());
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}
	#endregion

	#region MobageJPTextData API
	void CreatecEntry ()
	{
		// Each press creates a new entry with the data "sample".
		MobageText initialValue = new MobageText ();
		initialValue.data = "sample";
		MobageJPTextData.createEntry (groupName, initialValue, delegate(MobageText en) {
			showMessage ("createEntry:\n" + en.ToString ());
			// The id is recorded only on success, which is what makes UpdateEntry and DeleteEntry
			// able to act.
			entryIds.Add (en.id);
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void GetEntries ()
	{
		// With no entries created yet, an empty id list is sent.
		MobageJPTextData.getEntries (groupName, entryIds, delegate(List<MobageText> entries) {
			StringBuilder sb = new StringBuilder ();
			foreach (MobageText text in entries) {
				sb.Append (text.ToString ()).Append ("\n");
			}
			showMessage ("getEntries:\n" + sb.ToString ());
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void UpdateEntry ()
	{
		// Without a created entry nothing is sent and no message is shown.
		if (entryIds.Count > 0) {
			string entryId = entryIds [0];
			MobageText entry = new MobageText ();
			entry.data = "update data";
			MobageJPTextData.updateEntry (groupName, entryId, entry, delegate() {
				// Echoes the local entry's data, not data returned by the server.
				showMessage ("updateEntry Success:\n" + entryId + " data=" + entry.data);
			}, delegate(MobageError error) {
				showMessage ("error :\n" + error);
			});
		}
	}

	void DeleteEntry ()
	{
		if (entryIds.Count > 0) {
			string entryId = entryIds [0];
			// entryIds is not changed here, so entryIds[0] stays the target of later update,
			// delete and get calls.
			MobageJPTextData.deleteEntry (groupName, entryId, delegate() {
				showMessage ("deleteEntry Success:\n" + entryId);
			}, delegate(MobageError error) {
				showMessage ("error :\n" + error);
			});
		}
	}
	#endregion

	#region MobageAppdata API
	void UpdateAppEntries ()
	{
		// Dictionary.Add throws on a duplicate key; these two keys are distinct and match those
		// read and deleted by GetAppEntries and DeleteAppEntries.
		Dictionary<string, string> entries = new Dictionary<string, string> ();
		entries.Add ("key1", "Value1");
		entries.Add ("key2", "Value2");

		// Success returns the list of keys that were written.
		MobageAppdata.updateEntries (entries, delegate(List<string> keys) {
			showMessage ("updateEntries Success:\n" + DicUtil.ToString (keys));
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void GetAppEntries ()
	{
		List<string> keys = new List<string> (){ "key1",  "key2" };
		// Success returns the key/value pairs found for the requested keys.
		MobageAppdata.getEntries (keys, delegate(Dictionary<string, string> keys1) {
			showMessage ("getEntries Success:\n" + DicUtil.ToString (keys1));
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void DeleteAppEntries ()
	{
		List<string> keys = new List<string> (){ "key1", "key2" };
		// Success returns the list of keys reported as deleted.
		MobageAppdata.deleteEntries (keys, delegate(List<string> keys1) {
			showMessage ("deleteEntries Success:\n" + DicUtil.ToString (keys1));
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}
	#endregion


	#region RemoteNotification
	void GetRemotNEnabled ()
	{
		// Shows whether the device can receive remote notifications.
		MobageSocialRemoteNotification.getRemoteNotificationsEnabled (delegate(bool canBeNotified) {
			showMessage ("getRemoteNotificationsEnabled canBeNotified:\n" + canBeNotified);
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void SetRemoteNEnabled ()
	{
		// Always sends true; there is no path here that disables notifications.
		bool enabled = true;
		MobageSocialRemoteNotification.setRemoteNotificationsEnabled (enabled, delegate() {
			showMessage ("getRemoteNotificationsEnabled enabled:\n" + enabled);
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	void SendNotification ()
	{
		// The text-field content goes as the first argument to send, while the payload message and
		// extras are fixed.
		string txt = GetTextField ("SendNotification_text");
		MobageRemoteNotificationPayload payload = new MobageRemoteNotificationPayload () {
			message = "HelloMobage!",
			extras = new Dictionary<string, string> () {
				{
					"key1",
					"Value1"
				},
				{
					"key2",
					"Value2"
				}
			},
		};
		MobageSocialRemoteNotification.send (txt, payload, delegate(MobageRemoteNotificationResponse response) {
			// Shows the payload returned in the response, not the local payload object.
			MobageRemoteNotificationPayload payload1 = response.payload;
			showMessage (
				"RemoteNotificationPayload \nsenderId_:{0}, \nmessage:{1}, \nextras:{2}",
				response.senderId,
				payload1.message,
				DicUtil.ToString (payload1.extras));
		}, delegate(MobageError error) {
			showMessage ("error :\n" + error);
		});
	}

	#endregion
}
