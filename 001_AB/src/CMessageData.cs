/*
 * ScriptableObject that holds a message type tag and an ordered list of message strings, which the
 * manager indexes directly by message ID.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// メッセージ格納器.
/// </summary>
public class CMessageData : ScriptableObject
{
	[System.Serializable]
	public class MESSAGE_DATA
	{
		/// <summary>メッセージ種別.</summary>
		public MSG_DATA_TYPE Type;
		/// <summary>メッセージ群.</summary>
		public List<string>	MessageList	= new List<string>();
		/// <summary>コンストラクタ.</summary>
		public MESSAGE_DATA()
		{
		}
	}
	/// <summary>メッセージデータ.</summary>
	public MESSAGE_DATA MessageData	= new MESSAGE_DATA();
	/// <summary>コンストラクタ.</summary>
	public CMessageData() : base(){}
	/// <summary>クリア.</summary>
	public void Clear()
	{
		MessageData.MessageList.Clear();
		// NUM marks the data as having no type, the same value GetType returns for an unmatched
		// ID.
		MessageData.Type = MSG_DATA_TYPE.NUM;
	}
}
