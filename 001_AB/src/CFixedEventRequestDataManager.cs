/*
 * Defines an event request record and a manager holding a table of them. Each record has display
 * names, a start and end time string, and a same-time event number. The table is allocated in the
 * constructor unless the size is negative, in which case it stays null and both accessors assert.
 * GetData serves IDs from 1 up to Length-1.
 */
using UnityEngine;
[System.Serializable]
public class CFixedEventRequestData
{
	public string					eventName;			// イベント名
	public string					pointName;			// イベントポイント名
	public string					startTime;			// 開始時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）
	public string					endTime;			// 終了時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）
	public int						sameTimeEventNo;	// 同時発生可能イベント番号
}
[System.Serializable]
public class CFixedEventRequestDataManager
{
	CFixedEventRequestData[]					arrayData;

	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedEventRequestDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		arrayData = new CFixedEventRequestData[num];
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
	public CFixedEventRequestData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// IsIDValid excludes 0, so the first slot is never returned; IsIndexValid in the assert
		// only decides whether the rejection is reported.
		if (!IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
