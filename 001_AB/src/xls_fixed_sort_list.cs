/*
 * Keeps a fixed-size, zero-based array of records that each hold a name string, and gives out the
 * record count and single records by index, asserting and returning 0 or null when the array is
 * missing or the index is out of range.
 */
#pragma warning disable 0618
using System;
using UnityEngine;

[System.Serializable]
public class CFixedSortListData
{
    public CFixedSortListData() { }

    public System.String name /* string */ ; // 分类ID
}


[System.Serializable]
public class CFixedSortListDataManager
{

    private CFixedSortListData[] arrayData;

    public CFixedSortListDataManager(int num)
    {
        if (num < 0)
        {
            // A negative count leaves arrayData null, so GetNum later returns 0 and GetData
            // returns null, each after an assert.
            Global.Assert(false);
            return;
        }

        // Every slot starts as null.
        arrayData = new CFixedSortListData[num];
    }

    bool IsIndexValid(int index)
    {
        return index >= 0 && index < arrayData.Length;
    }

    bool IsIDValid(int id)
    {
        return id >= 0 && id < arrayData.Length;
    }

    public int GetNum()
    {
        if (arrayData == null)
        {
            Global.Assert(false);
            return 0;
        }

        return arrayData.Length;
    }

    public CFixedSortListData GetData(int index)
    {
        if (arrayData == null)
        {
            Global.Assert(false);
            return null;
        }

        // With 3 slots, indices 0 to 2 pass; -1 or 3 fails here, fails the same range test inside
        // the assert, and returns null.
        if (!IsIDValid(index))
        {
            Global.Assert(IsIndexValid(index));
            return null;
        }

        return arrayData[index];
    }
}
