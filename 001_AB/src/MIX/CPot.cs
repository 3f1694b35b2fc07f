using UnityEngine;

namespace MIX
{
	/// <summary>
	/// 錬金釜
	/// </summary>
	public class CPot
	{
		// チュートリアルで待つ釜のボタン
		// 釜のボタンは 釜No × CUIMixMenu.LIST_INPUT.NUM + CUIMixMenu.LIST_INPUT.POT
		public enum EVENT_ID
		{
			SELECT_POT_NO_0 = 0 * (int)CUIMixMenu.LIST_INPUT.NUM + (int)CUIMixMenu.LIST_INPUT.POT,
		}
	}
}
