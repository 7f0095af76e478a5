/*
 * Runs the banner for a special event during a run. ShowText records the event type in GameData,
 * sets the banner text and starts TextEffect. TextEffect pauses the music, drops the banner in,
 * pulses its font size through TextHuxiEffect, and switches the sound. After a hold it stops the
 * pulse, restores the size and slides the banner away. It then despawns it to the tip pool and
 * puts GameData into the special event state.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

[ExecuteInEditMode]
public class SpecialEventsItem : MonoBehaviour
{
	public EasyFontTextMesh eventText;

	private Vector3 hidePosition = new Vector3 (0, 500, 0);
	private float interval = 0.2f;
	/// <summary>
	/// The pulse swings the size 3% either way every 0.2 s, so a size of 40 alternates between 41.2
	/// and 38.8.
	/// </summary>
	private float factor = 0.03f;
	private float originSize;
	private float normalTime = 2f; 
	private float longTime = 7.5f;
	private IEnumerator huxiEffect;

	public void ShowText (ItemType type)
	{
		// TextEffect reads this stored type at its end to choose the run speed.
		GameData.Instance.specialEventType = type;

		if (type == ItemType.AwardEvent) {
			eventText.text = "大量奖励！快抢啊！";
		} else if (type == ItemType.StrangeEvent) {
			eventText.text = "一大波巨兽来袭！";
		} else if (type == ItemType.HighDifficultEvent) {
			eventText.text = "高难度挑战！";
		} else if (type == ItemType.BossEvent) {
			eventText.text = "战斗！贝蒙斯坦！";
		}
		StartCoroutine (TextEffect ());

	}

	private IEnumerator TextEffect ()
	{
		AudioManger.Instance.PauseMusic ();
		AudioManger.Instance.PlaySound (AudioManger.SoundName.Blink);

		transform.position = hidePosition;
		HOTween.To (transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 240, 0)).Ease (EaseType.EaseOutBounce));
		yield return new WaitForSeconds (0.5f);
		// Read once the drop has finished and before pulsing starts, so it can be restored exactly
		// afterwards.
		originSize = eventText.Size;
		huxiEffect = TextHuxiEffect ();
		StartCoroutine (huxiEffect);
		yield return new WaitForSeconds (1.2f);
		AudioManger.Instance.StopSound (AudioManger.SoundName.Blink);
		AudioManger.Instance.PlaySound (AudioManger.SoundName.BattleHeigh);

		// The total time on screen is 0.5 + 1.2 + hold + 0.5 seconds: 4.2 s with the 2 s hold or
		// 9.7 s with the 7.5 s hold.
		yield return new WaitForSeconds (GameData.Instance.isSpecialEventLong ? longTime : normalTime);
		StopCoroutine (huxiEffect);
		// Kills any size tween still running, so none can overwrite the restored size.
		HOTween.Kill (eventText);
		eventText.Size = originSize;
		HOTween.To (transform, 0.5f, new TweenParms ().Prop ("localPosition", hidePosition).Ease (EaseType.EaseOutBounce));
		yield return new WaitForSeconds (0.5f);

		TipPoolManager.Instance.TipObjPool.Despawn (transform);

		// Every event other than the award event raises the run speed 10 above origRunSpeed, so 20
		// becomes 30, and starts the speed-up particles. The award event keeps the original speed.
		if (GameData.Instance.specialEventType != ItemType.AwardEvent) {
			GameData.Instance.specialEventSpeed = GameData.Instance.origRunSpeed + 10f;
			GameData.Instance.runSpeed = GameData.Instance.specialEventSpeed;
			PlayerController.Instance.speedUpLooping = true;
			PlayerController.Instance.speedUpParticle.gameObject.SetActive (true);
			PlayerController.Instance.speedUpParticle.Play ();
		} else {
			GameData.Instance.specialEventSpeed = GameData.Instance.origRunSpeed;
		}
		GameData.Instance.isInSpecialEvent = true;
		PlayerUI.Instance.ShowSpecialEventSkill ();
	}  

	IEnumerator TextHuxiEffect ()
	{
		while (true) {
			HOTween.To (eventText, interval, new TweenParms ().Prop ("Size", originSize * (1 + factor)).Ease (EaseType.Linear));
			yield return new WaitForSeconds (interval);
			HOTween.To (eventText, interval, new TweenParms ().Prop ("Size", originSize * (1 - factor)).Ease (EaseType.Linear));
			yield return new WaitForSeconds (interval);
		}
	}


}
