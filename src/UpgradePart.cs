using PayBuild;

/// <summary>
/// The menu's upgrade part: GameUpgradePart's upgrade logic, confirming the one-key full level in
/// the menu's OneKeyFullLevelBox.
/// </summary>
public class UpgradePart : GameUpgradePart
{
    public OneKeyFullLevelBox oneKeyFullLevelBox;

    private int modelKind;

    public new void Init(int id)
    {
        modelKind = IDTool.GetModelKind(id);
        base.Init(id);
    }

    /// <summary>
    /// The owned model of the kind shown, which goes up with each upgrade.
    /// </summary>
    private int GetModelId()
    {
        return PlayerData.Instance.GetOwnedModel(modelKind);
    }

    private void UpgradeToFullLevelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        oneKeyFullLevelBox.ShowSecondSure(GetModelId());
    }

    private void SecondSureOnClick()
    {
        PayBuildPayManage.Instance.Pay(PayData.Instance.GetPayCode(PayItemType.OneKeyToFullLevel), UpgradeToFullLevelCallBack);
    }

    private void SecondSureCloseOnClick()
    {
        oneKeyFullLevelBox.HideSecondSure();
    }

    private void UpgradeToFullLevelCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            oneKeyFullLevelBox.HideSecondSure();
            UpgradeToFullLevel();
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.OneKeyFullLevel_aoteman,
                new string[] { "奥特曼一键满级情况", ModelData.Instance.GetName(GetModelId()) + "_" + GetModelId() });
        }
    }
}
