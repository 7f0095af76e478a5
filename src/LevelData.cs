public class LevelData : IData
{
    #region 单实例声明
    private static LevelData instance;

    private LevelData()
    {
        //初始化
        InitData("Data/LevelData");
    }

    public static LevelData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LevelData();
            }

            return instance;
        }
    }
    #endregion

    /// <summary>
    /// "sprite:text|text": the target's icon, then the sentence split around the third count.
    /// </summary>
    public string GetLevelTargetStr(int level)
    {
        return GetProperty("TargetStr", level);
    }

    public int[] GetLevelTargetCountArr(int level)
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("TargetCount", level), '|');
    }

    public string GetLevelDiaoluoStr(int level)
    {
        return GetProperty("Diaoluo", level);
    }

    /// <summary>
    /// The awards of one star, 1 to 3: entries "name=id=sprite=count" split by '|'.
    /// </summary>
    public string GetLevelAwardStarStr(int star, int level)
    {
        return GetProperty("AwardStar" + star, level);
    }

    public bool GetIsShowLevelGift(int level)
    {
        return GetProperty("IsShowLevelGift", level) == "1";
    }

    public bool GetIsShowEndLevelGift(int level)
    {
        return GetProperty("IsShowEndLevelGift", level) == "1";
    }
}
