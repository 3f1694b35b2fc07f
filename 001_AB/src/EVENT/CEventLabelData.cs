/*
 * Looks up member names of the EVENT.ID enum through System.Enum.
 */
using UnityEngine;
using System;

namespace EVENT
{
	/// <summary>
	/// イベントID定数のラベル取得をサポートするオブジェクト.
	/// </summary>
	public class CEventLabelData : MonoBehaviour
	{
		/// <summary>
		/// イベントIDからラベル名(定数名)を取得する.
		/// </summary>
		public static string GetName( int EventID )
		{
			// Enum.GetName returns null when no member has this value.
			string str = Enum.GetName( typeof( ID ), EventID );
			return str;
		}

		/// <summary>
		/// ラベル名(定数名)一覧を取得する.
		/// </summary>
		public static string[] GetNames()
		{
			return Enum.GetNames( typeof( ID ) );
		}
	}

}
