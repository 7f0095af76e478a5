/*
 * Reads item units from Data/ItemUnitData, loaded on first use of Instance, and returns each row's
 * Length as a float and its Content as text.
 */
using UnityEngine;

public class ItemUnitData : IData
{
    #region 单实例声明
    private static ItemUnitData instance;

    private ItemUnitData()
    {
        //初始化
        InitData("Data/ItemUnitData");
    }

    public static ItemUnitData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemUnitData();
            }

            return instance;
        }
    }
    #endregion
    public float GetLength(int Id)
    {
        // An unknown id gives an empty string, and float.Parse then throws.
        return float.Parse(GetProperty("Length", Id));
    }

    public string GetContent(int Id)
    {
        return GetProperty("Content", Id);
    }
}
