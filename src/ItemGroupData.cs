/*
 * Reads level item groups from Data/ItemGroupData, loaded on first use of Instance. Each getter
 * takes a row id and returns one column as a float, RoadType, int, int array or text.
 */
using UnityEngine;

public class ItemGroupData : IData
{
    #region 单实例声明
    private static ItemGroupData instance;

    private ItemGroupData()
    {
        //初始化
        InitData("Data/ItemGroupData");
    }

    public static ItemGroupData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemGroupData();
            }

            return instance;
        }
    }
    #endregion

    public float GetItemGroupLength(int Id)
    {
        return float.Parse(GetProperty("Length", Id));
    }

    public string GetItemGroupContent(int Id)
    {
        return GetProperty("Content", Id);
    }

    public RoadType GetRoadType(int Id)
    {
        // The cell must name a RoadType member or hold its value, or Enum.Parse throws.
        return (RoadType)System.Enum.Parse(typeof(RoadType), GetProperty("RoadType", Id));
    }

    public int GetDifficultyTypeCount(int Id)
    {
        // Reads the first row of the id's block of 100: id 305 gives 305 - 5 + 1 = 301, and id 300
        // also gives 301.
        int firstId = Id - Id % 100 + 1;
        return int.Parse(GetProperty("DifficultyTypeCount", firstId));
    }

    public int[] GetItemUnitTypeIds(int Id)
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("ItemUnitTypeIds", Id), '|');
    }

    public int GetSpeciaEvents(int Id)
    {
        return int.Parse(GetProperty("SpeciaEvents", Id));
    }

}
