using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Base of what hurts the player. Running into it takes one heart and flashes HurtEffect; the
/// last heart ends the run. A guarded player knocks it away instead, which plays HitScreenEffect,
/// charges the energy bar with its tip, and drops one of the level's drops.
/// </summary>
public class ObstacleBase : ItemBase
{
    /// <summary>
    /// The drop of a LevelData Diaoluo entry's sprite.
    /// </summary>
    private static readonly Dictionary<string, ItemDropType> dropTypes = new Dictionary<string, ItemDropType>
    {
        { "golden", ItemDropType.Coin },
        { "jewel_1", ItemDropType.Jewel },
        { "protect_shield", ItemDropType.ProtectShield },
        { "aircraft", ItemDropType.Aircraft },
        { "multiple_coin", ItemDropType.MultipleCoin },
        { "must_kill", ItemDropType.MustKill },
        { "magnet", ItemDropType.Magnet },
        { "huo_qi_xi", ItemDropType.HuoQiXi },
        { "di_qi_xi", ItemDropType.DiQiXi },
        { "jin_qi_xi", ItemDropType.JinQiXi },
        { "feng_qi_xi", ItemDropType.FengQiXi },
        { "guang_qi_xi", ItemDropType.GuangQiXi },
    };

    public override void Init()
    {
        IsHurtPlayer = true;
    }

    public override void GetItem()
    {
        GameData gameData = GameData.Instance;
        if (!IsHurtPlayer || gameData.IsDead)
        {
            return;
        }
        IsHurtPlayer = false;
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
        IsHurtPlayer = false;
        Vector3 flyPos = transform.position - PlayerController.Instance.transform.position;
        HOTween.To(transform, 0.5f, new TweenParms().Prop("localPosition", transform.localPosition + new Vector3(flyPos.x >= 0 ? 10 : -10, 10, 30)));
        HitScreenEffect.Instance.ShowHitEffect(flyPos);
        GameData.Instance.CurEnergyNum += GameData.EnergyPerKill;
        Transform particle = TipPoolManager.Instance.TipObjPool.Spawn("ItemParticle");
        particle.position = transform.position;
        particle.GetComponent<ItemParticle>().PlayParticle(TipType.Power, (int)GameData.EnergyPerKill, TipPoolManager.Instance.TipObjPool);
        Drop();
    }

    /// <summary>
    /// One entry of the level's Diaoluo list drops here: its UI copy flies to the player's plane,
    /// is counted and goes back to the pool.
    /// </summary>
    private void Drop()
    {
        string[] diaoluoArr = LevelData.Instance.GetLevelDiaoluoStr(PlayerData.Instance.GetSelectedLevel()).Split('|');
        ItemDropType type = dropTypes[diaoluoArr[Random.Range(0, diaoluoArr.Length)].Split('=')[2]];
        Transform drop = ItemDrop.Instance.PlaceItem(type, transform.position);
        HOTween.To(drop, 0.5f, new TweenParms().Prop("localPosition", ItemDrop.Instance.playerPlanePos).OnComplete(() =>
        {
            ItemDrop.Instance.CalculateDrop(type);
            ItemDrop.Instance.itemPool.Despawn(drop);
        }));
    }
}
