/*
 * Spawns a tip from the supplied pool 0.1 s after PlayParticle, shows the stored type and count at
 * offset (0, 120, 0), then after another 1.3 s recycles this object through TipPoolManager.
 */
using UnityEngine;
using System.Collections;

public class ItemParticle : MonoBehaviour
{
    private Transform TipTran;
    private PathologicalGames.SpawnPool TipObjPool;

    // 元素类型
    private TipType tipType;

    // 元素数量
    private int ItemNum;

    public void PlayParticle(TipType type, int num,PathologicalGames.SpawnPool tipsPool)
    {
        this.tipType = type;
        this.ItemNum = num;
        this.TipObjPool = tipsPool;

        StartCoroutine(DelayEffect());
    }

    IEnumerator DelayEffect()
    {
        yield return new WaitForSeconds(0.1f);

        TipTran = TipObjPool.Spawn("TipItem");
        TipTran.GetComponent<TipItemData>().Show(tipType, ItemNum, new Vector3(0, 120, 0));

        yield return new WaitForSeconds(1.3f);
        TipPoolManager.Instance.Recycle(transform);
    }
}
