/// <summary>
/// Lazily created singleton over the table at Data/ModelData, which IData.InitData loads the first
/// time Instance is read. Each getter reads one column of the row whose id it is given, through
/// GetProperty. The numeric getters parse the cell text with int.Parse or float.Parse, which throw
/// on text that is not a number of that kind.
/// </summary>
public class ModelData : IData
{
    #region 单实例声明
    private static ModelData instance;

    /// <summary>
    /// Private, so Instance is the only way to get the object and the table loads once.
    /// </summary>
    private ModelData()
    {
        //初始化
        InitData("Data/ModelData");
    }

    public static ModelData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ModelData();
            }

            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Rows are hero models by id, kind*100+level, five levels a kind. UpgradeType is Coin, Jewel
    /// or Money, and UpgradeCount is the price of reaching that row's level.
    /// </summary>
    public string GetName(int Id)
    {
        return GetProperty("Name", Id);
    }

    public int GetLevel(int Id)
    {
        return int.Parse(GetProperty("Level", Id));
    }

    public int GetMaxLevel(int Id)
    {
        return int.Parse(GetProperty("MaxLevel", Id));
    }

    public float GetHP(int Id)
    {
        // float.Parse reads the cell in the current culture's number format.
        return float.Parse(GetProperty("HP", Id));
    }

    public float GetCoinAddPercent(int Id)
    {
        return float.Parse(GetProperty("CoinAddPercent", Id));
    }

    public string GetSkill(int Id)
    {
        return GetProperty("Skill", Id);
    }

    public float GetSkillProportion(int Id)
    {
        return float.Parse(GetProperty("SkillProportion", Id));
    }

    public string GetUpgradeType(int Id)
    {
        return GetProperty("UpgradeType", Id);
    }

    public int GetUpgradeCount(int Id)
    {
        // The price is paid in the currency that GetUpgradeType gives for the same id.
        return int.Parse(GetProperty("UpgradeCount", Id));
    }

    public string GetUpgradeTypeSprite(int Id)
    {
        return GetProperty("UpgradeTypeSprite", Id);
    }

    public string GetPlayerIcon(int Id)
    {
        return GetProperty("PlayerIcon", Id);
    }

    public string GetPrefabName(int Id)
    {
        return GetProperty("PrefabName", Id);
    }

    public float GetKaiChangTime(int Id)
    {
        return float.Parse(GetProperty("KaiChangTime", Id));
    }

    public string GetAudioName(int Id)
    {
        return GetProperty("AudioName", Id);
    }
}
