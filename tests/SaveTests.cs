/*
 * Checks that PlayerData keeps item counts, model, level and pack states only once SaveData is
 * called, and that every item count change raises its own event. FreshLoad is called again after
 * saving to rebuild PlayerData from the stored prefs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    private static PlayerData FreshLoad()
    {
        // Reloads the stored prefs before dropping the cached singleton, so the next Instance read
        // sees only what was last stored.
        PlayerPrefs.Reload();
        Run.Forget(typeof(SingletonBase<PlayerData>));
        return PlayerData.Instance;
    }

    /// <summary>
    /// Counts, models, levels and pack states last to the next start once saved.
    /// </summary>
    [Fact]
    public void SavedStateSurvivesAFreshLoad()
    {
        // Taking a temp name and deleting the file starts the test with no stored prefs, at the
        // default counts.
        PlayerPrefs.FilePath = Path.GetTempFileName();
        File.Delete(PlayerPrefs.FilePath);
        PlayerData data = FreshLoad();
        data.AddItemNum(PlayerData.ItemType.Coin, 500);
        data.ReduceItemNum("Jewel", 5);
        data.UpdateModelState(203);
        data.UpdateModelState(102);
        data.SetLevelKuiZengState(2, 1);
        data.SetEveryLevelScoreLiBaoState(true);
        data.SetForeverMultipleCoin();
        int manJiPercent = data.GetManJiPercent(1);
        data.SaveData();
        // This coin is added after SaveData, so the expected 2500 (2000 start + 500) rather than
        // 2501 shows that unsaved changes are lost.
        data.AddItemNum(PlayerData.ItemType.Coin, 1);

        data = FreshLoad();
        Assert.Equal(2500, data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(15, data.GetItemNum("Jewel"));
        // 203 is added before 102, yet the list comes back as 102 then 203, and the selected model
        // is the later call.
        Assert.Equal(new[] { 102, 203 }, data.GetModelState());
        Assert.Equal(102, data.GetSelectedModel());
        Assert.Equal(1, data.GetLevelKuiZengState(2));
        // Level 3 was never set, so it reads 0.
        Assert.Equal(0, data.GetLevelKuiZengState(3));
        Assert.Equal(1, data.GetEveryLevelScoreLiBaoState());
        Assert.Equal(1, data.GetForeverMultipleCoin());
        Assert.Equal(manJiPercent, data.GetManJiPercent(1));
        // Clears the path so later tests do not share the temp file.
        PlayerPrefs.FilePath = null;
    }

    /// <summary>
    /// Each item count raises its own change event, with the new count.
    /// </summary>
    [Fact]
    public void EachCountChangeRaisesItsEvent()
    {
        PlayerPrefs.FilePath = null;
        PlayerData data = FreshLoad();
        List<string> raised = new List<string>();
        data.CoinChangeEvent += n => raised.Add("Coin" + n);
        data.JewelChangeEvent += n => raised.Add("Jewel" + n);
        data.MagnetChangeEvent += n => raised.Add("Magnet" + n);
        data.MultipleCoinChangeEvent += n => raised.Add("MultipleCoin" + n);
        data.ShieldChangeEvent += n => raised.Add("ProtectShield" + n);
        data.MustKillChangeEvent += n => raised.Add("MustKill" + n);
        data.AircraftChangeEvent += n => raised.Add("Aircraft" + n);

        // Events fire in enum order, so the first seven expected entries follow the ItemType
        // order.
        foreach (PlayerData.ItemType type in System.Enum.GetValues(typeof(PlayerData.ItemType)))
        {
            data.SetItemNum(type, 7);
        }
        data.AddItemNum("Magnet", 2);
        data.ReduceItemNum(PlayerData.ItemType.Jewel, 3);

        // The string and enum overloads both raise events: Magnet is 7 + 2 = 9 and Jewel is 7 − 3
        // = 4.
        Assert.Equal(new[] { "Coin7", "Jewel7", "Magnet7", "MultipleCoin7", "ProtectShield7", "MustKill7", "Aircraft7", "Magnet9", "Jewel4" }, raised);
    }
}
