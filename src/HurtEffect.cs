using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Pulses a red overlay three times to signal that the player took damage.
/// </summary>
public class HurtEffect : MonoBehaviour {
    public static HurtEffect Instance;

    public tk2dSprite leftSprite;

    void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        leftSprite.gameObject.SetActive(true);
        // Starting by string means StopCoroutine("IEHurtEffect") can cancel it; repeated calls run
        // overlapping pulses.
        StartCoroutine("IEHurtEffect");
    }

    IEnumerator IEHurtEffect()
    {
        ShowHurtEffect();
        yield return new WaitForSeconds(0.3f);

        HideHurtEffect();
        yield return new WaitForSeconds(0.5f);
        ShowHurtEffect();
        yield return new WaitForSeconds(0.3f);

        HideHurtEffect();
        yield return new WaitForSeconds(0.5f);
        ShowHurtEffect();
        yield return new WaitForSeconds(0.3f);

        HideHurtEffect();
    }

    void ShowHurtEffect()
    {
        // The fade-in shows the sprite again and reaches alpha 0.25.
        leftSprite.gameObject.SetActive(true);
        HOTween.To(leftSprite, 0.3f, new TweenParms().Prop("color", new Color(1f, 0, 0, 0.25f)));
    }

    void HideHurtEffect()
    {
        // Each fade-out deactivates the sprite on completion, so between pulses it is hidden until
        // the next fade-in shows it.
        HOTween.To(leftSprite, 0.3f, new TweenParms().Prop("color", new Color(1f, 0, 0, 0f)).OnComplete(Hide));
    }

    void Hide()
    {
        leftSprite.gameObject.SetActive(false);
    }
}
