/*
 * Checks that each table class reads its text table by id and column. Missing ids give empty
 * results and ids match as written. Blank rows are skipped without losing later rows. Also checks
 * the item group block rules and the JSON pay settings.
 */
using System;
using System.IO;
using Xunit;

public class TablesTests
{
    /// <summary>
    /// Every table class reads its table, blank last line and CRLF included.
    /// </summary>
    [Fact]
    public void EveryTableClassReadsItsTable()
    {
        Assert.Equal(3, HelpData.Instance.GetHelpDataItemCount());
        // An id with no row gives an empty string, not an exception.
        Assert.Equal(string.Empty, HelpData.Instance.GetHelpDataItem(99));
        Assert.Equal(40f, ItemUnitData.Instance.GetLength(2));
        float length;
        // The unit's length comes back through the out parameter, alongside the returned name.
        Assert.StartsWith("CrossStone^", ItemUnitTypeData.Instance.GetRandomItemUnit(2, out length));
        Assert.Equal(40f, length);
        Assert.Equal(120, GiftData.Instance.GetCount(2));
        Assert.Equal(5, ItemUpgradeData.Instance.GetMaxLevel("1"));
        // Ids are matched as text, so "01" does not find the row for "1" and gives an empty name.
        Assert.Equal(string.Empty, ItemUpgradeData.Instance.GetName("01"));
        Assert.Equal(2, AccessGiftBagData.Instance.GetGiftBagItemCount());
        Assert.Equal(0.3f, AccessGiftBagData.Instance.GetGiftBagDiscount(2));
        Assert.Equal(5, GamePayGiftData.Instance.GetGiftStr(GamePayGiftData.GamePayGiftType.MiChang).Split('|').Length);
        Assert.Equal(16, GamePayGiftData.Instance.GetPayId(5));

        // Integer division, so any row count from 15 to 19 passes.
        Assert.Equal(3, ModelData.Instance.GetDataRow() / 5);
        Assert.Equal("Money", ModelData.Instance.GetUpgradeType(305));
        Assert.Equal(5000, ModelData.Instance.GetUpgradeCount(201));
        Assert.Equal(new[] { 20, 40, 60 }, LevelData.Instance.GetLevelTargetCountArr(1));
        Assert.Equal(2, LevelData.Instance.GetLevelAwardStarStr(2, 1).Split('|').Length);
        Assert.False(LevelData.Instance.GetIsShowLevelGift(3));
        Assert.True(LevelData.Instance.GetIsShowEndLevelGift(3));
        Assert.Equal(8, PayData.Instance.GetPayCode(PayItemType.OneKeyToFullLevel));
        // Two tables must agree: shop pack 4 costs what pay id 14 costs.
        Assert.Equal(PayData.Instance.GetCost(14), ShopData.Instance.GetCost(4));
        Assert.Equal("DoubleCoin", ShopData.Instance.GetBuyType(1));
        Assert.Equal("6", BuySkillData.Instance.GetCost(7));
        // Enum.Parse throws if a name is not an ItemType member, so the loop checks that award ids
        // 1 to 7 all name real item types.
        for (int id = 1; id <= 7; id++)
        {
            Enum.Parse(typeof(PlayerData.ItemType), AwardData.Instance.GetItemType(id));
        }
    }

    /// <summary>
    /// Blank rows between data rows are skipped, not counted, and lose no row after them.
    /// </summary>
    [Fact]
    public void BlankRowsLoseNoRowAfterThem()
    {
        // The table has a header, two blank rows between data rows and a CRLF after the last row.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "BlankRowTable.txt"), "Id,Name\r\n1,a\r\n\r\n\r\n2,b\r\n3,c\r\n");
        BlankRowTable table = new BlankRowTable();
        // The header and blank rows are not counted, so three rows remain.
        Assert.Equal(3, table.GetDataRow());
        // Row 3 comes after the blank rows and is still found by its id.
        Assert.Equal("c", table.GetName(3));
    }

    /// <summary>
    /// Minimal table class for this test, built only on IData's InitData and GetProperty.
    /// </summary>
    private class BlankRowTable : IData
    {
        public BlankRowTable()
        {
            InitData("Data/BlankRowTable");
        }

        public string GetName(int id)
        {
            // Looks up the cell by column header and row id.
            return GetProperty("Name", id);
        }
    }

    /// <summary>
    /// The item group rules: the count sits in the first row of its hundred block, the road type
    /// parses, ids are '|' lists.
    /// </summary>
    [Fact]
    public void ItemGroupRowsReadByTheirBlock()
    {
        // 2010103 takes its count from the first row of its block 2010100–2010199, not from its
        // own row.
        Assert.Equal(3, ItemGroupData.Instance.GetDifficultyTypeCount(2010103));
        Assert.Equal(4, ItemGroupData.Instance.GetDifficultyTypeCount(2990101));
        Assert.Equal(RoadType.Cross, ItemGroupData.Instance.GetRoadType(2010103));
        Assert.Equal(new[] { 1, 2 }, ItemGroupData.Instance.GetItemUnitTypeIds(2030101));
        // An unknown id gives an empty array.
        Assert.Empty(ItemGroupData.Instance.GetItemUnitTypeIds(9));
        Assert.Equal(1, ItemGroupData.Instance.GetSpeciaEvents(2020102));
        // An unknown id throws here, unlike the empty array from GetItemUnitTypeIds.
        Assert.Throws<ArgumentException>(() => ItemGroupData.Instance.GetRoadType(404));
    }

    /// <summary>
    /// The JSON pay settings: switches and the texts of one pay point.
    /// </summary>
    [Fact]
    public void PayJsonDataReadsItsSettings()
    {
        PayJsonData pay = PayJsonData.Instance;
        Assert.True(pay.GetIsJsonCtrlBt());
        Assert.True(pay.GetHintTextDependOnBt());
        // The button text depends on both the pay type and the amount.
        Assert.Equal("确认支付6元", pay.GetButtonText(PayType.Shop, 6));
        Assert.Equal("，立即升到满级", pay.GetHintText(PayType.OneKeyToFullLevel));
        Assert.Equal(0.8f, pay.GetCloseBtScale(PayType.AoteFamily));
        Assert.True(pay.GetIsActivedState(PayType.OneKeyToFullLevel));
        Assert.StartsWith("10000金币", pay.GetGiftHintText(PayType.MiZangGiftBag));
    }
}
