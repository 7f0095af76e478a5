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
		if (GameData.Instance.IsDead || GameData.Instance.isWin)
		{
			yield break;
		}
		GameData.Instance.isWin = true;
		CreateItemGroupManage.Instance.Win();
		yield return new WaitForSeconds(showScoreDelay);
		ScoreBox.Instance.Show();
	}
}
