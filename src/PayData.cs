/// <summary>
/// Lazily created singleton over the table at Data/PayData, loaded on the first read of Instance.
/// Each getter returns one column of a row, either by int id or through its PayItemType overload.
/// </summary>
public class PayData : IData
{
    #region 单实例声明
    private static PayData instance;

    private PayData()
    {
        //初始化
        InitData("Data/PayData");
    }

    public static PayData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PayData();
            }

            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Each enum overload forwards the member's value, which is its row id; the shop's packs use
    /// the ids ShopData names.
    /// </summary>
    public int GetCost(PayItemType type)
    {
        return GetCost((int)type);
    }

    public int GetCost(int Id)
    {
        // int.Parse throws if the Cost cell is not a whole number.
        return int.Parse(GetProperty("Cost", Id));
    }

    public string GetPayBtName(PayItemType type)
    {
        return GetPayBtName((int)type);
    }

    public string GetPayBtName(int Id)
    {
        return GetProperty("PayBtName", Id);
    }

    public int GetPayCode(PayItemType type)
    {
        return GetPayCode((int)type);
    }

    public int GetPayCode(int Id)
    {
        // PayCode is parsed the same way, so its cell must hold an integer.
        return int.Parse(GetProperty("PayCode", Id));
    }

    public string GetPayTips(PayItemType type)
    {
        return GetPayTips((int)type);
    }

    public string GetPayTips(int Id)
    {
        return GetProperty("PayTips", Id);
    }
}
