/*
 * Abstract base for pooled track items. Subclasses supply pickup, animation, init and reset
 * behaviour, while the absorb and must-kill hooks do nothing unless overridden.
 */
using UnityEngine;


public abstract class ItemBase : MonoBehaviour
{

    [HideInInspector]
    public bool isUseAbsorbing;

    public ItemType itemType;

    [HideInInspector]
    public bool IsHurtPlayer;

    public abstract void GetItem();


    public abstract void PlayItemAnimation();

    public abstract void Init();

    public abstract void Reset();

    public virtual void UseAbsorbAnim(Transform target)
    {

    }

    public virtual void MustKillEffect(PlayerController.MustKillKind mustKind)
    {

    }

}
