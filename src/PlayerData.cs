using System;
using UnityEngine;

/// <summary>
/// The player's save. Every value lives in PlayerPrefs under its own key, so it is read back as
/// it was set; SaveData writes PlayerPrefs out so that the next start finds it. Each item count
/// change raises that item's change event with the new count.
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
    public enum ItemType
    {
        Coin,
        Jewel,
        Magnet,
        MultipleCoin,
        ProtectShield,
        MustKill,
        Aircraft,
    }

    public delegate void PlayerDataChangeHandler<T>(T value);

    public event PlayerDataChangeHandler<int> CoinChangeEvent;
    public event PlayerDataChangeHandler<int> JewelChangeEvent;
    public event PlayerDataChangeHandler<int> MagnetChangeEvent;
    public event PlayerDataChangeHandler<int> MultipleCoinChangeEvent;
    public event PlayerDataChangeHandler<int> ShieldChangeEvent;
    public event PlayerDataChangeHandler<int> MustKillChangeEvent;
    public event PlayerDataChangeHandler<int> AircraftChangeEvent;

    /// <summary>
    /// What a new save starts with, by ItemType.
    /// </summary>
    private readonly int[] startItemNums = { 2000, 20, 1, 1, 1, 1, 1 };

    #region 道具数量
    public int GetItemNum(ItemType type)
    {
        return PlayerPrefs.GetInt("ItemNum_" + type, startItemNums[(int)type]);
    }

    public int GetItemNum(string type)
    {
        return GetItemNum(ParseItemType(type));
    }

    public void SetItemNum(ItemType type, int num)
    {
        PlayerPrefs.SetInt("ItemNum_" + type, num);

        PlayerDataChangeHandler<int> handler = null;
        switch (type)
        {
            case ItemType.Coin:
                handler = CoinChangeEvent;
                break;
            case ItemType.Jewel:
                handler = JewelChangeEvent;
                break;
            case ItemType.Magnet:
                handler = MagnetChangeEvent;
                break;
            case ItemType.MultipleCoin:
                handler = MultipleCoinChangeEvent;
                break;
            case ItemType.ProtectShield:
                handler = ShieldChangeEvent;
                break;
            case ItemType.MustKill:
                handler = MustKillChangeEvent;
                break;
            case ItemType.Aircraft:
                handler = AircraftChangeEvent;
                break;
        }
        if (handler != null)
        {
            handler(num);
        }
    }

    public void AddItemNum(ItemType type, int num)
    {
        SetItemNum(type, GetItemNum(type) + num);
    }

    public void AddItemNum(string type, int num)
    {
        AddItemNum(ParseItemType(type), num);
    }

    public void ReduceItemNum(ItemType type, int num)
    {
        SetItemNum(type, GetItemNum(type) - num);
    }

    public void ReduceItemNum(string type, int num)
    {
        ReduceItemNum(ParseItemType(type), num);
    }

    private ItemType ParseItemType(string type)
    {
        return (ItemType)Enum.Parse(typeof(ItemType), type);
    }

    public void AddStrength(int num)
    {
        PlayerPrefs.SetInt("Strength", PlayerPrefs.GetInt("Strength") + num);
    }
    #endregion

    #region 模型
    /// <summary>
    /// The owned models, one id a kind, kind*100+level.
    /// </summary>
    public int[] GetModelState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(PlayerPrefs.GetString("ModelState", "101"), '|');
    }

    /// <summary>
    /// Records the model's level as the owned one of its kind.
    /// </summary>
    public void UpdateModelState(int modelId)
    {
        int[] models = GetModelState();
        string state = string.Empty;
        bool found = false;
        foreach (int id in models)
        {
            bool sameKind = IDTool.GetModelKind(id) == IDTool.GetModelKind(modelId);
            found |= sameKind;
            state += (state.Length > 0 ? "|" : string.Empty) + (sameKind ? modelId : id);
        }
        if (!found)
        {
            state += (state.Length > 0 ? "|" : string.Empty) + modelId;
        }
        PlayerPrefs.SetString("ModelState", state);
    }

    public int GetSelectedModel()
    {
        return GetOwnedModel(PlayerPrefs.GetInt("SelectedModelKind", 1));
    }

    /// <summary>
    /// The owned id of a kind, or kind*100 while that kind is not owned.
    /// </summary>
    public int GetOwnedModel(int kind)
    {
        foreach (int id in GetModelState())
        {
            if (IDTool.GetModelKind(id) == kind)
            {
                return id;
            }
        }
        return kind * 100;
    }

    /// <summary>
    /// The share of players said to have this kind at full level: drawn once, then kept.
    /// </summary>
    public int GetManJiPercent(int kind)
    {
        string key = "ManJiPercent_" + kind;
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, UnityEngine.Random.Range(60, 90));
        }
        return PlayerPrefs.GetInt(key);
    }
    #endregion

    #region 关卡
    public int GetSelectedLevel()
    {
        return PlayerPrefs.GetInt("SelectedLevel", 1);
    }

    /// <summary>
    /// "WuJin" is the endless mode; "XunBao" plays the levels.
    /// </summary>
    public string GetGameMode()
    {
        return PlayerPrefs.GetString("GameMode", "XunBao");
    }

    public bool GetNewPlayerState()
    {
        return PlayerPrefs.GetInt("NewPlayerState", 0) == 1;
    }

    public int GetLevelStarState(int level)
    {
        return PlayerPrefs.GetInt("LevelStarState_" + level);
    }

    public void SetLevelStarState(int level, int star)
    {
        PlayerPrefs.SetInt("LevelStarState_" + level, star);
    }

    public int GetLevelKuiZengState(int level)
    {
        return PlayerPrefs.GetInt("LevelKuiZengState_" + level);
    }

    public void SetLevelKuiZengState(int level, int state)
    {
        PlayerPrefs.SetInt("LevelKuiZengState_" + level, state);
    }
    #endregion

    #region 礼包
    public int GetEveryLevelLiBaoState()
    {
        return PlayerPrefs.GetInt("EveryLevelLiBaoState");
    }

    public void SetEveryLevelLiBaoState(bool state)
    {
        PlayerPrefs.SetInt("EveryLevelLiBaoState", state ? 1 : 0);
    }

    public int GetEveryLevelScoreLiBaoState()
    {
        return PlayerPrefs.GetInt("EveryLevelScoreLiBaoState");
    }

    public void SetEveryLevelScoreLiBaoState(bool state)
    {
        PlayerPrefs.SetInt("EveryLevelScoreLiBaoState", state ? 1 : 0);
    }

    public void SetGuanqiaLibaoState(bool state)
    {
        PlayerPrefs.SetInt("GuanqiaLibaoState", state ? 1 : 0);
    }

    public int GetForeverMultipleCoin()
    {
        return PlayerPrefs.GetInt("ForeverMultipleCoin");
    }

    public void SetForeverMultipleCoin()
    {
        PlayerPrefs.SetInt("ForeverMultipleCoin", 1);
    }

    /// <summary>
    /// The gift-pay switch: true offers a gift pack where money runs short, false opens the shop.
    /// </summary>
    public bool GetGiftPayType()
    {
        return PlayerPrefs.GetInt("GiftPayType", 1) == 1;
    }
    #endregion

    public void SaveData()
    {
        PlayerPrefs.Save();
    }
}
