using UnityEngine;
using PathologicalGames;

/// <summary>
/// Keeps the prompt arrows that point at what the player should pick up; the arrows come from
/// and go back to the ArrowPool.
/// </summary>
public class MissionPromptCheckManager : MonoBehaviour
{
	public static MissionPromptCheckManager Instance;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Once an item group is laid, an arrow points at the level's gift box in it.
	/// </summary>
	public void CheckItemGroup(ItemGroup itemGroup)
	{
		foreach (Transform item in itemGroup.itemList)
		{
			if (item.GetComponent<ItemGift>() != null)
			{
				PoolManager.Pools["ArrowPool"].Spawn("ArrowEffect").GetComponent<ArrowEffect>().FollowTarget(item, new Vector3(0, 3, 0));
			}
		}
	}

	public void Recycle(Transform arrow)
	{
		PoolManager.Pools["ArrowPool"].Despawn(arrow);
	}
}
