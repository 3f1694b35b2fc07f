using System;

#if UNITY_EDITOR || STELLA
#endif


[Serializable]
public class CFixedHuntRelationData
{
	public short pastID;
};



[Serializable]
public class CFixedHuntRelationDataManager
{
	CFixedHuntRelationData[] arrayData = null;

	public CFixedHuntRelationDataManager(int num)
	{
		if (num < 0)
		{
            Global.Assert(false);
			return;
		}
		arrayData = new CFixedHuntRelationData[num];
	}

    bool IsIndexValid(int index)
    {
        return 0 <= index && index < arrayData.Length;
    }

    bool IsIDValid(int id)
    {
        return 0 <= id && id < arrayData.Length;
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

	public CFixedHuntRelationData GetData(int index)
	{
		if (arrayData == null)
		{
            Global.Assert(false);
			return null;
		}
		if (!IsIDValid(index))
		{
            Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
};
