using UnityEngine;

namespace MIX
{
	/// <summary>
	/// 素材選択の確認
	/// </summary>
	public class CMaterialSelectConfirm
	{
		// チュートリアルで待つボタン
		public enum EVENT_ID
		{
			OK_OMAKASE_YES_BUTTON = (int)USER_ID.EASY_MIX,	// おまかせ
		}
	}
}
