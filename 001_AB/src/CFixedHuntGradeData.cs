using System;

#if UNITY_EDITOR || STELLA
#endif


[Serializable]
public class CFixedHuntGradeData
{
    public CGameData.HUNT_GRADE gradeID;
    public short groupMemberNum;
};



[Serializable]
public class CFixedHuntGradeDataManager
{
	CFixedHuntGradeData[] arrayData = null;

	public CFixedHuntGradeDataManager(int num)
	{
		if (num < 0)
		{
            Global.Assert(false);
			return;
		}
		arrayData = new CFixedHuntGradeData[num];
	}

    bool IsIndexValid(int index)
    {
        return 0 <= index && index < arrayData.Length;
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

	public CFixedHuntGradeData GetData(int index)
	{
		if (arrayData == null)
		{
            Global.Assert(false);
			return null;
		}
		if (!IsIndexValid(index))
		{
            Global.Assert(false);
			return null;
		}

		return arrayData[index];
	}
};
