/// <summary>
/// Gives read access to the shop pack table. A single instance is made on the first read of
/// Instance, and its private constructor loads the table at Data/ShopData through InitData. Each
/// getter reads one named column of the row with the given Id through GetProperty. Most getters
/// return the text unchanged, while Cost and PayDataID are parsed as ints.
/// </summary>
public class ShopData : IData
{
    #region 单实例声明
    private static ShopData instance;

    private ShopData()
    {
        //初始化
        InitData("Data/ShopData");
    }

    public static ShopData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShopData();
            }

            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Shop packs 1 to 6. BuyType is DoubleCoin, Coin or Jewel and GiftType Null, Coin, Jewel or
    /// Power; a DiscountText of "0" shows no discount.
    /// </summary>
    public string GetName(int Id)
    {
        return GetProperty("Name", Id);
    }

    public string GetBuyType(int Id)
    {
        return GetProperty("BuyType", Id);
    }

    public string GetGiftType(int Id)
    {
        return GetProperty("GiftType", Id);
    }

    public string GetBuyCount(int Id)
    {
        return GetProperty("BuyCount", Id);
    }

    public string GetGiftCount(int Id)
    {
        return GetProperty("GiftCount", Id);
    }

    public string GetBuyIconName(int Id)
    {
        return GetProperty("BuyIconName", Id);
    }

    public string GetGiftIconName(int Id)
    {
        return GetProperty("GiftIconName", Id);
    }

    public string GetDiscountText(int Id)
    {
        return GetProperty("DiscountText", Id);
    }

    public int GetCost(int Id)
    {
        // Cost, and PayDataID below, are parsed with int.Parse, so an empty cell or any text that
        // is not a whole number throws FormatException instead of giving 0.
        return int.Parse(GetProperty("Cost", Id));
    }

    public string GetIconSpriteName(int Id)
    {
        return GetProperty("IconSpriteName", Id);
    }

    public int GetPayDataID(int Id)
    {
        return int.Parse(GetProperty("PayDataID", Id));
    }
}
