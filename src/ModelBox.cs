using UnityEngine;

/// <summary>
/// The menu's hero box: ModelInfo for the selected hero with the money bar above it, the upgrade
/// part in its place when the hero is upgraded, and the family pack button (aoteJiazhu) while some
/// heroes are not owned yet.
/// </summary>
public class ModelBox : UIBoxBase
{
    public static ModelBox Instance;

    public ModelInfo modelInfo;
    public UpgradePart upgradePart;
    public MoneyBox moneyBox;
    public Transform aoteJiazhu;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        ShowModelInfo();
        moneyBox.Show(Back);
        aoteJiazhu.gameObject.SetActive((ModelData.Instance.GetDataRow() / 5) > PlayerData.Instance.GetModelState().Length
            && PayJsonData.Instance.GetIsActivedState(PayType.AoteFamily));
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
        UIController.Instance.Hide(UIBoxType.ModelBox);
    }

    /// <summary>
    /// From the upgrade part back to the hero's info, else the box closes.
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (upgradePart.gameObject.activeSelf)
        {
            ShowModelInfo();
            return;
        }
        Hide();
    }

    private void ShowModelInfo()
    {
        upgradePart.gameObject.SetActive(false);
        modelInfo.gameObject.SetActive(true);
        modelInfo.Init(PlayerData.Instance.GetSelectedModel());
    }

    public void ChangeToUpgradePart()
    {
        modelInfo.gameObject.SetActive(false);
        upgradePart.gameObject.SetActive(true);
    }
}
