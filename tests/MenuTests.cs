using UnityEngine;
using Xunit;
using static Run;

public class MenuTests
{
    private static ModelInfo Info
    {
        get { return Find("UI/ModelBox/modelInfo").GetComponent<ModelInfo>(); }
    }

    /// <summary>
    /// In the menu: the money bar shows the saved counts, rolls on a change, and its add
    /// buttons offer the gift pack or, with the switch off, open the shop.
    /// </summary>
    [Fact]
    public void MenuMoneyBarShowsTheSave()
    {
        Run.Open("UIScene", "ItemNum_Coin", "1234");
        Assert.Equal("1234", Text("UI/MoneyBox/goldenCount"));
        Save.AddItemNum(PlayerData.ItemType.Jewel, 10);
        EngineHost.Wait(1.1f);
        Assert.Equal("30", Text("UI/MoneyBox/jewelCount"));
        Click("UI/MoneyBox", "AddGoldenOnClick");
        Assert.Equal("金币礼包", Text("UI/GiftBox/NameText"));

        Run.Open("UIScene", "GiftPayType", "0");
        Click("UI/MoneyBox", "AddJewelOnClick");
        Assert.Equal(UIBoxType.ShopBox, UIController.Instance.curBoxType);
        Assert.True(Find("UI/GameShopBox").activeSelf);
        Key();
        Assert.Equal(UIBoxType.Null, UIController.Instance.curBoxType);
        Run.NoErrors();
    }

