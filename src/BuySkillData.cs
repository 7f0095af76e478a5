public class BuySkillData : IData
{
    #region 单实例声明
    private static BuySkillData instance;

    private BuySkillData()
    {
        //初始化
        InitData("Data/BuySkillData");
    }

    public static BuySkillData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuySkillData();
            }

            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Skills 4 aircraft, 5 double coin, 6 must-kill, 7 magnet. The cost is kept as text, and the
    /// buy type is the PlayerData.ItemType name of the currency.
    /// </summary>
    public string GetCost(int Id)
    {
        return GetProperty("Cost", Id);
    }

    public string GetBuyType(int Id)
    {
        return GetProperty("BuyType", Id);
    }
}
