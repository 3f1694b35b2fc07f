// Stand-in for the Mobage SDK (social): remote notifications and leaderboards. Nothing is shown or
// delivered to a device; a notification sent to the local user is raised as received, and the
// leaderboards keep the local user's scores in memory. Answers come back on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

public class MobageRemoteNotificationPayload
{
	public string message;
	public string collapseKey;
	public string style;
	public string iconUrl;
	public Dictionary<string, string> extras;
}

public class MobageRemoteNotificationResponse
{
	public string senderId;
	public string recipientId;
	public MobageRemoteNotificationPayload payload;

	public override string ToString()
	{
		return "RemoteNotification from " + senderId + " to " + recipientId + ": " + (payload == null ? "" : payload.message);
	}
}

public class MobageSocialRemoteNotification
{
	static readonly MobageSocialRemoteNotification instance = new MobageSocialRemoteNotification();
	static bool enabled;

	public static MobageSocialRemoteNotification Instance { get { return instance; } }

	/// <summary>A notification that reached the local user.</summary>
	public event Action<object, MobageRemoteNotificationPayload> Receive;

	public static void setRemoteNotificationsEnabled(bool value, Action onSuccess, Action<MobageError> onError)
	{
		enabled = value;
		MobageDispatcher.Later(() => onSuccess());
	}

	public static void getRemoteNotificationsEnabled(Action<bool> onSuccess, Action<MobageError> onError)
	{
		MobageDispatcher.Later(() => onSuccess(enabled));
	}

	public static void send(string recipientId, MobageRemoteNotificationPayload payload, Action<MobageRemoteNotificationResponse> onSuccess, Action<MobageError> onError)
	{
		if (string.IsNullOrEmpty(recipientId) || payload == null)
		{
			MobageDispatcher.Later(() => onError(new MobageError(400, "no recipient or payload")));
			return;
		}
		var response = new MobageRemoteNotificationResponse { senderId = MobagePlatform.LocalUserId, recipientId = recipientId, payload = payload };
		// Only a notification to the local user is raised here; the Mobage service delivers to the
		// recipient's devices.
		if (recipientId == MobagePlatform.LocalUserId && enabled) MobageDispatcher.Later(() => { if (instance.Receive != null) instance.Receive(instance, payload); });
		MobageDispatcher.Later(() => onSuccess(response));
	}
}

/// <summary>Callback types of the remote-notification send helper.</summary>
public static class RemoteNotificationSendCallBackLib
{
	public delegate void OnSuccess(MobageRemoteNotificationResponse response);
	public delegate void OnError(MobageError error);
}

public class MobageLeaderboardResponse
{
	public string id;
	public string title;
	public string updated;

	public override string ToString()
	{
		return "Leaderboard " + id + " (" + title + ") updated " + updated;
	}
}

public class MobageLeaderboardTopScore
{
	public string userId;
	public double value;
	public string displayValue;
	public int rank;

	public override string ToString()
	{
		return "Score of " + userId + ": " + displayValue + " (rank " + rank + ")";
	}
}

public static class MobageSocialLeaderboard
{
	/// <summary>leaderboard id -> (user id -> score), and when each board last changed.</summary>
	static readonly Dictionary<string, Dictionary<string, double>> scores = new Dictionary<string, Dictionary<string, double>>();
	static readonly Dictionary<string, DateTime> updated = new Dictionary<string, DateTime>();

	static MobageLeaderboardResponse Board(string id)
	{
		DateTime when;
		updated.TryGetValue(id, out when);
		return new MobageLeaderboardResponse { id = id, title = id, updated = when.ToString("yyyy-MM-ddTHH:mm:ss") };
	}

	static List<MobageLeaderboardTopScore> Ranked(string leaderboardId)
	{
		Dictionary<string, double> board;
		if (!scores.TryGetValue(leaderboardId, out board)) return new List<MobageLeaderboardTopScore>();
		return board.OrderByDescending(s => s.Value)
			.Select((s, i) => new MobageLeaderboardTopScore { userId = s.Key, value = s.Value, displayValue = s.Value.ToString(), rank = i + 1 })
			.ToList();
	}

	public static void getAllLeaderboards(List<string> fields, Action<List<MobageLeaderboardResponse>, MobageResult> onSuccess, Action<MobageError> onError)
	{
		var boards = scores.Keys.Select(Board).ToList();
		MobageDispatcher.Later(() => onSuccess(boards, new MobageResult(1, boards.Count, boards.Count)));
	}

	public static void getLeaderboard(string leaderboardId, List<string> fields, Action<MobageLeaderboardResponse> onSuccess, Action<MobageError> onError)
	{
		if (scores.ContainsKey(leaderboardId)) MobageDispatcher.Later(() => onSuccess(Board(leaderboardId)));
		else MobageDispatcher.Later(() => onError(new MobageError(404, "no such leaderboard: " + leaderboardId)));
	}

	public static void updateCurrentUserScore(string leaderboardId, double value, Action<MobageLeaderboardTopScore> onSuccess, Action<MobageError> onError)
	{
		Dictionary<string, double> board;
		if (!scores.TryGetValue(leaderboardId, out board)) scores[leaderboardId] = board = new Dictionary<string, double>();
		board[MobagePlatform.LocalUserId] = value;
		updated[leaderboardId] = DateTime.Now;
		MobageDispatcher.Later(() => onSuccess(Ranked(leaderboardId).First(s => s.userId == MobagePlatform.LocalUserId)));
	}

	public static void deleteCurrentUserScore(string leaderboardId, Action onSuccess, Action<MobageError> onError)
	{
		Dictionary<string, double> board;
		if (scores.TryGetValue(leaderboardId, out board) && board.Remove(MobagePlatform.LocalUserId)) MobageDispatcher.Later(() => onSuccess());
		else MobageDispatcher.Later(() => onError(new MobageError(404, "no score")));
	}

	public static void getScore(string leaderboardId, string userId, List<string> fields, Action<MobageLeaderboardTopScore> onSuccess, Action<MobageError> onError)
	{
		MobageLeaderboardTopScore score = Ranked(leaderboardId).FirstOrDefault(s => s.userId == userId);
		if (score != null) MobageDispatcher.Later(() => onSuccess(score));
		else MobageDispatcher.Later(() => onError(new MobageError(404, "no score")));
	}

	public static void getTopScoresList(string leaderboardId, List<string> fields, MobageOption option, Action<List<MobageLeaderboardTopScore>, MobageResult> onSuccess, Action<MobageError> onError)
	{
		List<MobageLeaderboardTopScore> ranked = Ranked(leaderboardId);
		List<MobageLeaderboardTopScore> page = ranked.Skip(Math.Max(0, option.start - 1)).Take(option.count).ToList();
		MobageDispatcher.Later(() => onSuccess(page, new MobageResult(option.start, page.Count, ranked.Count)));
	}
}
