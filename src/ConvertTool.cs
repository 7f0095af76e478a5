using System;
using System.Globalization;
using UnityEngine;

public static class ConvertTool
{
    /// <summary>
    /// Splits on the separator and converts each part; an empty string gives an empty array.
    /// </summary>
    public static T[] StringToAnyTypeArray<T>(string str, char separator)
    {
        if (string.IsNullOrEmpty(str))
        {
            return new T[0];
        }

        string[] parts = str.Split(separator);
        T[] result = new T[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            result[i] = (T)Convert.ChangeType(parts[i].Trim(), typeof(T), CultureInfo.InvariantCulture);
        }
        return result;
    }

    /// <summary>
    /// "x*y*z" with '*' as the separator gives (x, y, z).
    /// </summary>
    public static Vector3 StringToVector3(string str, char separator)
    {
        float[] v = StringToAnyTypeArray<float>(str, separator);
        return new Vector3(v[0], v[1], v[2]);
    }
}
