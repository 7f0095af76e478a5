/*
 * A currency bar that shows the player's coin and jewel counts. It slides in from above when shown
 * and forwards its back button to a handler supplied by the caller. It subscribes to PlayerData
 * change events in OnEnable and unsubscribes in OnDisable, so counts animate only while the bar is
 * active. The add buttons open either the gift box or the shop, depending on
 * PlayerData.GetGiftPayType.
 */
using UnityEngine;
using Holoville.HOTween;

public class MoneyBox : MonoBehaviour
{
    public delegate void BackOnClickHandler();
    /// <summary>
    /// Set by Show and cleared by Hide. While it is null, a back click only plays the click sound.
    /// </summary>
    BackOnClickHandler BackOnClickEvent;

    public EasyFontTextMesh goldenCount;
    public EasyFontTextMesh jewelCount;

    [HideInInspector]
    public int goldenNum;  //用于改变金币时一个过渡
    [HideInInspector]
    public int jewelNum;  //用于改变赏金时一个过渡

    private float playTime = 0.5f;

    public void Show(BackOnClickHandler backOnClick)
    {
        BackOnClickEvent = backOnClick;

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
            transform.localPosition = new Vector3(0, 0, 0);
        }

        // Each Show restarts the bar at y 120 and tweens it to the origin. High quality uses 0.5 s
        // with an elastic ease; otherwise it uses 0.3 s with the default ease.
        transform.localPosition = new Vector3(0, 120.0f, 0);

        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition",
                       new Vector3(0, 0, 0)).Ease(EaseType.EaseOutElastic));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition",
                       new Vector3(0, 0, 0)));
        }
    }

    public void Hide()
    {
        // The handler is cleared even when the bar is already inactive.
        BackOnClickEvent = null;

        if (!this.gameObject.activeInHierarchy)
            return;

        this.gameObject.SetActive(false);
    }

    void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        if (BackOnClickEvent != null)
        {
            BackOnClickEvent();
        }
    }

    void AddGoldenOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        if (PlayerData.Instance.GetGiftPayType())
        {
            GiftBox.Instance.Show(PlayerData.ItemType.Coin,false);
        }
        else
        {
            UIController.Instance.Show(UIBoxType.ShopBox);
        }
    }

    void AddJewelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        if (PlayerData.Instance.GetGiftPayType())
        {
            GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
        }
        else
        {
            UIController.Instance.Show(UIBoxType.ShopBox);
        }
    }

    void OnEnable()
    {
        // The labels are refreshed here because changes made while the bar was disabled were never
        // received.
        goldenCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin).ToString();
        jewelCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString();

        PlayerData.Instance.CoinChangeEvent += ChangeGolden;
        PlayerData.Instance.JewelChangeEvent += ChangeJewel;
    }

    void OnDisable()
    {
        PlayerData.Instance.CoinChangeEvent -= ChangeGolden;
        PlayerData.Instance.JewelChangeEvent -= ChangeJewel;
    }

    //金币变化时产生滚动效果
    void ChangeGolden(int golden)
    {
        // The start value is parsed from the label, so an update during a running tween continues
        // from the number on screen. If the value is unchanged, no tween starts.
        goldenNum = int.Parse(goldenCount.text);

        if (goldenNum == golden)
            return;

        // Tweens over 1 s, and each update writes the current value into the label.
        HOTween.To(this, 1.0f, new TweenParms().Prop("goldenNum", golden).OnUpdate(ChangeGoldenAnim));
    }
    void ChangeGoldenAnim()
    {
        goldenCount.text = goldenNum.ToString();
    }

    //赏金变化时产生滚动效果
    void ChangeJewel(int jewel)
    {
        // Same scheme as ChangeGolden, applied to jewels.
        jewelNum = int.Parse(jewelCount.text);
        if (jewelNum == jewel)
            return;
        HOTween.To(this, 1.0f, new TweenParms().Prop("jewelNum", jewel).OnUpdate(ChangeJewelAnim));
    }

    void ChangeJewelAnim()
    {
        jewelCount.text = jewelNum.ToString();
    }
}
