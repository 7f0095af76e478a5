using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Run;

public class RunTests
{
    private static List<int> GroupIds()
    {
        return CreateItemGroupManage.Instance.itemGroupList.ConvertAll(t => t.GetComponent<ItemGroup>().itemGroupId);
    }

    /// <summary>
    /// The start lays the road and level 1's first group with its items; leaving a group
    /// takes it back to the pool and lays the next.
    /// </summary>
    [Fact]
    public void RoadIsLaidAheadAndLeavingAGroupLaysTheNext()
    {
        Run.Open("PlayGameScene");
        EngineHost.Wait(0.5f);
        Assert.Equal(new List<int> { 2010101 }, GroupIds());
        Transform group = CreateItemGroupManage.Instance.itemGroupList[0];
        Assert.Equal(new Vector3(0, 0, 40), group.localPosition);
        Assert.Equal(6, group.GetComponent<ItemGroup>().itemList.Count);
        Assert.Equal(4, EngineHost.Find("CreateRoadManage").childCount);

        LeaveFirstGroup();
        Assert.Equal(new List<int> { 2010102 }, GroupIds());
        Assert.False(group.gameObject.activeSelf);
        Assert.Equal(EngineHost.Find("ItemPool"), group.parent);
        Run.NoErrors();
    }

    /// <summary>
    /// The order of the groups: a new player's group 2 first, the level's table rows, and in the
    /// endless mode the rows from 2990101 round again.
    /// </summary>
    [Fact]
    public void GroupsComeInTheirOrder()
    {
        Run.Open("PlayGameScene", "NewPlayerState", "1");
        Assert.Equal(new List<int> { 2 }, GroupIds());
        LeaveFirstGroup();
        Assert.Equal(2010101, GroupIds()[0]);

        Run.Open("PlayGameScene", "GameMode", "WuJin");
        List<int> seen = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            seen.Add(GroupIds()[0]);
            LeaveFirstGroup();
        }
        Assert.Equal(new List<int> { 2990101, 2990102, 2990103, 2990104, 2990101, 2990102 }, seen);
        Run.NoErrors();
    }

    /// <summary>
    /// Leaving level 1's last group ends the level: the win group is laid and the score box shows.
    /// </summary>
    [Fact]
    public void TheLastGroupOfALevelEndsIt()
    {
        Run.Open("PlayGameScene");
        LeaveFirstGroup();
        LeaveFirstGroup();
        Assert.Equal(new List<int> { 2010103, 9 }, GroupIds());
        LeaveFirstGroup();
        Assert.False(GameData.Instance.isWin);
        EngineHost.Wait(1f);
        Assert.True(GameData.Instance.isWin);
        Transform road = EngineHost.Find("CreateItemGroupManage");
        Assert.Equal(1, road.childCount);
        Assert.Equal(1, road.GetChild(0).GetComponent<ItemGroup>().itemGroupId);
        EngineHost.Wait(2f);
        Assert.True(Find("UI/ScoreBox").activeSelf);
        Run.NoErrors();
    }

    private static ItemBase FirstItem(string name)
    {
        foreach (Transform group in CreateItemGroupManage.Instance.itemGroupList)
        {
            foreach (Transform item in group.GetComponent<ItemGroup>().itemList)
            {
                if (item.name == name && item.gameObject.activeSelf)
                {
                    return item.GetComponent<ItemBase>();
                }
            }
        }
        return null;
    }

    private static void Touch(ItemBase item)
    {
        ConsoleHost.Touch(item.transform);
    }

    /// <summary>
    /// A coin adds CoinMultiple, a magnet pulls coins in, an obstacle takes a heart and
    /// flashes HurtEffect, a moving car drives once near, and a special event speeds the run up
    /// by 10 until its leave item.
    /// </summary>
    [Fact]
    public void PickupsAndObstaclesDoWhatTheirCodeSays()
    {
        Run.Open("PlayGameScene", "GameMode", "WuJin");
        EngineHost.Wait(0.5f);
        Touch(FirstItem("Coin"));
        Assert.Equal(1f, Data.CollectCoin);
        Touch(FirstItem("CommonObstacle"));
        Assert.Equal(2f, Data.PlayerHP);
        Assert.True(Find("UI/HurtEffect/leftSprite").activeSelf);

        LeaveFirstGroup();
        PlayerController.Instance.StartMagnetCheck(10);
        ItemBase car = FirstItem("MovingCar");
        EngineHost.Wait(11f);
        Assert.True(Data.CollectCoin >= 8);
        Assert.True(car.transform.localPosition.z < 115);

        LeaveFirstGroup();
        Touch(FirstItem("SpeciaEvents"));
        EngineHost.Wait(10f);
        Assert.Equal(30f, Data.runSpeed);
        Assert.True(Data.isInSpecialEvent);
        Touch(FirstItem("SpeciaEventLeave"));
        Assert.Equal(20f, Data.runSpeed);
        Run.NoErrors();
    }

    /// <summary>
    /// A rolling player passes a CrossStone; a running one is hurt by it.
    /// </summary>
    [Fact]
    public void OnlyARollingPlayerPassesACrossStone()
    {
        Run.Open("PlayGameScene");
        LeaveFirstGroup();
        LeaveFirstGroup();
        ItemBase stone = FirstItem("CrossStone");
        EngineHost.PressKey(KeyCode.DownArrow);
        EngineHost.Step();
        Assert.Equal(PlayerState.Roll, Data.CurPlayerState);
        Touch(stone);
        Assert.Equal(3f, Data.PlayerHP);
        EngineHost.Wait(1f);
        Assert.Equal(PlayerState.Run, Data.CurPlayerState);
        Touch(stone);
        Assert.Equal(2f, Data.PlayerHP);
    }

    /// <summary>
    /// Shielded, must-kill or enlarged, the player knocks an obstacle away: no heart lost,
    /// HitScreenEffect plays and the energy bar charges; a full bar enlarges the player until its
    /// countdown ends. The last heart ends the run.
    /// </summary>
    [Fact]
    public void AGuardedPlayerKnocksObstaclesAway()
    {
        Run.Open("PlayGameScene");
        EngineHost.Wait(0.5f);
        ItemBase obstacle = FirstItem("CommonObstacle");
        PlayerController.Instance.ShowProtectShield(10);
        Assert.Equal(0, PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield));
        Touch(obstacle);
        Assert.Equal(3f, Data.PlayerHP);
        Assert.True(HitScreenEffect.Instance.isShowing);
        EngineHost.Wait(10f);

        obstacle.Init();
        PlayerController.Instance.Enlarge();
        Touch(obstacle);
        PlayerController.Instance.Recovery();
        obstacle.Init();
        PlayerController.Instance.StartMustKillSkill(GameData.MustKillDistance);
        Touch(obstacle);
        Assert.Equal(3f, Data.PlayerHP);
        Assert.Equal(75f, Data.CurEnergyNum);
        Assert.Equal(0.75f, Find("UI/PlayerInfo/getEnergyFront").GetComponent<tk2dClippedSprite>().ClipRect.width);

        obstacle.Init();
        Touch(obstacle);
        Assert.Equal(PlayerState.Enlarge, Data.CurPlayerState);
        EngineHost.Wait(8.5f);
        Assert.Equal(PlayerState.Run, Data.CurPlayerState);

        EngineHost.Wait(8f);
        for (int i = 0; i < 3; i++)
        {
            obstacle.Init();
            Touch(obstacle);
        }
        Assert.True(Data.IsDead);
        Assert.True(Find("UI/ScoreBox").activeSelf);
        Run.NoErrors();
    }

    /// <summary>
    /// Double coin makes a coin count two while it lasts; the permanent double coin from the start.
    /// </summary>
    [Fact]
    public void DoubleCoinCountsEachCoinTwice()
    {
        Run.Open("PlayGameScene");
        EngineHost.Wait(0.2f);
        PlayerController.Instance.StartMultipleCoin(1);
        Touch(FirstItem("Coin"));
        Assert.Equal(2f, Data.CollectCoin);
        EngineHost.Wait(1.2f);
        Touch(FirstItem("Coin"));
        Assert.Equal(3f, Data.CollectCoin);

        Run.Open("PlayGameScene", "ForeverMultipleCoin", "1");
        EngineHost.Wait(0.2f);
        Touch(FirstItem("Coin"));
        Assert.Equal(2f, Data.CollectCoin);
    }
}
