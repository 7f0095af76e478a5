using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Places a short collect effect (a pooled UI item) at a HUD position, then takes it back.
/// </summary>
public class CollectEffectManager : MonoSingletonBase<CollectEffectManager>
{
	private float effectTime = 0.5f;

	public void Place(string effectName, Vector3 pos)
	{
		Transform effect = PoolManager.Pools["ItemPool"].Spawn(effectName, transform);
		effect.localPosition = pos;
		StartCoroutine(Recycle(effect));
	}

	IEnumerator Recycle(Transform effect)
	{
		yield return new WaitForSeconds(effectTime);
		PoolManager.Pools["ItemPool"].Despawn(effect);
	}
}
