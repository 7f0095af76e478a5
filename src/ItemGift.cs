/*
 * When the player enters this trigger, it plays a blink sound and returns itself to the item pool.
 * It then opens the pay box and pauses the game.
 */
using UnityEngine;
using PathologicalGames;

public class ItemGift : MonoBehaviour
{
    SpawnPool itemPool;
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Blink);
            if (itemPool == null)
                itemPool = PoolManager.Pools["ItemPool"];
            itemPool.Despawn(transform);
            GamePayBox.Instance.Show(true);
            GameData.Instance.IsPause = true;

        }
    }
}
