using System.Text.Json;
using UnityEngine;

/// <summary>
/// The pay settings, read from the JSON text asset Data/PayJsonData: two global switches and,
/// under "Items", one entry a PayType with its button text ({0} takes the cost), hint texts,
/// close button scale and whether that pay point is active.
/// </summary>
public class PayJsonData : SingletonBase<PayJsonData>
{
    private JsonElement root;

    private PayJsonData()
    {
        TextAsset textasset = (TextAsset)Resources.Load("Data/PayJsonData", typeof(TextAsset));
        root = JsonDocument.Parse(textasset.text).RootElement;
    }

    private JsonElement GetItem(PayType type)
    {
        return root.GetProperty("Items").GetProperty(type.ToString());
    }

    /// <summary>
    /// True when the button texts come from here rather than from PayData.
    /// </summary>
    public bool GetIsJsonCtrlBt()
    {
        return root.GetProperty("IsJsonCtrlBt").GetBoolean();
    }

    /// <summary>
    /// True when a hint quotes the button text in front of it.
    /// </summary>
    public bool GetHintTextDependOnBt()
    {
        return root.GetProperty("HintTextDependOnBt").GetBoolean();
    }

    public string GetButtonText(PayType type, int cost)
    {
        return string.Format(GetItem(type).GetProperty("ButtonText").GetString(), cost);
    }

    public string GetHintText(PayType type)
    {
        return GetItem(type).GetProperty("HintText").GetString();
    }

    public string GetGiftHintText(PayType type)
    {
        return GetItem(type).GetProperty("GiftHintText").GetString();
    }

    public float GetCloseBtScale(PayType type)
    {
        return GetItem(type).GetProperty("CloseBtScale").GetSingle();
    }

    public bool GetIsActivedState(PayType type)
    {
        return GetItem(type).GetProperty("IsActived").GetBoolean();
    }
}
