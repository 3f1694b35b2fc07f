/*
 * Init rebuilds the list with one entry per world index, from 0 up to
 * CGameData.GetFixedWorldDataNum() - 1, in index order. When an index appears in the core's
 * WORLD_ID, the state at the same position is used. Otherwise a default HIDDEN entry carrying only
 * the id is added. For example, with a count of 2, WORLD_ID {1} and STATE {s}, the list is [id 0
 * HIDDEN, id 1 state s].
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CWorldList
{
	//////////////////////////////////////////////////////////////////////////////
	//------- プロパティ.
	private List<CWorldData> m_list;
	public List<CWorldData> LIST {
		get {
			return m_list;
		}
	}

	//////////////////////////////////////////////////////////////////////////////
	//------- メソッド.
	//コンストラクタ
	public CWorldList()
	{
		m_list = new List<CWorldData>();
	}
	
	public void Init(S_UT_WORLD_CORE utWorldCore)
	{
		Clear();
		for (int i = 0; i < CGameData.GetFixedWorldDataNum(); ++i)
		{
			bool bExistFlag = false;
			for (int j = 0; j < utWorldCore.WORLD_ID.Length; ++j)
			{
				// The first matching position wins, and later duplicates are ignored. STATE is
				// read at that same index, so it must be at least as long as WORLD_ID.
				if (i == utWorldCore.WORLD_ID[j])
				{
					CWorldData data = new CWorldData();
					data.Init(utWorldCore.WORLD_ID[j],
				          (DefsFixEnum.E_FIX_DEFS_WORLD_STATE)utWorldCore.STATE[j]);
					Add(data);
					bExistFlag = true;
					break;
				}
			}
			
			if (!bExistFlag)
			{
				CWorldData data = new CWorldData();
				data.SetWorldID((byte)i);
				Add(data);
			}
		}
	}

	public void Add(CWorldData data)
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