    /// <summary>
    /// The hero box shows ModelInfo for a hero not owned (summon and its price), one that
    /// can be upgraded (levels left) and one at max level; a summon with enough coins owns the
    /// hero (saved), with too few it opens the gift box; upgrading opens the upgrade part.
    /// </summary>
    [Fact]
    public void HeroInfoSummonsAndUpgrades()
    {
        Run.Open("UIScene", "ModelState", "101|305");
        UIController.Instance.Show(UIBoxType.ModelBox);
        Assert.Equal("升级", Text("UI/ModelBox/modelInfo/upgradeText"));
        Assert.Equal("4", Text("UI/ModelBox/modelInfo/upgradeTips"));
        Info.Init(305);
        Assert.Equal("满级", Text("UI/ModelBox/modelInfo/upgradeText"));
        Assert.True(Find("UI/ModelBox/modelInfo/ManjiObj").activeSelf);
        Info.Init(200);
        Assert.Equal("召唤", Text("UI/ModelBox/modelInfo/upgradeText"));
        Assert.Equal("5000", Text("UI/ModelBox/modelInfo/upgradeCountText"));
        Assert.Equal("LV.1", Text("UI/ModelBox/modelInfo/LVText"));

        Click("UI/ModelBox/modelInfo", "UpgradeOnClick");
        Assert.True(Find("UI/GiftBox").activeSelf);
        Assert.Equal(2, Save.GetModelState().Length);
        Save.SetItemNum(PlayerData.ItemType.Coin, 6000);
        Click("UI/ModelBox/modelInfo", "UpgradeOnClick");
        Assert.Equal(1000, Save.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(new[] { 101, 305, 201 }, Save.GetModelState());
        Assert.False(Find("UI/ModelBox/aoteJiazhu").activeSelf);

        Info.Init(101);
        Click("UI/ModelBox/modelInfo", "UpgradeOnClick");
        Assert.True(Find("UI/ModelBox/upgradePart").activeSelf);
        Assert.False(Find("UI/ModelBox/modelInfo").activeSelf);
        Assert.Equal("LV.2", Text("UI/ModelBox/upgradePart/upgradeTitle"));
        Run.NoErrors();
    }

    /// <summary>
    /// The menu's upgrade part confirms the one-key full level in OneKeyFullLevelBox, with the
    /// JSON or PayData button text; unpaid, the hero stays; the back key closes the box, then the
    /// upgrade part, then the hero box.
    /// </summary>
    [Fact]
    public void OneKeyFullLevelBoxOpensWithItsButtonText()
    {
        Run.Open("UIScene");
        UIController.Instance.Show(UIBoxType.ModelBox);
        Click("UI/ModelBox/modelInfo", "UpgradeOnClick");
        Click("UI/ModelBox/upgradePart", "UpgradeToFullLevelOnClick");
        Assert.True(Find("UI/OneKeyFullLevelBox").activeSelf);
        Assert.Equal("10元一键满级", Text("UI/OneKeyFullLevelBox/PayBtText"));
        Assert.Equal(UIBoxType.OneKeyFullLevelBox, UIController.Instance.curBoxType);
        Click("UI/ModelBox/upgradePart", "SecondSureOnClick");
        Assert.Equal(101, Save.GetSelectedModel());

        PayBuild.PayBuildPayManage.answerSuccessForTest = true;
        Click("UI/ModelBox/upgradePart", "SecondSureOnClick");
        Assert.Equal(105, Save.GetSelectedModel());
        EngineHost.Wait(0.4f);
        Assert.False(Find("UI/OneKeyFullLevelBox").activeSelf);
        Key();
        Assert.True(Find("UI/ModelBox/modelInfo").activeSelf);
        Assert.Equal("满级", Text("UI/ModelBox/modelInfo/upgradeText"));
        Key();
        Assert.False(Find("UI/ModelBox").activeSelf);
        Run.NoErrors();
    }

    /// <summary>
    /// The level box shows LevelData's target, drops and star awards, a GetButton only
    /// up to the saved stars; its start button records the level and opens PlayGameScene.
    /// </summary>
    [Fact]
    public void LevelBoxShowsTheLevelAndStartsIt()
    {
        Run.Open("UIScene", "SelectedLevel", "3", "LevelStarState_3", "1");
        UIController.Instance.Show(UIBoxType.LevelInfoBox);
        Assert.Equal("golden", Find("UI/LevelInfoBox/TargetIcon").GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("收集15枚金币", Text("UI/LevelInfoBox/Desc"));
        Assert.Equal("X10", Text("UI/LevelInfoBox/Target/Star2/Count"));
        Assert.True(Find("UI/LevelInfoBox/Drops/Drop6").activeSelf);
        Assert.Equal(0.35f, Find("UI/LevelInfoBox/Drops/Drop4").GetComponent<tk2dSprite>().scale.x);
        Assert.True(Find("UI/LevelInfoBox/Awards/Star1/GetButton").activeSelf);
        Assert.False(Find("UI/LevelInfoBox/Awards/Star2/GetButton").activeSelf);
        Assert.Equal("X2", Text("UI/LevelInfoBox/Awards/Star3/Award1/Count"));

        string printed = Run.Printed(() => Click("UI/LevelInfoBox", "StartGameBtOnClick"));
        Assert.Contains("RecordLevel(start, 3)", printed);
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal("PlayGameScene", Application.loadedLevelName);
        Assert.Equal(new System.Collections.Generic.List<int> { 2030101 },
            CreateItemGroupManage.Instance.itemGroupList.ConvertAll(t => t.GetComponent<ItemGroup>().itemGroupId));
        Run.NoErrors();
    }

    /// <summary>
    /// In the menu: the back key at the root slides the quit box in, the back key
    /// or cancel closes it, and sure saves and quits; on the BaiDu channel the box never shows:
    /// the game saves and the SDK takes the exit at once.
    /// </summary>
    [Fact]
    public void QuitBoxClosesOrSavesAndQuits()
    {
        Run.Open("UIScene");
        Key();
        Assert.Equal(UIBoxType.QuitGameBox, UIController.Instance.curBoxType);
        Assert.True(Find("UI/QuitGameBox").activeSelf);
        Key();
        Assert.True(Find("UI/QuitGameBox").activeSelf);
        EngineHost.Wait(0.4f);
        Key();
        EngineHost.Wait(0.4f);
        Assert.False(Find("UI/QuitGameBox").activeSelf);
        Assert.Equal(UIBoxType.Null, UIController.Instance.curBoxType);
        Key();
        EngineHost.Wait(0.4f);
        Click("UI/QuitGameBox", "CancleQuitOnClick");
        EngineHost.Wait(0.4f);
        Assert.False(Find("UI/QuitGameBox").activeSelf);

        string path = System.IO.Path.GetTempFileName();
        PlayerPrefs.FilePath = path;
        Save.SetItemNum(PlayerData.ItemType.Coin, 77);
        Key();
        string printed = Run.Printed(() => Click("UI/QuitGameBox", "SureQuitOnClick"));
        Assert.Contains("PayBuild.Exit", printed);
        Assert.True(Application.isQuit);
        Assert.Contains("ItemNum_Coin\t77", System.IO.File.ReadAllText(path));

        Run.Open("UIScene");
        PlayerPrefs.FilePath = path;
        Save.SetItemNum(PlayerData.ItemType.Coin, 88);
        PlatformSetting.Instance.ChannelType = ChannelType.BaiDu;
        printed = Run.Printed(Key);
        Assert.Contains("PayBuild.Exit", printed);
        Assert.False(Find("UI/QuitGameBox").activeSelf);
        Assert.Contains("ItemNum_Coin\t88", System.IO.File.ReadAllText(path));
        PlayerPrefs.FilePath = null;
        Application.isQuit = false;
        Run.NoErrors();
    }
}
