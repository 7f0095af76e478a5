using UnityEngine;
using Xunit;
using static Run;

public class WindowTests
{
    /// <summary>
    /// The shop lists ShopData's six packs; a buy opens the SureBox, and the pay ends
    /// unpaid with nothing granted. A test's own success grants the buy and the gift counts.
    /// </summary>
    [Fact]
    public void ShopListsSixPacksAndPaysOnlyWhenPaid()
    {
        Run.Open("PlayGameScene");
        GameShopBox.Instance.Show();
        Assert.Equal(6, EngineHost.Find("UI/GameShopBox/ItemContainerTran").childCount);
        string item = "UI/GameShopBox/ItemContainerTran/Item5";
        Assert.Equal("300", Text(item + "/JewelGiftCount/BuyCountText"));
        Assert.Equal("+30", Text(item + "/JewelGiftCount/GiftCountText"));
        Assert.Equal("30元", Text(item + "/BuyButtonText"));
        Click(item, "BuyOnClick");
        Assert.True(Find(item + "/SureBoxScr").activeSelf);
        Assert.Equal("300钻石", Text(item + "/SureBoxScr/TitleText"));
        Click(item, "SureBuyOnClick");
        Assert.Equal(20, Save.GetItemNum(PlayerData.ItemType.Jewel));

        PayBuild.PayBuildPayManage.answerSuccessForTest = true;
        Click(item, "SureBuyOnClick");
        Assert.Equal(20 + 300 + 30, Save.GetItemNum(PlayerData.ItemType.Jewel));
        Click("UI/GameShopBox/ItemContainerTran/Item2", "SureBuyOnClick");
        Assert.Equal(2000 + 6000, Save.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(5, PlayerPrefs.GetInt("Strength"));
        Run.NoErrors();
    }

    /// <summary>
    /// In the run: the money bar shows the counts and rolls to a new one; its add button
    /// offers the gift pack, or opens the shop when the gift-pay switch is off.
    /// </summary>
    [Fact]
    public void MoneyBarRollsAndItsAddButtonsOffer()
    {
        Run.Open("PlayGameScene");
        GameMoneyBox.Instance.Show(null);
        Assert.Equal("2000", Text("UI/GameMoneyBox/goldenCount"));
        Save.AddItemNum(PlayerData.ItemType.Coin, 500);
        EngineHost.Wait(0.5f);
        int rolling = int.Parse(Text("UI/GameMoneyBox/goldenCount"));
        Assert.InRange(rolling, 2001, 2499);
        EngineHost.Wait(0.6f);
        Assert.Equal("2500", Text("UI/GameMoneyBox/goldenCount"));
        Click("UI/GameMoneyBox", "AddJewelOnClick");
        Assert.Equal("钻石礼包", Text("UI/GameGiftBox/NameText"));

        Run.Open("PlayGameScene", "GiftPayType", "0");
        GameMoneyBox.Instance.Show(null);
        Click("UI/GameMoneyBox", "AddGoldenOnClick");
        Assert.True(Find("UI/GameShopBox").activeSelf);
        Assert.False(Find("UI/GameGiftBox").activeSelf);
    }

    /// <summary>
    /// The hero box shows the model and the upgrade part; enough coins upgrade (saved),
    /// too few open the gift box; the max level shows its mark; the one-key box opens with the
    /// button text.
    /// </summary>
    [Fact]
    public void HeroBoxUpgradesWithEnoughMoney()
    {
        Run.Open("PlayGameScene");
        GameModelBox.Instance.Show();
        Assert.Equal("Hero001", EngineHost.Find("UI/GameModelBox/modelListContainer").GetChild(0).name);
        string part = "UI/GameModelBox/upgradePart";
        Assert.Equal("LV.2", Text(part + "/upgradeTitle"));
        Assert.Equal("2000", Text(part + "/upgradeCountText"));
        Assert.Contains("buy(shengji, 1, 2000)", Printed(() => Click(part, "UpgradeOnClick")));
        Assert.Equal(0, Save.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(102, Save.GetSelectedModel());
        Assert.Equal("LV.3", Text(part + "/upgradeTitle"));
        Click(part, "UpgradeOnClick");
        Assert.Equal(102, Save.GetSelectedModel());
        Assert.True(Find("UI/GameGiftBox").activeSelf);

        Click(part, "UpgradeToFullLevelOnClick");
        Assert.Equal("10元一键满级", Text(part + "/gameOneKeyFullLevelBox/PayBtText"));
        Click(part, "SecondSureOnClick");
        Assert.Equal(102, Save.GetSelectedModel());

        Run.Open("PlayGameScene", "ModelState", "104", "ItemNum_Jewel", "19");
        GameModelBox.Instance.Show();
        Click(part, "UpgradeOnClick");
        Assert.Equal(104, Save.GetSelectedModel());
        Assert.Equal("钻石礼包", Text("UI/GameGiftBox/NameText"));
        Save.SetItemNum(PlayerData.ItemType.Jewel, 20);
        Click(part, "UpgradeOnClick");
        Assert.Equal(105, Save.GetSelectedModel());
        Assert.True(Find(part + "/ManjiObj").activeSelf);
        Assert.False(Find(part + "/upgradeUpgradeGObj").activeSelf);
        Run.NoErrors();
    }

    /// <summary>
    /// On level 2 the level pack is free: it counts down 3-2-1 and pauses, taking it
    /// grants its awards (saved) with the back key off during the effect, then the resume
    /// countdown lets the run go on.
    /// </summary>
    [Fact]
    public void FreeLevelPackGrantsItsAwardsThenResumes()
    {
        Run.Open("PlayGameScene", "SelectedLevel", "2");
        GamePayBox.Instance.Show(true);
        EngineHost.Wait(0.6f);
        Assert.Equal("领取", Text("UI/GamePayBox/SpecialPayBtText"));
        Assert.Equal("3", Find("UI/GamePayBox/DiscountGiftBox/CountDown/CountDownText").GetComponent<tk2dSprite>().spriteName);
        EngineHost.Wait(6f);
        Assert.True(Data.IsPause);

        Click("UI/GamePayBox", "GetBtOnClick");
        Assert.Equal(2, Save.GetItemNum(PlayerData.ItemType.Magnet));
        Assert.Equal(1, Save.GetLevelKuiZengState(2));
        Assert.False(GameBackClickManage.Instance.AndroidBackKeyEnable);
        EngineHost.Wait(1.8f);
        Assert.False(GameBackClickManage.Instance.AndroidBackKeyEnable);
        Assert.True(Find("UI/GameResumeBox/NumberText").activeSelf);
        EngineHost.Wait(2.7f);
        Assert.True(GameBackClickManage.Instance.AndroidBackKeyEnable);
        Assert.False(Data.IsPause);

        GamePayBox.Instance.Show(true);
        EngineHost.Wait(1f);
        Assert.Equal(GameBackClickManage.ShowType.Game, GameBackClickManage.Instance.CurShowType);
        Run.NoErrors();
    }

    /// <summary>
    /// The paid pack: unpaid, nothing is granted and the box stays; on level 1 the back key
    /// tries to take it, elsewhere closing hides it and the run goes on, its countdown stopped,
    /// and taps go back to the run.
    /// </summary>
    [Fact]
    public void PaidLevelPackGrantsNothingUnpaid()
    {
        Run.Open("PlayGameScene");
        GamePayBox.Instance.Show(true);
        EngineHost.Wait(0.6f);
        Assert.Equal("购买", Text("UI/GamePayBox/SpecialPayBtText"));
        Key();
        Assert.Equal(1, Save.GetItemNum(PlayerData.ItemType.Magnet));
        Assert.True(Find("UI/GamePayBox/DiscountGiftBox").activeSelf);
        Assert.True(Data.IsPause);

        Run.Open("PlayGameScene", "SelectedLevel", "3");
        GamePayBox.Instance.Show(true);
        EngineHost.Wait(6.6f);
        Assert.True(Data.IsPause);
        Click("UI/GamePayBox", "CloseBtOnClick");
        EngineHost.Wait(0.3f);
        Assert.False(Find("UI/GamePayBox/DiscountGiftBox").activeSelf);
        Assert.False(Data.IsPause);
        Assert.Equal(0, Save.GetLevelKuiZengState(3));

        GamePayBox.Instance.Show(true);
        EngineHost.Wait(0.6f);
        Click("UI/GamePayBox", "CloseBtOnClick");
        EngineHost.Wait(6f);
        Assert.False(Data.IsPause);
        GamePayBox.Instance.Show(true);
        EngineHost.Wait(0.6f);
        Click("UI/GamePayBox", "GetBtOnClick");
        Key();
        Assert.Equal(GameEventLayerController.EventLayer.UI, GameEventLayerController.Instance.CurEventLayer);
        Run.NoErrors();
    }

    /// <summary>
    /// The end-of-level pack shows only where LevelData allows it; elsewhere the score box is
    /// told at once. Once it is done, the back key leaves the score box for the menu.
    /// </summary>
    [Fact]
    public void EndOfLevelPackFollowsLevelData()
    {
        Run.Open("PlayGameScene", "SelectedLevel", "2");
        ScoreBox.Instance.Show();
        EngineHost.Wait(0.6f);
        Assert.True(ScoreBox.Instance.payBoxHide);
        Assert.False(Find("UI/GamePayBox/DiscountGiftBox").activeSelf);

        Run.Open("PlayGameScene");
        ScoreBox.Instance.Show();
        EngineHost.Wait(0.6f);
        Assert.False(ScoreBox.Instance.payBoxHide);
        Assert.True(Find("UI/GamePayBox/DiscountGiftBox").activeSelf);
        Assert.Equal("jewel_1", Find("UI/GamePayBox/DiscountGiftBox/GiftItem/Item2").GetComponent<tk2dSprite>().spriteName);
        Assert.False(Find("UI/ScoreBox/buttons").activeSelf);
        Click("UI/GamePayBox", "CloseBtOnClick");
        EngineHost.Step();
        Assert.True(Find("UI/ScoreBox/buttons").activeSelf);
        EngineHost.Wait(0.3f);
        Key();
        Assert.Equal("UIScene", Application.loadedLevelName);
    }

    /// <summary>
    /// A won level records the stars its coins reached; once the end-of-level pack is
    /// done (none on level 2), only a newly reached star's award shows, and its get button adds
    /// the awards to the save and lists them. MiZhang's popup lists its five.
    /// </summary>
    [Fact]
    public void AWonLevelGivesTheAwardsOfItsNewStars()
    {
        Run.Open("PlayGameScene", "SelectedLevel", "2", "LevelStarState_2", "1");
        Data.CollectCoin = 60;
        LeaveFirstGroup();
        LeaveFirstGroup();
        LeaveFirstGroup();
        EngineHost.Wait(3.5f);
        Assert.Equal(2, Save.GetLevelStarState(2));
        Assert.Equal("二星礼包，打开时获得500金币、2磁铁", Text("UI/ShowAward/GiftHintText"));
        Assert.Equal(GameBackClickManage.ShowType.ShowAward, GameBackClickManage.Instance.CurShowType);
        Click("UI/ScoreBox", "GetStarAwardOnClick");
        Assert.Equal(2000 + 60 + 500, Save.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(1 + 2, Save.GetItemNum(PlayerData.ItemType.Magnet));
        Assert.Equal("magnet", Find("UI/ShowAward/AwardListTran/Reward2/Icon").GetComponent<tk2dSprite>().spriteName);
        Assert.False(Find("UI/ShowAward/AwardListTran/Reward3").activeSelf);
        Assert.False(Find("UI/ShowAward/AwardBoxTran").activeSelf);
        EngineHost.Wait(2f);
        Assert.Equal(GameBackClickManage.ShowType.ScoreBox, GameBackClickManage.Instance.CurShowType);
        Assert.False(Find("UI/ShowAward/AwardBoxTran").activeSelf);

        ShowAward.Instance.InitShowData(ShowAward.AwardType.MiZhang, 1);
        ShowAward.Instance.ShowAwardList(1);
        Assert.Equal("20元开启秘藏", Text("UI/ShowAward/PayBtText"));
        Assert.Equal("X5", Text("UI/ShowAward/AwardListTran/Reward5/Count"));
        EngineHost.Wait(1.6f);
        Assert.False(Find("UI/ShowAward/AwardListTran").activeSelf);
        Run.NoErrors();
    }

    /// <summary>
    /// In the run: the back key pauses the run, goes on from the pause box, closes the
    /// showing window, and does nothing while it is turned off.
    /// </summary>
    [Fact]
    public void BackKeyGoesToTheShowingWindow()
    {
        Run.Open("PlayGameScene");
        Key();
        Assert.True(Find("UI/PauseBox").activeSelf);
        Key();
        Assert.False(Find("UI/PauseBox").activeSelf);
        Assert.False(GameBackClickManage.Instance.AndroidBackKeyEnable);
        Key();
        Assert.False(Find("UI/PauseBox").activeSelf);
        EngineHost.Wait(2.7f);
        Assert.False(Data.IsPause);

        GameShopBox.Instance.Show();
        Key();
        EngineHost.Wait(0.4f);
        Assert.False(Find("UI/GameShopBox").activeSelf);
        GameModelBox.Instance.Show();
        Key();
        Assert.False(Find("UI/GameModelBox").activeSelf);
        Assert.False(Find("UI/GameMoneyBox").activeSelf);
        Run.NoErrors();
    }
}
