/*
 * Keeps a fixed-size, zero-based array of records that each pair a sortListID with a property
 * category ID, and gives out the record count and single records by index, asserting and returning
 * 0 or null when the array is missing or the index is out of range.
 */
#pragma warning disable 0618
using System;
using UnityEngine;


[System.Serializable]
public class CFixedSortPropertyData
{
    public CFixedSortPropertyData() { }

    public int sortListID ;
    public int propertyCategoryID ;	//属性分类
}

[System.Serializable]
public class CFixedSortPropertyDataManager
{
    //数组下标从0开始
    private CFixedSortPropertyData[] arrayData;

    public CFixedSortPropertyDataManager(int num)
    {
        if (num < 0)
        {
            // A negative count leaves arrayData null, so GetNum returns 0 and GetData returns null
            // afterwards, each after an assert.
            Global.Assert(false);
            return;
        }

        // Every slot starts as null.
        arrayData = new CFixedSortPropertyData[num];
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

    public CFixedSortPropertyData GetData(int index)
    {
        if (arrayData == null)
        {
            Global.Assert(false);
            return null;
        }

        // With 4 slots, indices 0 to 3 pass; -1 or 4 also fails the identical check inside the
        // assert and yields null.
        if (!IsIDValid(index))
        {
            Global.Assert(IsIndexValid(index));
            return null;
        }

        return arrayData[index];
    }
}
