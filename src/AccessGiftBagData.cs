/*
 * Serves gift-bag rows from the Data/AccessGiftBagData table, which is loaded on first use of
 * Instance. Each getter reads one column of the row for the given id, and Discount, Price and
 * PayId are parsed to numbers.
 */
using UnityEngine;

public class AccessGiftBagData : IData
{
    #region 单实例声明
    private static AccessGiftBagData instance;

    private AccessGiftBagData()
    {
        //初始化
        InitData("Data/AccessGiftBagData");
    }

    public static AccessGiftBagData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AccessGiftBagData();
            }

            return instance;
        }
    }
    #endregion

    public int GetGiftBagItemCount()
    {
        return GetDataRow();
    }

    public string GetGiftBagIcon(int id)
    {
        return GetProperty("Icon", id);
    }

    public float GetGiftBagDiscount(int id)
    {
        // An unknown id gives an empty string, which makes float.Parse throw instead of returning
        // zero.
        return float.Parse(GetProperty("Discount", id));
    }

    public float GetGiftBagPrice(int id)
    {
        return float.Parse(GetProperty("Price", id));
    }

    public string GetGiftStr(int id)
    {

        return GetProperty("Gift", id);
    }

    public int GetPayId(int id)
    {
        return int.Parse(GetProperty("PayId", id));
    }
}
