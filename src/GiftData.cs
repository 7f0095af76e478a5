/// <summary>
/// Looks up gift rows in Data/GiftData by integer id and loads the table the first time Instance is
/// read. Name, Desc and IconName come back as text. PayDataID, Cost and Count go through int.Parse,
/// which throws for an absent id or column because the lookup then returns an empty string.
/// </summary>
public class GiftData : IData
{
    #region 单实例声明
    private static GiftData instance;

    private GiftData()
    {
        //初始化
        InitData("Data/GiftData");
    }

    public static GiftData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GiftData();
            }

            return instance;
        }
    }
    #endregion

    public int GetPayDataID(int Id)
    {
        return int.Parse(GetProperty("PayDataID",Id));
    }

    public string GetIconName(int Id)
    {
        return GetProperty("IconName",Id);
    }

    public int GetCost(int Id)
    {
        return int.Parse(GetProperty("Cost",Id));
    }

    public string GetDesc(int Id)
    {
        return GetProperty("Desc",Id);
    }

    public string GetName(int Id)
    {
        return GetProperty("Name",Id);
    }

    public int GetCount(int Id)
    {
        return int.Parse(GetProperty("Count",Id));
    }
}
