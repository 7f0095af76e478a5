/*
 * A confirmation dialog for the one-key full-level purchase. ShowSecondSure fills in the name and
 * icon, scales the dialog in, switches to the dialog event layer behind a black backdrop, and
 * builds the button and hint texts from PayJsonData or PayData. HideSecondSure slides the dialog
 * down, restores ModelBox as the current box and the UI event layer, and deactivates the dialog in
 * HideCall once the tween finishes. Instance is set only by Init.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class OneKeyFullLevelBox : MonoBehaviour
{
    public static OneKeyFullLevelBox Instance;

    public tk2dSprite IconSprite;

    public EasyFontTextMesh NameText;
    public EasyFontTextMesh HintText;
    public EasyFontTextMesh PayBtText;

    public tk2dSprite CloseBtSprite;

    private float playTime = 0.4f;
    /// <summary>
    /// The hide tween moves to -hidePos, which is y -1000, below the screen.
    /// </summary>
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// 展开框显示
    /// </summary>
    public void ShowSecondSure(int modelId)
    {
        NameText.text = ModelData.Instance.GetName(modelId);
        IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));

        // Resets the position, since a previous hide left the dialog at y -1000.
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);

        UIController.Instance.curBoxType = UIBoxType.OneKeyFullLevelBox;
        // Stops any hide tween still running, so its HideCall cannot deactivate the dialog that
        // has just been shown.
        HOTween.Kill(transform);

        if (QualitySetting.IsHighQuality)
        {
            transform.localScale = new Vector3(0, 0, 0);
            HOTween.To(transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
        }
        else
        {
            transform.localScale = new Vector3(0, 0, 0);
            HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        }

        EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);
        BlackBGControl.Instance.ShowBlackBG(59, 0.0f, 0.5f, EventLayer.UI);

        float closeBtScale = PayJsonData.Instance.GetCloseBtScale(PayType.AoteFamily);
        CloseBtSprite.scale = new Vector3(closeBtScale, closeBtScale, closeBtScale);

        string buttonText;
        string hintText;
        // The button text either comes from the JSON template filled in with the cost, or from
        // PayData's button name.
        if (PayJsonData.Instance.GetIsJsonCtrlBt())
        {
            buttonText = PayJsonData.Instance.GetButtonText(PayType.OneKeyToFullLevel, 
                    PayData.Instance.GetCost(PayItemType.OneKeyToFullLevel));
        }
        else
        {
            buttonText = PayData.Instance.GetPayBtName(PayItemType.OneKeyToFullLevel);
        }

        hintText = PayJsonData.Instance.GetHintText(PayType.OneKeyToFullLevel);

        // When the hint depends on the button, the quoted button text is put in front of it. For
        // example, button "Buy" with hint "x" gives "\"Buy\"x".
        if (PayJsonData.Instance.GetHintTextDependOnBt())
        {
            HintText.text = "\"" + buttonText + "\"" + hintText;
        }
        else
        {
            HintText.text = hintText;
        }

        PayBtText.text = buttonText;
    }

    /// <summary>
    /// 展开框收起
    /// </summary>
    public void HideSecondSure()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);

        playTime = 0.3f;
        UIController.Instance.curBoxType = UIBoxType.ModelBox;
        HOTween.Kill(transform);
        // Slides to (0, -1000, 0) over 0.3 s, then HideCall deactivates the object.
        HOTween.To(transform, playTime,
            new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));

        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        BlackBGControl.Instance.HideBlackBG(0.0f);
    }

    void HideCall()
    {
        this.gameObject.SetActive(false);
    }
}
