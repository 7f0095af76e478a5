/*
 * Shows the running score on a tk2d text mesh whenever GameData raises ScoreCountEvent, which is
 * subscribed on enable. In the "WuJin" game mode, a score that reaches the stored WuJin highest
 * score reveals MaxScoreIcon with a sound and a bounce tween.
 */
using UnityEngine;
using Holoville.HOTween;

public class ScoreCount : MonoBehaviour
{
	private tk2dTextMesh creditsCountText;
	public GameObject MaxScoreIcon;

	private void OnEnable ()
	{
		GameData.Instance.ScoreCountEvent += ScoreCountChange;
		creditsCountText = GetComponent<tk2dTextMesh> ();
	}

	private void ScoreCountChange (float scoreNum)
	{
		// The cast truncates, so a score of 12.9 is shown as 12.
		creditsCountText.text = ((int)scoreNum).ToString ();
		if (PlayerData.Instance.GetGameMode ().Equals ("WuJin")) {
			if (scoreNum >= GameData.Instance.WuJinHighestScore) {
				ShowMaxScoreIcon ();
			}
		}
	}

	private void ShowMaxScoreIcon ()
	{
		// The icon appears once per activation and never while the stored highest score is still
		// 0.
		if (MaxScoreIcon.activeSelf || GameData.Instance.WuJinHighestScore == 0) {
			return;
		} 
		MaxScoreIcon.SetActive (true);
		AudioManger.Instance.PlaySound (AudioManger.SoundName.AotemanSayFive);
		HOTween.From (MaxScoreIcon.transform, 1.0f, new TweenParms ().Prop ("localPosition", MaxScoreIcon.transform.localPosition + new Vector3 (0, -300, 0)).Prop ("localScale", new Vector3 (5, 5, 5)).Ease (EaseType.EaseOutBounce));
	}
}
