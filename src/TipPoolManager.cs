using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Hands out and takes back the HUD's tips from the TipPool: the special-event banner, the charge
/// particles flying to the energy meter, the reward tips.
/// </summary>
public class TipPoolManager : MonoSingletonBase<TipPoolManager>
{
	public enum CNParticleType
	{
		Blue,
	}

	private SpawnPool tipObjPool;
	private List<Transform> chongNengList = new List<Transform>();

	public SpawnPool TipObjPool
	{
		get
		{
			if (tipObjPool == null)
			{
				tipObjPool = PoolManager.Pools["TipPool"];
			}
			return tipObjPool;
		}
	}

	public void ShowSpecialEventsText(ItemType type)
	{
		TipObjPool.Spawn("SpecialEventsItem").GetComponent<SpecialEventsItem>().ShowText(type);
	}

	/// <summary>
	/// The particle's material is named after its colour; there is no art here.
	/// </summary>
	public void SpawnChongNeng(CNParticleType type)
	{
		Transform chongNeng = TipObjPool.Spawn("TipsChongNeng");
		chongNengList.Add(chongNeng);
		chongNeng.GetComponent<TipsChongNeng>().PlayParticle(new Material { name = type.ToString() });
	}

	public void RemoveChongNengInList(Transform chongNeng)
	{
		chongNengList.Remove(chongNeng);
	}

	public void Recycle(Transform tip)
	{
		TipObjPool.Despawn(tip);
	}
}
