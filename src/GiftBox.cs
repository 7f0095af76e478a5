using UnityEngine;
using PayBuild;

/// <summary>
/// The gift pack offered when coins or jewels run short: GiftData pack 1 for coins, 2 for
/// jewels, bought through billing. Opened from the props bar it hands the result to
/// PlayerUI.BuyPropsCallBack when it closes, so the paused run goes on.
/// </summary>
public class GiftBox : MonoBehaviour
{
	public static GiftBox Instance;

	public EasyFontTextMesh NameText;
	public EasyFontTextMesh DescText;
	public EasyFontTextMesh PayBtText;
	public tk2dTextMesh CountText;
	public tk2dSprite IconSprite;

	private int giftId;
	private PlayerData.ItemType giftType;
	private bool isFromPropsBar;

	public void Init()
	{
		Instance = this;
	}

	public void Show(PlayerData.ItemType type, bool fromPropsBar)
	{
		giftType = type;
		isFromPropsBar = fromPropsBar;
		giftId = type == PlayerData.ItemType.Coin ? 1 : 2;

		NameText.text = GiftData.Instance.GetName(giftId);
		DescText.text = GiftData.Instance.GetDesc(giftId);
		IconSprite.SetSprite(GiftData.Instance.GetIconName(giftId));
		CountText.text = "X" + GiftData.Instance.GetCount(giftId);
		if (PayJsonData.Instance.GetIsJsonCtrlBt())
		{
			PayBtText.text = PayJsonData.Instance.GetButtonText(PayType.Shop, GiftData.Instance.GetCost(giftId));
		}
		else
		{
			PayBtText.text = PayData.Instance.GetPayBtName(GiftData.Instance.GetPayDataID(giftId));
		}

		gameObject.SetActive(true);
		BlackBGControl.Instance.ShowBlackBG(70, 0.3f, 0.5f, EventLayer.ThirdDialog);
	}

	void BuyOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		PayBuildPayManage.Instance.Pay(PayData.Instance.GetPayCode(GiftData.Instance.GetPayDataID(giftId)), PayCallBack);
	}

	void PayCallBack(string result)
	{
		if (result.CompareTo("Success") == 0)
		{
			PlayerData.Instance.AddItemNum(giftType, GiftData.Instance.GetCount(giftId));
			Hide(result);
		}
		else
		{
			Debug.Log("Buy Gift Fail");
		}
	}

	void CloseOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide("Close");
	}

	void Hide(string result)
	{
		gameObject.SetActive(false);
		BlackBGControl.Instance.HideBlackBG(0.3f, null);
		if (isFromPropsBar)
		{
			PlayerUI.Instance.BuyPropsCallBack(result);
		}
	}
}
