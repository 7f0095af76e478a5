/*
 * Shows a purchase confirmation dialog for a shop item and later dismisses it. Show fills the
 * texts and icon through ShopData, PayJsonData and PayData. It then places the box using the
 * item's local position and animates it in, with a scale pop on high quality and a slide on low
 * quality. It also moves input to a dialog layer and shows a black background, with different
 * layers for PlayGameScene and other scenes. Hide slides the box away, restores the lower layers
 * and deactivates the object when the tween ends.
 */
using UnityEngine;
using Holoville.HOTween;

public class SureBox : MonoBehaviour {
    /// <summary>
    /// UI组件
    /// </summary>
    public EasyFontTextMesh TitleText;
    public EasyFontTextMesh DescText;
    public EasyFontTextMesh Present;
    public EasyFontTextMesh PayBtText;

    public tk2dSprite GiftType;
    public tk2dTextMesh GiftCount;

    ShopItemType buyType;
    /// <summary>
    /// Set by each Show and read by InitSureBox to decide whether the count text is shown.
    /// </summary>
    ShopItemType shopItemType;

    /// <summary>
    /// Overwritten by every Show and Hide and also passed to ShowBlackBG, so the background call
    /// gets the same duration as the box tween.
    /// </summary>
    float playTime = 0.4f;
    Vector3 hidePos = new Vector3(0, 1000, 0);
    public void Show(int itemId, Vector3 itemPos, ShopItemType itemType )
    {
        shopItemType = itemType;
        InitSureBox(itemId); //设置数值

        // Example: itemPos (200, -100) gives hidePos (-200, 1100, 0) and a final position of
        // (-200, 100, 0). On low quality the box slides down from 1000 units above that final
        // spot.
        hidePos = new Vector3(-itemPos.x, -itemPos.y + 1000, 0);
        transform.localPosition = hidePos;
        gameObject.SetActive(true);

        // Stops any running Show or Hide tween on this transform so two tweens do not fight over
        // it.
        HOTween.Kill(transform);
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            transform.localScale = Vector3.zero;
            transform.localPosition = new Vector3(-itemPos.x, -itemPos.y, 0);
            HOTween.To(transform, playTime, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", new Vector3(-itemPos.x, -itemPos.y, 0)).Ease(EaseType.EaseOutBack));
        }

        // In PlayGameScene the game-specific layer controller is used. Other scenes set both the
        // event layer and the dialog camera layer.
        if (Application.loadedLevelName.CompareTo("PlayGameScene") == 0)
        {
            GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ForthDialog);
            BlackBGControl.Instance.ShowBlackBG(99, playTime, 0.5f, EventLayer.ThirdDialog);//设置黑色背景
        }
        else
        {
            EventLayerController.Instance.SetEventLayer(EventLayer.SecondDialog);
            DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.SecondDialog);
            BlackBGControl.Instance.ShowBlackBG(59, playTime, 0.5f, EventLayer.SecondDialog);//设置黑色背景
        }
    }
    
    public void Hide()
    {
        playTime = 0.3f;
        HOTween.Kill(transform);
        // The tween targets the negated hidePos. With the example above, that is (200, -1100, 0).
        // HideCall deactivates the box only after the tween completes.
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));//要改的属性和要改的值域

        if (Application.loadedLevelName.CompareTo("PlayGameScene") == 0)
        {
            GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);
            BlackBGControl.Instance.ShowBlackBG(80, playTime, 0.5f, EventLayer.ThirdDialog);//设置黑色背景
        }
        else
        {
            EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
            DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
            BlackBGControl.Instance.ShowBlackBG(50, playTime, 0.5f, EventLayer.UI);//设置黑色背景
        }
    }

    void HideCall()
    {
        gameObject.SetActive( false );
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitSureBox( int itemId )
    {
        TitleText.text = ShopData.Instance.GetName(itemId); //商品名

        string payBtName;
        // The button label comes from the global JSON settings keyed by cost when that switch is
        // on, otherwise from PayData by the item's pay id.
        if (PayJsonData.Instance.GetIsJsonCtrlBt()) //全局控制
        {
            payBtName = PayJsonData.Instance.GetButtonText(PayType.Shop , ShopData.Instance.GetCost(itemId));
        }
        else
        {
            payBtName = PayData.Instance.GetPayBtName(ShopData.Instance.GetPayDataID(itemId));
        }
        string hintText = PayJsonData.Instance.GetHintText(PayType.Shop);

        // When on, the description is the quoted button label followed by the hint. Otherwise it
        // is the hint alone.
        if (PayJsonData.Instance.GetHintTextDependOnBt()) //激活描述跟着全局走
        {
            DescText.text = "\"" + payBtName + "\"" + hintText;
        }
        else
        {
            DescText.text = hintText;
        }
        PayBtText.text = payBtName;

        string giftText = ShopData.Instance.GetDiscountText(itemId); //折扣字符
        // "0" means no discount and is shown as empty text.
        if (giftText.CompareTo("0") == 0)
        {
            giftText = string.Empty;
        }else if (itemId == 2 )
        {
            giftText += "体力";
        }
        Present.text = giftText;

        GiftType.SetSprite( ShopData.Instance.GetIconSpriteName(itemId));
        // DoubleCoin has no count to show, so the count is hidden and Present is moved to (0, -43,
        // 0). No shown branch moves Present back.
        if (shopItemType != ShopItemType.DoubleCoin)
        {
            GiftCount.gameObject.SetActive(true);
            GiftCount.text = ShopData.Instance.GetBuyCount(itemId);
        }
        else
        {
            GiftCount.gameObject.SetActive(false);
            Present.transform.localPosition = new Vector3(0, -43, 0);
        }
    }

    private void CloseButtonOnClick()
    {
        Hide();
    }
}
