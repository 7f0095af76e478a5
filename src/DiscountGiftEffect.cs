using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the items of a bought pack (Item1 to Item5, filled by GamePayBox), then hands back the
/// back key and goes on: a level pack to the resume countdown, the end-of-level pack to the
/// score box.
/// </summary>
public class DiscountGiftEffect : MonoBehaviour
{
	private float effectTime = 1.5f;

	public void ShowDiscountGiftEffect(int giftType, bool isGuanqiaLibao)
	{
		gameObject.SetActive(true);
		StartCoroutine(PlayEffect(isGuanqiaLibao));
	}

	IEnumerator PlayEffect(bool isGuanqiaLibao)
	{
		yield return new WaitForSeconds(effectTime);
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		if (isGuanqiaLibao)
		{
			GameResumeBox.Instance.Show();
		}
		else
		{
			ScoreBox.Instance.payBoxHide = true;
		}
		gameObject.SetActive(false);
	}
}
