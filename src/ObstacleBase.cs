using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Base of what hurts the player. Running into it takes one heart and flashes HurtEffect; the
/// last heart ends the run. A guarded player knocks it away instead, which plays HitScreenEffect
/// and charges the energy bar.
/// </summary>
public class ObstacleBase : ItemBase
{
    public override void Init()
    {
        IsHertPlayer = true;
    }

    public override void GetItem()
    {
        GameData gameData = MonoSingletonBase<GameData>.Instance;
        if (!IsHertPlayer || gameData.IsDead)
        {
            return;
        }
        IsHertPlayer = false;
        gameData.PlayerHP -= 1;
        HurtEffect.Instance.Show();
        if (gameData.PlayerHP <= 0)
        {
            gameData.Dead();
        }
    }

    public override void PlayItemAnimation()
    {
    }

    public override void Reset()
    {
        HOTween.Kill(transform);
    }

    public override void MustKillEffect(PlayerController.MustKillKind mustKind)
    {
        IsHertPlayer = false;
        Vector3 flyPos = transform.position - PlayerController.Instance.transform.position;
        HOTween.To(transform, 0.5f, new TweenParms().Prop("localPosition", transform.localPosition + new Vector3(flyPos.x >= 0 ? 10 : -10, 10, 30)));
        HitScreenEffect.Instance.ShowHitEffect(flyPos);
        MonoSingletonBase<GameData>.Instance.CurEnergyNum += GameData.EnergyPerKill;
    }
}
