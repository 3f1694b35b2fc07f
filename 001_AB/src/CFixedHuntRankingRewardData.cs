using System;

#if UNITY_EDITOR || STELLA
#endif


[Serializable]
public class CFixedHuntRankingRewardData
{
	public int upperLimit;
	public int lowerLimit;
	public int presentCodeID;
    public const byte RECIPE_BOOK_ID_MASK_DEGIT =  16;
	public int _recipeBookID;
	public CGameData.HUNT_GRADE rewardGradeID;
	public string limitTime;

    public short gradeID
    {
        get
        {
            return (short)(_recipeBookID >> RECIPE_BOOK_ID_MASK_DEGIT);
        }
    }

    public int recipeBookID
    {
        get
        {
            return _recipeBookID & UInt16.MaxValue;
        }
         
    }
};
