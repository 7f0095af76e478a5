/// <summary>
/// A lazy singleton over the rows that InitData loads from Data/AwardData, built on the first
/// Instance read. Each getter reads one column of the row with the given id through GetProperty.
/// </summary>
public class AwardData : IData
{
    #region 单实例声明
    private static AwardData instance;

    private AwardData()
    {
        //初始化
        InitData("Data/AwardData");
    }

    public static AwardData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AwardData();
            }

            return instance;
        }
    }
    #endregion

    /// <summary>
    /// ItemType is a PlayerData.ItemType name, handed to PlayerData.AddItemNum.
    /// </summary>
    public string GetItemType(int Id)
    {
        return GetProperty("ItemType", Id);
    }

    public string GetIcon(int Id)
    {
        return GetProperty("Icon", Id);
    }
}
