using UnityEngine;
using Xunit;
using static Run;

public class HudTests
{
    /// <summary>
    /// Hearts, energy bar and score follow GameData; a hit pulses the hurt overlay more
    /// than once.
    /// </summary>
    [Fact]
    public void HudFollowsTheRun()
    {
        Run.Open("PlayGameScene");
        Assert.True(Find("UI/PlayerInfo/hpFront/Heart3").activeSelf);
        Assert.False(Find("UI/PlayerInfo/hpFront/Heart4").activeSelf);
        EngineHost.Wait(0.5f);
        ConsoleHost.Touch(EngineHost.Find("CreateItemGroupManage/ItemGroup001/CommonObstacle"));
        Assert.False(Find("UI/PlayerInfo/hpFront/Heart3").activeSelf);
        EngineHost.Wait(0.9f);
        Assert.True(Find("UI/HurtEffect/leftSprite").activeSelf);
        Data.PlayerHP = 1;
        Assert.False(Find("UI/PlayerInfo/hpFront/Heart2").activeSelf);
        Data.CurEnergyNum = 50;
        Assert.Equal(0.5f, Find("UI/PlayerInfo/getEnergyFront").GetComponent<tk2dClippedSprite>().ClipRect.width);
        EngineHost.Wait(1f);
        Assert.Equal(((int)Data.ScoreCount).ToString(), Text("UI/Score"));
        Run.NoErrors();
    }

    /// <summary>
    /// A monster knocked away under the shield plays the energy tip, whose charge flies to the
    /// meter, and drops one of level 1's drops, which flies to the player's plane and is counted.
    /// </summary>
    [Fact]
    public void AKnockedAwayMonsterTipsItsEnergyAndDrops()
    {
        Run.Open("PlayGameScene");
        EngineHost.Wait(0.5f);
        PlayerController.Instance.ShowProtectShield(10);
        ConsoleHost.Touch(EngineHost.Find("CreateItemGroupManage/ItemGroup001/CommonObstacle"));
        Transform drop = EngineHost.Find("UI/ItemDrop").GetChild(1);
        Assert.Contains(drop.name, new[] { "UICoin001", "UIMagnet001", "UIGuangQiXi001" });
        EngineHost.Wait(0.2f);
        Assert.Equal("+25", Text("TipPool/TipItem001/energyTipsText/energyNumText"));
        Assert.True(Find("TipPool/TipsChongNeng001").activeSelf);
        EngineHost.Wait(0.4f);
        Assert.False(drop.gameObject.activeSelf);
        ItemDrop.Instance.CalculateDrop(ItemDropType.HuoQiXi);
        Assert.Equal(drop.name == "UIGuangQiXi001" ? 1 : 0, Data.GuangQiXiCount);
        Assert.Equal(1, Data.HuoQiXiCount);
        EngineHost.Wait(1f);
        Assert.True(Find("UI/PlayerInfo/ChongNeng").activeSelf);
        Run.NoErrors();
    }

    /// <summary>
    /// A bar filled while the player jumps waits through the flight that follows and enlarges
    /// the player once it runs again.
    /// </summary>
    [Fact]
    public void AFullEnergyBarEnlargesOnceThePlayerRunsAgain()
    {
        Run.Open("PlayGameScene");
        EngineHost.Wait(0.5f);
        Data.CurEnergyNum = 75;
        Click("UI/PlayerUI", "UseShieldOnClick");
        EngineHost.PressKey(KeyCode.UpArrow);
        EngineHost.Step();
        ConsoleHost.Touch(EngineHost.Find("CreateItemGroupManage/ItemGroup001/CommonObstacle"));
        Click("UI/PlayerUI", "UseAircraftOnClick");
        Assert.Equal(PlayerState.Fly, Data.CurPlayerState);
        EngineHost.Wait(8.5f);
        Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        Run.NoErrors();
    }

    /// <summary>
    /// Only the group that holds the level's gift box brings a prompt arrow; it follows the gift
    /// for two seconds, then goes back to its pool.
    /// </summary>
    [Fact]
    public void TheGiftsGroupBringsAnArrowThatFollowsIt()
    {
        Run.Open("PlayGameScene", "SelectedLevel", "2");
        EngineHost.Wait(0.3f);
        Assert.Equal(0, EngineHost.Find("ArrowPool").childCount);
        LeaveFirstGroup();
        EngineHost.Wait(0.1f);
        Transform gift = EngineHost.Find("CreateItemGroupManage/ItemGroup002/ItemGift");
        Assert.Equal(gift.position + new Vector3(0, 3, 0), EngineHost.Find("ArrowPool/ArrowEffect001").localPosition);
        EngineHost.Wait(2f);
        Assert.False(Find("ArrowPool/ArrowEffect001").activeSelf);
        Run.NoErrors();
    }

