using UnityEngine;
using System.Collections;

/// <summary>
/// Ends a level once its last item group is behind the player.
/// </summary>
public class MissionState : MonoSingletonBase<MissionState>
{
	private float checkWinDelay = 1f;
	private float showScoreDelay = 2f;

	/// <summary>
	/// Wins the level once: the road is cleared for the win group, then the score box shows.
	/// </summary>
	public IEnumerator DelayCheckWin()
	{
		yield return new WaitForSeconds(checkWinDelay);
		if (MonoSingletonBase<GameData>.Instance.IsDead || MonoSingletonBase<GameData>.Instance.isWin)
		{
			yield break;
		}
		MonoSingletonBase<GameData>.Instance.isWin = true;
		MonoSingletonBase<CreateItemGroupManage>.Instance.Win();
		yield return new WaitForSeconds(showScoreDelay);
		ScoreBox.Instance.Show();
	}
}
