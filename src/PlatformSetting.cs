using PayBuild;

/// <summary>
/// The build's platform settings, held as fields.
/// </summary>
public class PlatformSetting : SingletonBase<PlatformSetting>
{
    public static bool isSpecialVersion = false;

    public PlatformItemType PlatformType = PlatformItemType.Null;

    public ChannelType ChannelType = ChannelType.Null;

    /// <summary>
    /// The BaiDu channel's SDK owns leaving the game.
    /// </summary>
    public void BaiDuExitGame()
    {
        PayBuildPayManage.Instance.Exit();
    }
}
