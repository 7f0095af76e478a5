/*
 * Maps an item unit type id to its ItemUnitData ids. GetRandomItemUnit picks one of them, returns
 * that unit's content and passes its length out.
 */
using UnityEngine;

public class ItemUnitTypeData : IData
{
    #region 单实例声明
    private static ItemUnitTypeData instance;

    private ItemUnitTypeData()
    {
        //初始化
        InitData("Data/ItemUnitTypeData");
    }

    public static ItemUnitTypeData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemUnitTypeData();
            }

            return instance;
        }
    }
    #endregion

    public string GetRandomItemUnit(int Id, out float length)
    {
        int[] itemIds= GetItemUnitIds(Id);

        // The int overload of Random.Range excludes its upper bound, so any index from 0 to Length
        // - 1 can be picked. An empty list makes the indexing throw.
        int itemId = itemIds[Random.Range(0, itemIds.Length)];
        length=ItemUnitData.Instance.GetLength(itemId);

        return ItemUnitData.Instance.GetContent(itemId);
    }


    public int[] GetItemUnitIds(int Id)
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("ItemUnitIds", Id), '|');
    }
}
