/*
 * Reads pay-gift rows from Data/GamePayGiftData, which is loaded on first access to Instance.
 * Every getter has an enum overload that casts the GamePayGiftType to its int value and forwards
 * to the id overload. The id overload reads one column of that row. Only PayId is parsed to a
 * number; the other columns come back as text.
 */
using UnityEngine;

public class GamePayGiftData : IData
{
    public enum GamePayGiftType
    {
        /// <summary>
        /// Numbering starts at 1, so the five members cast to ids 1 to 5, the row ids their lookups
        /// use.
        /// </summary>
        DoubleCoin=1,   
        FreeKuiZheng,
        PayKuiZheng,
        YuanZhu,
        MiChang,
        

    }

    #region 单实例声明
    private static GamePayGiftData instance;

    private GamePayGiftData()
    {
        //初始化
        InitData("Data/GamePayGiftData");
    }

    public static GamePayGiftData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GamePayGiftData();
            }
         
            return instance;
        }
    }
    #endregion

    public string GetTitle(GamePayGiftType type)
    {
        return GetTitle((int)type);
    }

    public string GetTitle(int id)
    {
        return GetProperty("Title", id);
    }

    public string GetDiscount(GamePayGiftType type)
    {
        return GetDiscount((int)type);
    }

    public string GetDiscount(int id)
    {
        return GetProperty("Discount", id);
    }

    public string GetPrice(GamePayGiftType type)
    {
        return GetPrice((int)type);
    }

    public string GetPrice(int id)
    {
        // The price text comes from the PriceHint column, not from a Price column.
        return GetProperty("PriceHint", id);
    }


    public string GetGiftStr(GamePayGiftType type)
    {

        return GetGiftStr((int)type);
    }

    public string GetGiftStr(int id)
    {

        return GetProperty("Gift", id);
    }

    public int GetPayId(GamePayGiftType type)
    {

        return GetPayId((int)type);
    }

    public int GetPayId(int id)
    {

        // An unknown id returns an empty string, so int.Parse throws a FormatException here.
        return int.Parse(GetProperty("PayId", id));
    }

    /// <summary>
    /// 获取gamePay图片资源名
    /// </summary>
    /// <param name="type"></param>
    public string GetTitleSpriteName(GamePayGiftType type)
    {
        return GetTitleSpriteName((int)type);
    }

    /// <summary>
    /// 获取gamePay图片资源名
    /// </summary>
    /// <param name="id"></param>
    public string GetTitleSpriteName(int id)
    {
        return GetProperty("TitleSpriteName", id);
    }
}
