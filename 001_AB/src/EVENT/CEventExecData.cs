/*
 * Keeps the state, special mode, window type and background ID for an event before it runs,
 * through plain get and set properties.
 */
using UnityEngine;

namespace EVENT
{
	/// <summary>
	/// イベント実行前に保存しておくためのデータを格納するクラス.
	/// </summary>
	public class CEventExecData
	{
		private STATE m_State;
		public STATE State
		{
			get{ return m_State; }
			set{ m_State = value; }
		}

		private SPECIAL m_Special;
		public SPECIAL	Special
		{
			get{ return m_Special; }
			set{ m_Special = value; }
		}

		private WINDOW_TYPE m_WindowType;
		public WINDOW_TYPE WindowType
		{
			get{ return m_WindowType; }
			set{ m_WindowType = value; }
		}

		private BG_ID m_BgID;
		public BG_ID BgID
		{
			get{ return m_BgID; }
			set{ m_BgID = value; }
		}

		/// <summary>
		/// データをクリアする.
		/// </summary>
		public void Clear()
		{
			// Clear returns every field to its NORMAL or NONE value, the reset point before the
			// next event.
			m_State			= STATE.NORMAL;
			m_Special		= SPECIAL.NONE;
			m_WindowType	= WINDOW_TYPE.NORMAL;
			m_BgID			= BG_ID.NONE;
		}
	}
}
