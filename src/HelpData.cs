/*
 * Exposes the Data/HelpData table, loaded on first use of Instance, as a row count plus each row's
 * Content text by id.
 */
using UnityEngine;

public class HelpData : IData
{  

    #region 单实例声明
    private static HelpData instance;

    private HelpData()
    {
        //初始化
        InitData("Data/HelpData");
    }

    public static HelpData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HelpData();
            }

            return instance;
        }
    }
    #endregion

    public int GetHelpDataItemCount()
    {
        // The count leaves out the header and any blank rows skipped while loading.
        return GetDataRow();
    }

    public string GetHelpDataItem(int id)
    {
        return GetProperty("Content", id);
    }
}
