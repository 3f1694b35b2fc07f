/*
 * Holds a fixed-length array of narration records, each a start and end progress value, a priority
 * and a message, and returns one record by ID. Slots start null until records are stored. A
 * negative size leaves the array null, and GetNum then returns 0.
 */
using UnityEngine;

[System.Serializable]
public class CFixedNarrationData
{
	public int startProgress;				// 開始時間
	public int endProgress;					// 終了時間
	public int priority;					// 優先度
	public string message;					// メッセージ
	//--------------------------------------------------
	// 初期化
	//--------------------------------------------------
	public CFixedNarrationData()
	{
	}
	
}

[System.Serializable]
public class CFixedNarrationDataManager
{
	private CFixedNarrationData[] arrayData;
	
	//==================================================
	// データを作る
	//==================================================
	public CFixedNarrationDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		arrayData = new CFixedNarrationData[num];
	}
	
	//==================================================
	// チェック
	//==================================================
	//--------------------------------------------------
	// INDEXは正しいかどうか
	//--------------------------------------------------
	private bool IsIndexValid(int index)
	{
		return index >=0 && index < arrayData.Length;
	}
	
	//--------------------------------------------------
	// IDは正しいかどうか
	//--------------------------------------------------
	private bool IsIDValid(int id)
	{
		return id > 0 && id <arrayData.Length;
	}
	
	//==================================================
	// Public関数
	//==================================================
	//--------------------------------------------------
	// データ数を取得する
	//--------------------------------------------------
	public int GetNum()
	{
		if( arrayData == null )
		{
			Global.Assert(false);
			return 0;
		}
		return arrayData.Length;
	}
	//--------------------------------------------------
	// IDを渡してデータを取得する
	//--------------------------------------------------
	public CFixedNarrationData GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return null;
		}
		// Only IDs 1 to Length-1 are served. ID 0 and anything past the end return null, and the
		// assert receives false only for positions outside 0 to Length-1.
		if( !IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
