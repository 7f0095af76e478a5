using UnityEngine;
using PathologicalGames;

/// <summary>
/// Keeps the prompt arrows that point at what the player should pick up; the arrows come from
/// and go back to the ArrowPool.
/// </summary>
public class MissionPromptCheckManager : MonoBehaviour
{
	public static MissionPromptCheckManager Instace;

	void Awake()
	{
		Instace = this;
	}

	public void Recycle(Transform arrow)
	{
		PoolManager.Pools["ArrowPool"].Despawn(arrow);
	}
}
