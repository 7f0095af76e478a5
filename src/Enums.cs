/// <summary>
/// Shared enums. Where the code needs a value that stands for "none", the first member is Null,
/// as in ShopItemType and GameBackClickManage.ShowType.
/// </summary>
public enum ItemType
{
    AwardEvent,
    StrangeEvent,
    HighDifficultEvent,
    BossEvent,
    MovingCar,
    MovingBus,
}

public enum PlayerState
{
    Run,
    Jump,
    Roll,
    Enlarge,
    PreFly,
    Fly,
    SpringJump,
}

public enum PlayerRoadState
{
    Null,
    TunnelRoad,
}

/// <summary>
/// None is the unset type, which CreateItemGroupManage treats like the special roads.
/// </summary>
public enum RoadType
{
    None,
    Straight,
    Cross,
    Bridge,
    MBridge,
    CityTunnel,
    FToCStraight,
}

public enum TipType
{
    Golden,
    Power,
    Score,
}

public enum ItemDropType
{
    Coin,
    Jewel,
    ProtectShield,
    Aircraft,
    MultipleCoin,
    MustKill,
    Magnet,
    HuoQiXi,
    DiQiXi,
    JinQiXi,
    FengQiXi,
    GuangQiXi,
}

public enum ShopItemType
{
    Null,
    Coin,
    Jewel,
    Power,
    DoubleCoin,
}

public enum UIBoxType
{
    Null,
    ShopBox,
    ModelBox,
    LevelInfoBox,
    QuitGameBox,
    OneKeyFullLevelBox,
}

public enum EventLayer
{
    UI,
    Dialog,
    SecondDialog,
    ThirdDialog,
}

public enum PayType
{
    Shop,
    AoteFamily,
    OneKeyToFullLevel,
    KuiZengGiftBag,
    MiZangGiftBag,
}

/// <summary>
/// The value is the row id in PayData.
/// </summary>
public enum PayItemType
{
    Shop = 1,
    OneKeyToFullLevel,
    KuiZheng,
    FreeKuiZheng,
    MiZhang,
}

public enum PlatformItemType
{
    Null,
    DianXin,
}

public enum ChannelType
{
    Null,
    BaiDu,
}
