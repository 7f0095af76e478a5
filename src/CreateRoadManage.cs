using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Lays the road: pieces of EachRoadLength from the RoadPool, end to end along z, and takes back
/// the ones the player has left behind.
/// </summary>
public class CreateRoadManage : MonoSingletonBase<CreateRoadManage>
{
	public const float EachRoadLength = 40;

	private SpawnPool roadPool;
	private Vector3 nextRoadPos = Vector3.zero;
	private List<Transform> roadList = new List<Transform>();

	/// <summary>
	/// Lays enough pieces of the type to cover the length and returns how many; the start road is
	/// laid from z 0.
	/// </summary>
	public int CreateRoad(RoadType roadType, float length, bool isStartRoad)
	{
		if (roadPool == null)
		{
			roadPool = PoolManager.Pools["RoadPool"];
		}
		if (isStartRoad)
		{
			nextRoadPos = Vector3.zero;
		}

		int count = Mathf.CeilToInt(length / EachRoadLength);
		for (int i = 0; i < count; i++)
		{
			Transform road = roadPool.Spawn("Road", transform);
			road.localPosition = nextRoadPos;
			road.name = roadType.ToString();
			roadList.Add(road);
			nextRoadPos += new Vector3(0, 0, EachRoadLength);
		}
		return count;
	}

	void Update()
	{
		float playerZ = PlayerController.Instance.transform.localPosition.z;
		while (roadList.Count > 0 && roadList[0].localPosition.z + EachRoadLength * 2 < playerZ)
		{
			roadPool.Despawn(roadList[0]);
			roadList.RemoveAt(0);
		}
	}
}
