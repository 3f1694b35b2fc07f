/// <summary>
/// Holds three int balances (game money, paid currency and gacha points); Print logs them.
/// </summary>
public class S_UT_SUPPLY
{
	public int	GAME_MONEY;				//	ゲーム内通貨(所持金)
	public int	VIRTUAL_MONEY;		//	課金通貨(フレイムポイント)
	public int	GACHA_POINT;		//	ガチャポイント
	
	public void Print()
	{
		UnityEngine.Debug.Log(GAME_MONEY);
		UnityEngine.Debug.Log(VIRTUAL_MONEY);
		UnityEngine.Debug.Log(GACHA_POINT);
	}
}
