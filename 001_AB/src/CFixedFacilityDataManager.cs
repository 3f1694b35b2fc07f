/*
 * Defines a facility record and a manager that stores these records. Each record has a name,
 * whether the facility exists from the start, and four appearance entries, and constants name
 * particular facility IDs. GetData checks its argument as an ID from 1 upward, the same range the
 * facility constants use, with FACILITY_ATELIER (1) the lowest it accepts. The manager's
 * constructor rejects a negative size with an assert and leaves the table null.
 */
using UnityEngine;
[System.Serializable]
public class CFixedFacilityData
{
	// 街施設ID
	public const	int		FACILITY_ATELIER				= 1;		// 工房
	public const	int		FACILITY_PALACE					= 2;		// 宮殿
	public const	int		FACILITY_GENERAL_STORE			= 10;		// 雑貨店
	public const	int		FACILITY_LIBRARY				= 13;		// 図書館
	public const	int		FACILITY_BARRACKS				= 14;		// 兵舎
	public const	int		FACILITY_G_MEDAL				= 35;		// Gメダル
	public const	int		FACILITY_TIFANA_ENTRANCE		= 36;		// ティファナ入口
	public const	int		FACILITY_PAMELA_ENTRANCE		= 43;		// パメラ入口
	public const	int		FACILITY_QP_ENTRANCE			= 45;		// クエストプラント入口

	public string									name;					// 施設名
	public bool										initialExistenceFlag;	// 初期存在フラグ
	public SFixedFacilityAppearanceData[]			arrayAppearance;

	public CFixedFacilityData()
	{
		// Four appearance entries per facility, sized here rather than by a named constant.
		arrayAppearance = new SFixedFacilityAppearanceData[4];
	}
}
[System.Serializable]
public class CFixedFacilityDataManager
{
	CFixedFacilityData[]				arrayData;
	
	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedFacilityDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		arrayData = new CFixedFacilityData[num];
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
	public CFixedFacilityData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// FACILITY_QP_ENTRANCE (45) passes only when the table has at least 46 slots; 0 returns
		// null without an assert.
		if (!IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
