using UnityEngine;
using Ixdalor.UnitySDK.Sample;

/**
 * Mobage sample: the first screen.
 * Starts the Mobage platform with the sample's Config, logs the user in and keeps the user id
 * (read by APISamples and AdSamples), then opens the API and Ad sample screens.
 **/
public class HelloMobageSample : MonoBehaviour
{
	public const string SCENE_NAME = "HelloMobageSample";

	// The logged-in user's id; null until a login completes.
	public static string currentUserId = null;

	string status = "Login...";

	void Awake ()
	{
		MobagePlatform.Initialize (Config.serverMode, 0, Config.consumerKey, Config.consumerSecret, Config.appId);
		MobagePlatform.addLoginListener (onLoginComplete, onLoginRequired, onLoginCancel, onLoginError);
		MobageManager.checkLoginStatus ();
	}

	void onLoginComplete (string userId)
	{
		currentUserId = userId;
		status = "userId: " + userId;
	}

	void onLoginRequired ()
	{
		MobagePlatform.showLoginDialog ();
	}

	void onLoginCancel ()
	{
		status = "Login canceled";
	}

	void onLoginError (MobageError error)
	{
		status = "Login error: " + error;
	}

	void OnGUI ()
	{
		GUILayout.Label ("Hello Mobage!");
		GUILayout.Label (status);
		// The samples read the user id, so they open only after a login.
		if (currentUserId == null) {
			if (GUILayout.Button ("Login")) {
				MobagePlatform.showLoginDialog ();
			}
			return;
		}
		if (GUILayout.Button ("APISamples")) {
			Application.LoadLevel ("APISamples");
		}
		if (GUILayout.Button ("AdSamples")) {
			Application.LoadLevel ("AdSamples");
		}
	}
}
