/*
 * Builds a six-slot shop panel and slides it on and off screen. Init loads the item prefab,
 * instantiates six items into a three-by-two grid and fills each one from ShopData and PayData by
 * slot number 1 to 6. Show activates the panel, raises the event layer, fades in the black
 * backdrop and drops the panel in from above. Hide, reached from the close and back handlers,
 * fades the backdrop and slides the panel downward, deactivating it when that tween completes.
 * playTime is shared, and each backdrop call reads it before the following animation overwrites
 * it.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class GameShopBox : MonoBehaviour
{
    /// <summary>
    /// Assigned in Init rather than Awake, so it stays null until Init has run.
    /// </summary>
    public static GameShopBox Instance;
    public Transform ItemContainerTran;

    public EasyFontTextMesh HintText;

   [HideInInspector]
    public UIBoxType BackType;

    private Object ShopItemObj;
    private Transform ShopItemTran;
    private ShopItem ShopItemScript;
    private int itemIndex;

    /// <summary>
    /// Entry starts at this offset, 800 above, and QuitAnim tweens to its negation, so the panel
    /// comes in from the top and leaves toward the bottom.
    /// </summary>
    private Vector3 hidePos = new Vector3(0f, 800f, 0f);
    private float playTime = 0.4f;

    public void Init()
    {
        Instance = this;
        // The prefab is loaded once and reused by later Init calls on the same component.
        if (ShopItemObj == null)
        {                  
            ShopItemObj = Resources.Load("UIScene/GameShopItem");
        }

        for (int i = 1; i <= 6; i++)
        {
            ShopItemTran = ((GameObject)Instantiate(ShopItemObj)).transform;
            ShopItemTran.parent = ItemContainerTran;
            ShopItemTran.name = "Item" + i;
            // Slots 1 to 3 form the top row at y 68 and slots 4 to 6 the bottom row at y -159; x
            // is (i-2)*131 or (i-5)*131, giving -131, 0 and 131 in each row.
            if (i < 4)
            {
                ShopItemTran.localPosition = new Vector3((i - 2) * 131, 68, 0);
            }
            else
            {
                ShopItemTran.localPosition = new Vector3((i - 5) * 131, -159, 0);
            }

            ShopItemScript = ShopItemTran.GetComponent<ShopItem>();
            ShopItemScript.ItemId = i;
            ShopItemScript.SetBuyType(ShopData.Instance.GetBuyType(i));
            ShopItemScript.SetGiftType(ShopData.Instance.GetGiftType(i));
            ShopItemScript.SetNumberText(ShopData.Instance.GetBuyCount(i), ShopData.Instance.GetGiftCount(i), ShopData.Instance.GetBuyIconName(i), ShopData.Instance.GetGiftIconName(i));
            ShopItemScript.SetDiscountText(ShopData.Instance.GetDiscountText(i));

            // Only slots 1 and 6 depend on the platform; on DianXin their button shows a fixed 20
            // instead of the ShopData cost.
            if (i == 1 || i == 6)
            {
                if (PlatformSetting.Instance.PlatformType == PlatformItemType.DianXin)
                {
                    // 如果是电信平台的话
                    ShopItemScript.SetBuyButtonText(20);
                }
                else
                {
                    ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
                }
            }
            else
            {
                ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
            }

            ShopItemScript.SetIconSprite(ShopData.Instance.GetIconSpriteName(i));
            // The pay code is found in two steps: the slot maps to a pay data ID in ShopData, and
            // PayData maps that ID to the code.
            ShopItemScript.SetPayCodeIndex(PayData.Instance.GetPayCode(ShopData.Instance.GetPayDataID(i)));
        }

        BackType = UIBoxType.ShopBox;

        HintText.text = PayData.Instance.GetPayTips(PayItemType.Shop);
    }

    public void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    public void Hide()
    {
    	GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ModelBox;
		     BlackBGControl.Instance.HideBlackBG(playTime, null);
		     QuitAnim();
    }

    public void BackOnClick()
    {
        Hide();
    }

    public void Show()
    {
    	// While the shop is showing, the back-click manager treats it as the current box; Hide
    	// sets it back to ModelBox.
    	GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ShopBox;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);
		     gameObject.SetActive(true);
		     // playTime here is whatever the previous enter or exit animation left, 0.4 before any
		     // has run.
		     BlackBGControl.Instance.ShowBlackBG(80, playTime, 0.5f, EventLayer.ThirdDialog);
		     EnterAnim();

        //商店界面时播放奥特曼台词
        AudioManger.Instance.StopSound(AudioManger.SoundName.AotemanModelBox);
        AudioManger.Instance.StopSound(AudioManger.SoundName.AotemanSaySix);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.AotemanSaySix);
    }

    #region 界面动画
    /// <summary>
    /// Records where back navigation returns to; any type other than ShopBox is also stored as
    /// preBoxType on the shopBox held by UIController.
    /// </summary>
    public void SetBackType(UIBoxType backType)
    {
        BackType = backType;
        if (backType != UIBoxType.ShopBox)
        {
            UIController.Instance.shopBox.preBoxType = backType;
        }
    }

    private void EnterAnim()
    {
        // Snapping to hidePos first makes every entry start from the same place even if an earlier
        // tween was interrupted.
        transform.localPosition = hidePos;
        // High quality uses a 0.5 s elastic ease, otherwise a 0.3 s back ease; Hide later reads
        // this value for the backdrop fade.
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("position", Vector3.zero)
                          .Ease(EaseType.EaseOutElastic, 0.001f));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("position", Vector3.zero)
                          .Ease(EaseType.EaseInOutBack));
        }
    }

    /// <summary>
    /// Runs as the OnComplete of the exit tween, so the panel stays active until it has finished
    /// sliding away.
    /// </summary>
    private void HideCall()
    {
        gameObject.SetActive(false);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);
    }

    private void QuitAnim()
	{
	    	playTime = 0.3f;
        	HOTween.To(transform, playTime, new TweenParms().Prop("position", -hidePos)
                      	.Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
	}
    #endregion
}
