// Stand-in for the Mobage SDK (data services): app data (key/value), text data groups, the
// blacklist and the profanity check. Kept in memory for the local user; nothing is listed as
// blacklisted or profane. Answers come back on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

public static class MobageAppdata
{
	static readonly Dictionary<string, string> entries = new Dictionary<string, string>();

	public static void updateEntries(Dictionary<string, string> values, Action<List<string>> onSuccess, Action<MobageError> onError)
	{
		foreach (var value in values) entries[value.Key] = value.Value;
		List<string> keys = values.Keys.ToList();
		MobageDispatcher.Later(() => onSuccess(keys));
	}

	public static void getEntries(List<string> keys, Action<Dictionary<string, string>> onSuccess, Action<MobageError> onError)
	{
		var found = keys.Where(entries.ContainsKey).ToDictionary(k => k, k => entries[k]);
		MobageDispatcher.Later(() => onSuccess(found));
	}

	public static void deleteEntries(List<string> keys, Action<List<string>> onSuccess, Action<MobageError> onError)
	{
		List<string> deleted = keys.Where(entries.Remove).ToList();
		MobageDispatcher.Later(() => onSuccess(deleted));
	}
}

public class MobageText
{
	public string id;
	public string data;
	public string writerId;
	public string ownerId;

	public override string ToString()
	{
		return "Text " + id + " by " + writerId + ": " + data;
	}
}

public static class MobageJPTextData
{
	/// <summary>group name -> entries by id.</summary>
	static readonly Dictionary<string, Dictionary<string, MobageText>> groups = new Dictionary<string, Dictionary<string, MobageText>>();
	static int nextId = 1;

	static Dictionary<string, MobageText> Group(string name)
	{
		Dictionary<string, MobageText> group;
		if (!groups.TryGetValue(name, out group)) groups[name] = group = new Dictionary<string, MobageText>();
		return group;
	}

	public static void createEntry(string groupName, MobageText value, Action<MobageText> onSuccess, Action<MobageError> onError)
	{
		string user = MobagePlatform.LocalUserId;
		var entry = new MobageText { id = (nextId++).ToString(), data = value.data, writerId = user, ownerId = user };
		Group(groupName)[entry.id] = entry;
		MobageDispatcher.Later(() => onSuccess(entry));
	}

	public static void getEntries(string groupName, List<string> entryIds, Action<List<MobageText>> onSuccess, Action<MobageError> onError)
	{
		Dictionary<string, MobageText> group = Group(groupName);
		List<MobageText> found = entryIds.Where(group.ContainsKey).Select(id => group[id]).ToList();
		MobageDispatcher.Later(() => onSuccess(found));
	}

	public static void updateEntry(string groupName, string entryId, MobageText value, Action onSuccess, Action<MobageError> onError)
	{
		MobageText entry;
		if (Group(groupName).TryGetValue(entryId, out entry))
		{
			entry.data = value.data;
			MobageDispatcher.Later(() => onSuccess());
		}
		else MobageDispatcher.Later(() => onError(new MobageError(404, "no such entry: " + entryId)));
	}

	public static void deleteEntry(string groupName, string entryId, Action onSuccess, Action<MobageError> onError)
	{
		if (Group(groupName).Remove(entryId)) MobageDispatcher.Later(() => onSuccess());
		else MobageDispatcher.Later(() => onError(new MobageError(404, "no such entry: " + entryId)));
	}
}

public static class MobageBlacklist
{
	/// <summary>Which of the target users (all when none is named) the user has blacklisted: none.</summary>
	public static void checkBlacklist(string userId, string targetUserId, MobageOption option, Action<List<string>, MobageResult> onSuccess, Action<MobageError> onError)
	{
		MobageDispatcher.Later(() => onSuccess(new List<string>(), new MobageResult(option.start, 0, 0)));
	}
}

public static class MobageProfanity
{
	/// <summary>Whether the text is fit to show: no word is listed as profane here.</summary>
	public static void checkProfanity(string text, Action<bool> onSuccess, Action<MobageError> onError)
	{
		if (text == null) MobageDispatcher.Later(() => onError(new MobageError(400, "no text")));
		else MobageDispatcher.Later(() => onSuccess(true));
	}
}
