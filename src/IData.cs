/*
 * Base class for the table singletons. InitData turns a comma-separated Resources text asset into
 * a Hashtable keyed "column_id", and GetProperty reads cells back by name and id.
 */
using System;
using System.Collections;

public class IData
{
    protected Hashtable DataTable;

    int DataRow;

    public IData()
    {
    }

    protected void InitData(String fileName)
    {
        DataTable = new Hashtable();
        UnityEngine.TextAsset textasset = (UnityEngine.TextAsset)UnityEngine.Resources.Load(fileName, typeof(UnityEngine.TextAsset));

        // Splitting only on '\r' leaves each CRLF '\n' at the start of the next line, so ids are
        // trimmed and "\n" rows count as blank.
        String[] lines = textasset.text.Split('\r');

        String[][] cells = new String[lines.Length][];

        for (int i = 0; i < lines.Length; ++i)
        {
            cells[i] = lines[i].Split(',');
        }
        
        int row = cells.Length;
        int column = cells[0].Length;
        // For "Id,Name\r\n1,A\r\n" there are three lines, so this starts at 2, and the trailing
        // "\n" line drops it to 1.
        DataRow = row - 1;
        for (int i = 1; i < row; ++i)
        {
            if (cells[i][0] == "\n" || cells[i][0] == String.Empty)
            {
                --DataRow;
            }
            else
            {
                String id = cells[i][0].Trim();

                for (int j = 1; j < column; ++j)
                {
                    // Each row needs as many cells as the header, and a repeated id makes
                    // Hashtable.Add throw.
                    DataTable.Add(cells[0][j] + "_" + id, cells[i][j]);
                }
            }
        }
    }

    public int GetDataRow()
    {
        return DataRow;
    }

    protected virtual String GetProperty(String name, int id)
    {
        return GetProperty(name, id.ToString());
    }

    protected virtual String GetProperty(String name, string id)
    {
        String Key = name + "_" + id;
        if (DataTable.ContainsKey(Key))
        {
            return DataTable[Key].ToString();
        }
        else
        {
            return String.Empty;
        }
    }

    //没有实际用处,只是用来触发构造函数的执行
    public void JustInit()
    { }
}
