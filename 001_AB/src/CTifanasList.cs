/*
 * Init rebuilds the list with one entry per index, from 0 up to
 * CGameData.GetFixedGeneralStoreDataNum() - 1, in that order. When an index appears in the core's
 * TIFANAS_ID, its count and parsed date come from the same position in the parallel arrays.
 * Otherwise the entry is a default one that carries only the id. For example, with a count of 3
 * and ids {2, 0}, the list becomes: id 0 from position 1, id 1 default, id 2 from position 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CTifanasList
{
	//////////////////////////////////////////////////////////////////////////////
	//------- プロパティ.
	private List<CTifanasData> m_list;
	public List<CTifanasData> LIST {
		get {
			return m_list;
		}
	}

	//////////////////////////////////////////////////////////////////////////////
	//------- メソッド.
	//コンストラクタ
	public CTifanasList()
	{
		m_list = new List<CTifanasData>();
	}

	public void Init(S_UT_TIFANAS_CORE utTifanasCore)
	{
		Clear();
		for (int i = 0; i < CGameData.GetFixedGeneralStoreDataNum(); ++i)
		{
			bool bExistFlag = false;
			for (int j = 0; j < utTifanasCore.TIFANAS_ID.Length; ++j)
			{
				// The first matching position wins, and any later duplicates are ignored. Ids at
				// or above the fixed count are never added. BUY_COUNT and BUY_DATE are read at the
				// same index, so they must be at least as long as TIFANAS_ID.
				if (i == utTifanasCore.TIFANAS_ID[j])
				{
					CTifanasData data = new CTifanasData();
					data.Init(utTifanasCore.TIFANAS_ID[j],
						utTifanasCore.BUY_COUNT[j],
					STimeStamp.Parse(utTifanasCore.BUY_DATE[j]));
					Add(data);
					bExistFlag = true;
					break;
				}
			}
			
			if (!bExistFlag)
			{
				CTifanasData data = new CTifanasData();
				// Default entry: count 0 and the invalid date, set by the constructor's Clear.
				data.SetTifanasID((byte)i);
				Add(data);
			}
		}
	}

	public void Add(CTifanasData data)
	{
		m_list.Add(data);
	}

	public void Clear()
	{
		m_list.Clear();
	}

	public void RemoveAt(int index)
	{
		m_list.RemoveAt(index);
	}

	public int Count()
	{
		return m_list.Count;
	}
}
