using UnityEngine;

/// <summary>
/// The shield button's window. An owned shield is used at once; with none, the run pauses and
/// the window offers one for BuySkillData skill 3's price, short money opening the gift box.
/// A bought shield starts through PlayerUI's shield count handler.
/// </summary>
public class ProtectShieldBox : MonoBehaviour
{
	public static ProtectShieldBox Instance;

	public EasyFontTextMesh costText;

	private readonly int shieldSkillId = 3;

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		if (PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield) > 0)
		{
			PlayerController.Instance.ShowProtectShield(GameData.ProtectShieldTime * GameData.Instance.ProtectShieldTimeAddPercent);
			return;
		}
		GameData.Instance.IsPause = true;
		costText.text = BuySkillData.Instance.GetCost(shieldSkillId);
		gameObject.SetActive(true);
	}

	void BuyOnClick()
	{
		int cost = int.Parse(BuySkillData.Instance.GetCost(shieldSkillId));
		string buyType = BuySkillData.Instance.GetBuyType(shieldSkillId);
		if (PlayerData.Instance.GetItemNum(buyType) < cost)
		{
			GiftBox.Instance.Show((PlayerData.ItemType)System.Enum.Parse(typeof(PlayerData.ItemType), buyType), false);
			return;
		}
		PlayerData.Instance.ReduceItemNum(buyType, cost);
		Hide();
		PlayerData.Instance.AddItemNum(PlayerData.ItemType.ProtectShield, 1);
	}

	void CloseOnClick()
	{
		Hide();
	}

	void Hide()
	{
		gameObject.SetActive(false);
		GameData.Instance.IsPause = false;
	}
}
