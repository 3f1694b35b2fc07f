/*
 * Serializable record of one purchasable item: an amount, per-platform names, and iOS and Android
 * product IDs for two kinds of purchase.
 */
using UnityEngine;

[System.Serializable]
public class CFixedPurchaseItemData 
{
	public int amount;
	public string iOSName;			// 通貨の名称
	public string AndroidName;		// 通貨の名称
	public string iOSProductID;		// iOS下でアイテム購入処理を行う際に指定するプロダクトID
	public string AndroidProductID; // Android下でアイテム購入処理を行う際に指定するプロダクトID
	public string iOSServerProductID;		// iOS下で貢票購入処理を行う際に指定するプロダクトID
	public string AndroidServerProductID;	// Android下で貢票購入処理を行う際に指定するプロダクトID
}
//--------------------------- end of file ---------------------------
