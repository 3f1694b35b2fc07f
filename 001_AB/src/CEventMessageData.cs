/*
 * Holds the message lines of an event as a Unity asset. Each Param row carries a speaker name,
 * text, window type, character ID and extra integer values, and Clear empties the list.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CEventMessageData : UnityEngine.ScriptableObject
{
	public System.Collections.Generic.List< Param > list = new System.Collections.Generic.List< Param >();

	public void Clear()
	{
		list.Clear();
	}

	[System.Serializable]
	public class Param
	{
		public string Name;
		public string Message;
		public byte WindowType;
		public int CharacterID;
		public int DispBUC;  // 0
		public int BUC;  // 0
		public int Special; // 0
		public int Param_0;  // 0
		public int Param_1;  // 0
	}
}
