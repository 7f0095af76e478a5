/*
 * Shows a floating "+N" tip for power, score or gold. Show stores the type, the amount and the
 * start position, then starts ShowEffect. That coroutine shows the matching text group, sizes it
 * by the amount, waits, rises, and hands the object back to TipPoolManager after one second. A
 * power tip also plays a local particle and asks the pool for a blue ChongNeng effect.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TipItemData : MonoBehaviour
{
	public EasyFontTextMesh coinTipsText;
	public EasyFontTextMesh energyTipsText;
	public EasyFontTextMesh scoreTipsText;

	public EasyFontTextMesh coinNumText;
	public EasyFontTextMesh energyNumText;
	public EasyFontTextMesh scoreNumText;
	public ParticleSystem chongNeng1;

	private TipType tipType;
	private int tipNumber;
	private Vector3 upPos;
	private Transform targetTran;
	private Vector3 textPos = Vector3.zero;

	public void Show (TipType type, int number, Vector3 pos)
	{
		tipType = type;
		tipNumber = number;
		textPos = pos;
		gameObject.SetActive (true);
		// Started by name, reading the fields set just above.
		StartCoroutine ("ShowEffect");
	}

	private IEnumerator ShowEffect ()
	{
		// Each case shows exactly one text group and makes it targetTran, which the sizing below
		// then adjusts.
		switch (tipType) {
			case TipType.Power:
				coinTipsText.gameObject.SetActive (false);
				energyTipsText.gameObject.SetActive (true);
				targetTran = energyTipsText.transform;
				scoreTipsText.gameObject.SetActive (false);
				energyNumText.text = "+" + tipNumber;

				PlayParticle();

				
				break;

			case TipType.Score:
				coinTipsText.gameObject.SetActive (false);
				energyTipsText.gameObject.SetActive (false);
				scoreTipsText.gameObject.SetActive (true);
				targetTran = scoreTipsText.transform;
				scoreNumText.text = "+" + tipNumber;
				break;

			case TipType.Golden:
				coinTipsText.gameObject.SetActive (true);
				targetTran = coinTipsText.transform;
				energyTipsText.gameObject.SetActive (false);
				scoreTipsText.gameObject.SetActive (false);
				coinNumText.text = "+" + tipNumber;
				break;
		}
		
		// Bigger amounts get a bigger, higher-rising tip. 120 gives scale 1.4, x -110 and a 100
		// rise; 75 gives 1.2, x -120 and 70; 30 gives 1.0, x -125 and 50.
		if (tipNumber >= 100) {
			targetTran.localScale = Vector3.one * 1.4f;
			targetTran.localPosition = new Vector3 (-110, -155, 0);
			upPos = new Vector3 (0, 100, 0);
		} else if (tipNumber >= 50) {
			targetTran.localScale = Vector3.one * 1.2f;
			targetTran.localPosition = new Vector3 (-120, -155, 0);
			upPos = new Vector3 (0, 70, 0);
		} else {
			targetTran.localScale = Vector3.one * 1.0f;
			targetTran.localPosition = new Vector3 (-125, -155, 0);
			upPos = new Vector3 (0, 50, 0);
		}

		transform.localPosition = textPos;
		// The tip holds still for 0.5 s, rises over the next 0.5 s, and is recycled as the rise
		// ends.
		yield return new WaitForSeconds (0.5f);

		HOTween.To (transform, 0.5f, new TweenParms ().Prop ("localPosition", textPos + upPos).Ease (EaseType.EaseOutCubic));
		
		yield return new WaitForSeconds (0.5f);
		TipPoolManager.Instance.Recycle (transform);
	}

	private void PlayParticle()
	{
		// The local particle is optional, but the pooled blue effect is requested regardless.
		if (chongNeng1 != null)
		{
			chongNeng1.transform.localPosition = new Vector3(40, 0, 0);
			chongNeng1.gameObject.SetActive(true);
			chongNeng1.Play();
		}

		TipPoolManager.Instance.SpawnChongNeng (TipPoolManager.CNParticleType.Blue);
	}
}
