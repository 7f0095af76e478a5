using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Base of the pickups: hidden once taken, shown again when the pool hands them out anew. A
/// magnet pulls a pickup to the player and takes it on arrival.
/// </summary>
public abstract class PropsBase : ItemBase
{
    private float absorbTime = 0.3f;

    public override void Init()
    {
        isUseAbsorbing = false;
        IsHurtPlayer = false;
    }

    public override void PlayItemAnimation()
    {
    }

    public override void Reset()
    {
        HOTween.Kill(transform);
        isUseAbsorbing = false;
    }

    public void HideObj()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Follows the target as its child, so ArrowEffect sees it as taken.
    /// </summary>
    public override void UseAbsorbAnim(Transform target)
    {
        isUseAbsorbing = true;
        transform.parent = target;
        HOTween.To(transform, absorbTime, new TweenParms().Prop("localPosition", Vector3.zero).OnComplete(GetItem));
    }
}
