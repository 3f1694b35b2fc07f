using UnityEngine;

namespace MIX
{
	/// <summary>
	/// 特性選択の確認
	/// </summary>
	public class CPropertyConfirm
	{
		// チュートリアルで待つボタン
		public enum EVENT_ID
		{
			MIX_YES_BUTTON = (int)USER_ID.YES,	// つくる・錬磨
			OK_YES_BUTTON = (int)USER_ID.YES,	// しょうたいする
		}
	}
}
