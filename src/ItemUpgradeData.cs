/*
 * Reads upgradeable item rows from Data/ItemUpgradeData by string id; the table is loaded on first
 * use of Instance. Name, Desc and CostType come back as text. MaxLevel, UseTime and the CostNum
 * column are parsed with int.Parse.
 */
using UnityEngine;

public class ItemUpgradeData : IData
{
    #region 单实例声明
    private static ItemUpgradeData instance;

    private ItemUpgradeData()
    {
        //初始化
        InitData("Data/ItemUpgradeData");
    }

    public static ItemUpgradeData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemUpgradeData();
            }

            return instance;
        }
    }
    #endregion

    public string GetName(string Id)
    {
        return GetProperty("Name", Id);
    }
    
    public string GetDesc(string Id)
    {
        return GetProperty("Desc", Id);
    }

    public int GetMaxLevel(string Id)
    {
        // A missing id or column yields an empty string, and int.Parse throws on it.
        return int.Parse(GetProperty("MaxLevel", Id));
    }

    public int GetUseTime(string Id)
    {
        return int.Parse(GetProperty("UseTime", Id));
    }

    public string GetCostType(string Id)
    {
        return GetProperty("CostType", Id);
    }

    public int GetMCostNum(string Id)
    {
        return int.Parse(GetProperty("CostNum", Id));
    }
}
