// Stand-in for the Mobage SDK (sign-in): the platform, its login listeners, the signed-in user and
// token authorization. There is no Mobage service here: one local user is always signed in, its id
// from the MOBAGE_USER_ID environment variable (default "10000001") or set by a test. Answers come
// back on the next frame, as the native SDK's do (MobageDispatcher).
using System;
using System.Collections.Generic;

public enum MobageEnvironmentType
{
	SANDBOX = 0,
	STAGE = 1,
	PRODUCTION = 2,
}

public enum MobagePlatformType
{
	NATIVE_ONLY = 0,
	WEBVIEW = 1,
}

public class MobageError
{
	public int code;
	public string description;

	public MobageError(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public override string ToString()
	{
		return "MobageError " + code + ": " + description;
	}
}

public static class MobagePlatform
{
	static string localUserId = Environment.GetEnvironmentVariable("MOBAGE_USER_ID") ?? "10000001";
	static Action<string> loginComplete;
	static Action loginRequired;
	static Action loginCancel;
	static Action<MobageError> loginError;

	/// <summary>The signed-in local user's id.</summary>
	public static string LocalUserId
	{
		get { return localUserId; }
		set { localUserId = value; }
	}

	static bool initialized;

	public static void Initialize(MobageEnvironmentType environment, MobagePlatformType platform, string appKey, string consumerSecret, string appId)
	{
		initialized = true;
	}

	public static void Initialize(int environment, int platform, string appKey, string consumerSecret, string appId)
	{
		Initialize((MobageEnvironmentType)environment, (MobagePlatformType)platform, appKey, consumerSecret, appId);
	}

	public static void addLoginListener(Action<string> onComplete, Action onRequired, Action onCancel, Action<MobageError> onError)
	{
		loginComplete = onComplete;
		loginRequired = onRequired;
		loginCancel = onCancel;
		loginError = onError;
	}

	/// <summary>The login dialog: the local user signs in at once.</summary>
	public static void showLoginDialog()
	{
		if (loginComplete != null) MobageDispatcher.Later(() => loginComplete(localUserId));
	}

	internal static void CheckLoginStatus()
	{
		if (!initialized)
		{
			if (loginError != null) MobageDispatcher.Later(() => loginError(new MobageError(1, "not initialized")));
			return;
		}
		if (loginComplete != null) MobageDispatcher.Later(() => loginComplete(localUserId));
	}
}

public static class MobageManager
{
	/// <summary>Reports the login state to the listeners: the local user is signed in.</summary>
	public static void checkLoginStatus()
	{
		MobagePlatform.CheckLoginStatus();
	}
}

public static class MobageAuth
{
	/// <summary>The user authorizes a temporary credential (from the game server); the verifier
	/// names the signed-in user, for the game server's token exchange.</summary>
	public static void authorizeToken(string temporaryCredential, Action<string> onSuccess, Action<MobageError> onError)
	{
		if (string.IsNullOrEmpty(temporaryCredential))
		{
			MobageDispatcher.Later(() => onError(new MobageError(400, "no temporary credential")));
			return;
		}
		MobageDispatcher.Later(() => onSuccess("verifier-" + MobagePlatform.LocalUserId));
	}
}

public class MobageUser
{
	public string id;
	public string nickname;
	public string displayName;
	public string thumbnailUrl;
	public int age;
	public bool hasApp;
}

public class MobageOption
{
	public int start = 1;
	public int count = 20;
}

public class MobageResult
{
	readonly int start, count, total;

	public MobageResult(int start, int count, int total)
	{
		this.start = start;
		this.count = count;
		this.total = total;
	}

	public int getStart() { return start; }
	public int getCount() { return count; }
	public int getTotal() { return total; }
}

public static class MobagePeople
{
	static MobageUser LocalUser()
	{
		string id = MobagePlatform.LocalUserId;
		return new MobageUser { id = id, nickname = "user" + id, displayName = "user" + id, thumbnailUrl = string.Empty, age = 20, hasApp = true };
	}

	public static void getCurrentUser(List<string> fields, Action<MobageUser> onSuccess, Action<MobageError> onError)
	{
		MobageDispatcher.Later(() => onSuccess(LocalUser()));
	}

	public static void getUser(string userId, List<string> fields, Action<MobageUser> onSuccess, Action<MobageError> onError)
	{
		if (userId == MobagePlatform.LocalUserId) MobageDispatcher.Later(() => onSuccess(LocalUser()));
		else MobageDispatcher.Later(() => onError(new MobageError(404, "no such user: " + userId)));
	}

	public static void getUsers(List<string> userIds, List<string> fields, Action<List<MobageUser>, MobageResult> onSuccess, Action<MobageError> onError)
	{
		var users = new List<MobageUser>();
		foreach (string id in userIds)
			if (id == MobagePlatform.LocalUserId) users.Add(LocalUser());
		MobageDispatcher.Later(() => onSuccess(users, new MobageResult(1, users.Count, users.Count)));
	}

	/// <summary>The local user has no friends on this platform.</summary>
	public static void getFriends(string userId, List<string> fields, MobageOption option, Action<List<MobageUser>, MobageResult> onSuccess, Action<MobageError> onError)
	{
		MobageDispatcher.Later(() => onSuccess(new List<MobageUser>(), new MobageResult(option.start, 0, 0)));
	}

	public static void getFriendsWithGame(string userId, List<string> fields, MobageOption option, Action<List<MobageUser>, MobageResult> onSuccess, Action<MobageError> onError)
	{
		MobageDispatcher.Later(() => onSuccess(new List<MobageUser>(), new MobageResult(option.start, 0, 0)));
	}
}
