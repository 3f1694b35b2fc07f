/*
 * Serializable wrapper over a list of CSupportData. LIST returns the live list, so changes made
 * through it and through these methods reach the same entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CSupportList
{
	private List<CSupportData> m_list;
	public List<CSupportData> LIST {
		get {
			return m_list;
		}
	}

	public CSupportList()
	{
		m_list = new List<CSupportData>();
	}

	public void Add(CSupportData data)
	{
		m_list.Add(data);
	}

	public void Clear()
	{
		m_list.Clear();
	}

	public void RemoveAt(int index)
	{
		// Throws for an index outside 0..Count-1.
		m_list.RemoveAt(index);
	}

	public int Count()
	{
		return m_list.Count;
	}
}
