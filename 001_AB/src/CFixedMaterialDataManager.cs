/*
 * Holds a fixed-length array of CFixedMaterialData records, each a name plus a ten-slot price
 * array, and returns one record by position. Slots start null, so GetData can return null for an
 * in-range position until a record is stored there. A negative size leaves the array null, and
 * GetNum then returns 0.
 */
using UnityEngine;


[System.Serializable]
public class CFixedMaterialData
{
	public string name;							// マテリアル名		
	/// <summary>
	/// Every record starts with ten zero prices, and the length comes from this initializer alone.
	/// </summary>
	public int[] arrayPrice = new int[10];		// 単価
	//--------------------------------------------------
	// 初期化
	//--------------------------------------------------
	public CFixedMaterialData()
	{
	}
	
}

[System.Serializable]
public class CFixedMaterialDataManager
{
	private CFixedMaterialData[] arrayData;
	
	//==================================================
	// データを作る
	//==================================================
	public CFixedMaterialDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		arrayData = new CFixedMaterialData[num];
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
	public CFixedMaterialData GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return null;
		}
		// Only positions 1 to Length-1 are served. Position 0 and out-of-range positions return
		// null, and the assert receives false only for positions outside 0 to Length-1.
		if( !IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
