/*
 * Serializable list of reply records, each pairing a banner id and an event id with a reply flag.
 * The list can be swapped out whole, appended to, or filtered by banner.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 返事イベントリスト
/// </summary>
[Serializable]
public class CReplyEventList
{
	//返事イベントクラス
	[Serializable]
	public class replySave
	{
		public int bannerID = 0;
		public int eventID = 0;
		public bool replyFlag = false;

		public replySave()
		{
			Init();
		}

		public void Init()
		{
			bannerID = 0;
			eventID = 0;
			replyFlag = false;
		}

		/// <summary>
		/// Copies the three fields by value, so later edits to the source do not touch this record.
		/// </summary>
		public void copy(replySave data)
		{
			bannerID = data.bannerID;
			eventID = data.eventID;
			replyFlag = data.replyFlag;
		}

		public void Clear()
		{
			bannerID = 0;
			eventID = 0;
			replyFlag = false;
		}
	};

	private List<replySave> m_list;
	public List<replySave> LIST {
		get {
			return m_list;
		}
	}

	public CReplyEventList()
	{
		m_list = new List<replySave>();
	}

	/// <summary>
	/// Empties the current list in place before taking over the passed list itself. Anyone still
	/// holding the old list through LIST sees it empty, and later Add or RemoveAll calls change the
	/// caller's list.
	/// </summary>
	public void Update(List<replySave> data)
	{
		Clear();
		m_list = data;
	}

	/// <summary>
	/// バナーIDのデータを削除
	/// </summary>
	/// <param name="bannerId"></param>
	public void RemoveAll(int bannerId)
	{
		// Drops every record for that banner. If none match, the list is left as it was.
		m_list.RemoveAll((replySave data) => { return data.bannerID == bannerId; });
	}

	public void Add(replySave data)
	{
		m_list.Add(data);
	}

	public void Clear()
	{
		m_list.Clear();
	}

	public int Count()
	{
		return m_list.Count;
	}

}