    /// <summary>
    /// The endless mode shows 500 m, 1000 m, 2000 m and then every 2000 m, each adding 2 to the
    /// speed until maxRunSpeed; the level mode shows none.
    /// </summary>
    [Fact]
    public void DistanceTargetsRaiseTheSpeedUpToTheCap()
    {
        Run.Open("PlayGameScene", "GameMode", "WuJin");
        Data.RunDistance = 499;
        Assert.Equal(string.Empty, Text("UI/RunDistance"));
        Data.RunDistance = 500;
        Assert.Equal("500m", Text("UI/RunDistance"));
        Assert.Equal(22f, Data.runSpeed);
        Data.RunDistance = 1000;
        Data.RunDistance = 2000;
        Assert.Equal("2000m", Text("UI/RunDistance"));
        Data.runSpeed = Data.maxRunSpeed;
        Data.RunDistance = 4000;
        Assert.Equal("4000m", Text("UI/RunDistance"));
        Assert.Equal(40f, Data.runSpeed);

        Run.Open("PlayGameScene");
        Data.RunDistance = 500;
        Assert.Equal(string.Empty, Text("UI/RunDistance"));
        Assert.Equal(20f, Data.runSpeed);
    }

    /// <summary>
    /// An owned prop is used and its count drops, with none it is bought with jewels, with
    /// too few jewels the run pauses and the gift box opens, and closing it lets the run go on;
    /// a paid pack (a test's own success) buys the prop after all.
    /// </summary>
    [Fact]
    public void PropsBarUsesBuysOrOffers()
    {
        Run.Open("PlayGameScene");
        Click("UI/PlayerUI", "UseShieldOnClick");
        Assert.True(PlayerController.Instance.CheckProtectShield());
        Assert.Equal("0", Text("UI/PlayerUI/ShieldItemData/numberText"));
        Click("UI/PlayerUI", "UseShieldOnClick");
        Assert.True(Data.IsPause);
        Click("UI/ProtectShieldBox", "BuyOnClick");
        Assert.False(Data.IsPause);
        Assert.Equal(12, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel));

        Click("UI/PlayerUI", "UseMagnetOnClick");
        Assert.Equal("0", Text("UI/PlayerUI/MagnetItemData/numberText"));
        Click("UI/PlayerUI", "UseMagnetOnClick");
        Assert.Equal(6, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel));
        PlayerData.Instance.SetItemNum(PlayerData.ItemType.Jewel, 5);

        Click("UI/PlayerUI", "UseMustKillOnClick");
        Assert.False(Data.IsPause);
        Click("UI/PlayerUI", "UseMustKillOnClick");
        Assert.True(Data.IsPause);
        Assert.True(Find("UI/GameGiftBox").activeSelf);
        Assert.Equal("钻石礼包", Text("UI/GameGiftBox/NameText"));
        Click("UI/GameGiftBox", "BuyOnClick");
        Assert.Equal(5, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel));
        Click("UI/GameGiftBox", "CloseOnClick");
        Assert.False(Data.IsPause);
        Assert.False(Find("UI/GameGiftBox").activeSelf);

        Click("UI/PlayerUI", "UseMustKillOnClick");
        PayBuild.PayBuildPayManage.answerSuccessForTest = true;
        Click("UI/GameGiftBox", "BuyOnClick");
        Assert.False(Data.IsPause);
        Assert.Equal(5 + 120 - 12, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel));
        Click("UI/PlayerUI", "UseAircraftOnClick");
        Assert.Equal(PlayerState.Fly, Data.CurPlayerState);
        Run.NoErrors();
    }

    /// <summary>
    /// The special-event skill panel hides 6 s after it shows; the pause button stops the run
    /// and going on counts down before the run moves again.
    /// </summary>
    [Fact]
    public void SkillPanelHidesAndPauseResumes()
    {
        Run.Open("PlayGameScene");
        PlayerUI.Instance.ShowSpecialEventSkill();
        Assert.True(Find("UI/PlayerUI/SpeicalEventSkillPanel").activeSelf);
        EngineHost.Wait(6.1f);
        Assert.False(Find("UI/PlayerUI/SpeicalEventSkillPanel").activeSelf);

        Click("UI/PlayerUI", "PauseOnClick");
        Assert.True(Data.IsPause);
        float distance = Data.RunDistance;
        EngineHost.Wait(1f);
        Assert.Equal(distance, Data.RunDistance);
        PauseBox.Instance.ContinueOnClick();
        EngineHost.Wait(2.5f);
        Assert.True(Data.IsPause);
        EngineHost.Wait(0.5f);
        Assert.False(Data.IsPause);
        Run.NoErrors();
    }
}
