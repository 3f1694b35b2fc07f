/*
 * Serializable record of an id byte, a buy count and a buy time. The constructor sets the id to 0
 * and then calls Clear, which puts the count at 0 and the time at STimeStamp.INVALID_DATE_TIME.
 * The setters store values without checking them.
 */
using UnityEngine;
using System;

[Serializable]
public class CTifanasData
{
	//////////////////////////////////////////////////////////////////////////////
	//------- フィールド.
	//データ
	private byte				tifanasID;
	private int					buyCount;
	private DateTime			buyDateTime;


	//////////////////////////////////////////////////////////////////////////////
	//------- メソッド.
	//コンストラクタ
	public CTifanasData()
	{
		tifanasID = 0;
		Clear();
	}

	public void Init(byte _tifanasID, int _buyCount, DateTime _buyDateTime)
	{
		tifanasID = _tifanasID;
		buyCount = _buyCount;
		buyDateTime = _buyDateTime;
	}
	
	/// <summary>
	/// Leaves tifanasID alone, so a cleared record keeps its identity.
	/// </summary>
	public void Clear()
	{
		buyCount = 0;
		buyDateTime = STimeStamp.INVALID_DATE_TIME;
	}

	/// <summary>
	/// Unlike Clear, this also overwrites the id.
	/// </summary>
	public void Copy(CTifanasData data)
	{
		tifanasID = data.tifanasID;
		buyCount = data.buyCount;
		buyDateTime = data.buyDateTime;
	}

	public byte GetTifanasID()
	{
		return tifanasID;
	}
	
	public void SetTifanasID(byte _tifanasID)
	{
		tifanasID = _tifanasID;
	}
	
	public int GetBuyCount()
	{
		return buyCount;
	}
	
	public void SetBuyCount(int _buyCount)
	{
		buyCount = _buyCount;
	}

	public DateTime GetBuyDateTime()
	{
		return buyDateTime;
	}
	
	public void SetBuyDateTime(DateTime _buyDateTime)
	{
		buyDateTime = _buyDateTime;
	}
}
