/*
 * Defines a customer event record and a manager that keeps these records in a fixed array. Each
 * record holds a character ID, a request flag, a special action count, an unlock condition with
 * its target value, and an event ID. The manager's constructor refuses negative sizes by asserting
 * and leaving the array null. Lookup treats the index as an ID: 0 and out-of-range values return
 * null, with an assert only for the latter.
 */
using UnityEngine;
[System.Serializable]
public class CFixedEventCustomerData
{
	public int								characterID;			// キャラクターID
	public bool								flag;					// 配達依頼フラグ
	public int								times;					// 特殊行動回数
	public CGameData.UNLOCK_CONDITION		unlockCondition;		// 解禁条件
	public int								unlockConditionTargetValue;	// 解禁条件指定数値
	public int								eventID;				// イベントID
}
[System.Serializable]
public class CFixedEventCustomerDataManager
{
	CFixedEventCustomerData[]					arrayData;

	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedEventCustomerDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		// Every slot starts as null; the manager only reads them.
		arrayData = new CFixedEventCustomerData[num];
	}
	//***********************************************************
	//	内部処理
	//***********************************************************
	// 指定されたINDEXが有効か？
	bool IsIndexValid(int index)
	{
		return ((index >= 0) && (index < arrayData.Length));
	}
	// 指定されたIDが有効か？
	bool IsIDValid(int id)
	{
		return ((id > 0) && (id < arrayData.Length));
	}
	
	//***********************************************************
	//	アクセッサ
	//***********************************************************
	// データ数を得る
	public int GetNum()
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return 0;
		}
		return arrayData.Length;
	}
	// 指定されたINDEXのデータを得る
	public CFixedEventCustomerData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		if (!IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
