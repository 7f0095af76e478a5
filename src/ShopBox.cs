/// <summary>
/// The menu's shop: drives the one shop window, GameShopBox, and gives the menu back to the box
/// it was opened from (preBoxType).
/// </summary>
public class ShopBox : UIBoxBase
{
    public UIBoxType preBoxType = UIBoxType.Null;

    public override void Init()
    {
    }

    public override void Show()
    {
        GameShopBox.Instance.Show();
    }

    public override void Hide()
    {
        GameShopBox.Instance.Hide();
        UIController.Instance.curBoxType = preBoxType;
    }

    public override void Back()
    {
        Hide();
    }
}
