/*
 * Runs the award popup and its short-lived list of reward icons. InitShowData reads the award
 * string for a star award or the pay configuration for MiZhang, then fills the texts and picks the
 * button layout. Show scales the popup in and, when the tween ends, records the ShowAward state in
 * GameBackClickManage. Hide and HideAtOnce return that state to ScoreBox and dim the black
 * background. ShowAwardList is independent of the popup: it pops the icon list up and hides it
 * again after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ShowAward : MonoBehaviour
{
	public Transform AwardBoxTran;
	public Transform AwardListTran;

	public EasyFontTextMesh TitleText;
	public EasyFontTextMesh GiftHintText;
	public EasyFontTextMesh CostHintText;
	public EasyFontTextMesh PayBtText;
	public tk2dSprite CloseBtSprite;

	public GameObject CloseBtObj;
	public GameObject CancelBtObj;
	public GameObject SpecialGetBtObj;
	public GameObject NormalGetBtObj;

	public ParticleSystem GetAwardEffectPS;

	/// <summary>
	/// Only the first instance enabled claims this; later instances leave it unchanged.
	/// </summary>
	public static ShowAward Instance;

	public AwardType CurAwardType;

	private void OnEnable ()
	{
		if (Instance == null) {
			Instance = this; 
		}
	}

	public void Show ()
	{
		AudioManger.Instance.PlaySound (AudioManger.SoundName.Blink);
		BlackBGControl.Instance.ShowBlackBG (50, 0.0f, 0.8f, EventLayer.UI);
		AwardBoxTran.gameObject.SetActive (true);
		transform.localScale = new Vector3 (0, 0, 0);
		// The scale starts at zero on the line above, so each Show grows the popup from nothing,
		// and ShowCall runs only once the 0.3 second tween completes.
		HOTween.To (transform, 0.3f, new TweenParms ().Prop ("localScale", new Vector3 (1, 1, 1)).Ease (EaseType.EaseOutElastic).OnComplete (ShowCall));
	}

	private void ShowCall ()
	{
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ShowAward;
		GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
	}

	public void Hide ()
	{
		// The box vanishes at once, but the back-click state and background change come 1.5
		// seconds later; HideAtOnce applies both immediately.
		Invoke ("HideCall", 1.5f);
		AwardBoxTran.gameObject.SetActive (false);
	}

	public void HideAtOnce ()
	{
		HideCall ();
		AwardBoxTran.gameObject.SetActive (false);
	}

	private void HideCall ()
	{
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ScoreBox;
		GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
		BlackBGControl.Instance.ShowBlackBG (30, 0, 0.5f, EventLayer.UI);
	}

	public void PlayGetAwardEffect ()
	{
		GetAwardEffectPS.Play ();
	}

	/// <summary>
	/// The star values equal the number of reward slots a star award uses. ShowAwardList turns on
	/// Reward1 up to this value, so MiZhang (5) shows all five slots.
	/// </summary>
	public enum AwardType
	{
		OneStarAward = 1,
		TwoStarAward = 2,
		ThreeStarAward = 3,
		MiZhang = 5,
	}

	/// <summary>
	/// Stores the type that ShowAwardList later reads, so this must run first for the list to match
	/// the popup.
	/// </summary>
	public void InitShowData (AwardType awardType, int level)
	{
		CurAwardType = awardType;
		string giftHintText = string.Empty;
		if (awardType != AwardType.MiZhang) {
			string str = LevelData.Instance.GetLevelAwardStarStr ((int)awardType, level);
			// Entries are split on '|' and fields on '='. Field 0 is the name and field 3 is the
			// count, so "a=x=y=2|b=x=y=3" yields "2a、3b". An entry with fewer than four fields, or
			// a non-numeric count, makes this throw.
			string[] contentArr = str.Split ('|');
			for (int i = 0; i < contentArr.Length; i++) {
				string[] singleContentArr = contentArr [i].Split ('=');
				string name = singleContentArr [0];
				int num = int.Parse (singleContentArr [3]);
				giftHintText += num + name;

				if (i < contentArr.Length - 1) {
					giftHintText += "、";
				}            
			}        
		} else {
			giftHintText += PayJsonData.Instance.GetGiftHintText (PayType.MiZangGiftBag);
		} 

		switch (awardType) {
			case AwardType.OneStarAward:
				TitleText.text = "一星奖励";
				PayBtText.text = "立即领取";
				GiftHintText.text = "一星礼包，打开时获得" + giftHintText;
				CostHintText.text = "“首次”一星通关领取，只可领取一次";
				StarAwardBtSetting ();
				break;
			case AwardType.TwoStarAward:
				TitleText.text = "二星奖励";
				PayBtText.text = "立即领取";
				GiftHintText.text = "二星礼包，打开时获得" + giftHintText;
				CostHintText.text = "“首次”二星通关领取，只可领取一次";
				StarAwardBtSetting ();
				break;
			case AwardType.ThreeStarAward:
				TitleText.text = "三星奖励";
				PayBtText.text = "立即领取";
				GiftHintText.text = "三星礼包，打开时获得" + giftHintText;
				CostHintText.text = "“首次”三星通关领取，只可领取一次";
				StarAwardBtSetting ();
				break;

			case AwardType.MiZhang:
				TitleText.text = "光之秘藏";
				MiZhangBtSetting ();
				// The JSON configuration decides whether the button text comes from it or from
				// PayData.
				if (PayJsonData.Instance.GetIsJsonCtrlBt())
				{
					PayBtText.text = PayJsonData.Instance.GetButtonText (PayType.MiZangGiftBag, PayData.Instance.GetCost (PayItemType.MiZhang));
				}
				else
				{
					PayBtText.text = PayData.Instance.GetPayBtName (PayItemType.MiZhang);
				}

				// The hint is either the quoted button text followed by PayData's tips, or the
				// JSON hint text.
				if (PayJsonData.Instance.GetHintTextDependOnBt())
				{
					CostHintText.text = "\"" + PayBtText.text + "\"" + PayData.Instance.GetPayTips (PayItemType.MiZhang);
				}
				else
				{
					CostHintText.text = PayJsonData.Instance.GetHintText (PayType.MiZangGiftBag) + " ";
				}
				GiftHintText.text = giftHintText + " ";
				break;
		}

		PlayGetAwardEffect ();
	}

	void StarAwardBtSetting ()
	{
		CloseBtObj.SetActive (false);
		CancelBtObj.SetActive (false);
		SpecialGetBtObj.SetActive (false);
		NormalGetBtObj.SetActive (true);
		// Star awards show only the normal button, centred under the text.
		NormalGetBtObj.transform.localPosition = new Vector3 (0, -110, 0);
	}

	void MiZhangBtSetting ()
	{
		// The special version shows Cancel and the special get button side by side, at x -100 and
		// 109, and no close button. Otherwise the close button and the centred normal button are
		// shown.
		if (PlatformSetting.isSpecialVersion)
		{
			CloseBtObj.SetActive (false);
			CancelBtObj.SetActive (true);
			CancelBtObj.transform.localPosition = new Vector3 (-100, -110, 0);
			SpecialGetBtObj.SetActive (true);
			NormalGetBtObj.SetActive (false);
			SpecialGetBtObj.transform.localPosition = new Vector3 (109, -110, 0);
		}
		else
		{
			// The close button scale is read from the AoteFamily pay entry, not the MiZhang one.
			float closeBtScale = PayJsonData.Instance.GetCloseBtScale(PayType.AoteFamily);
			CloseBtSprite.scale = new Vector3(closeBtScale, closeBtScale, closeBtScale);
			CloseBtObj.SetActive (true);
			CancelBtObj.SetActive (false);
			SpecialGetBtObj.SetActive (false);
			NormalGetBtObj.SetActive (true);
			NormalGetBtObj.transform.localPosition = new Vector3 (0, -110, 0);
		}
	}

	public void ShowAwardList (int level)
	{
		// Cancels a hide still pending from an earlier call, so it cannot close this new list
		// partway through. Stopping by name works only because the coroutine is also started by
		// name.
		StopCoroutine ("HideAwardListIE");

		AwardListTran.localScale = Vector3.zero;
		AwardListTran.localPosition = Vector3.zero;
		AwardListTran.gameObject.SetActive (true);
		// Both tweens share this id, so a repeat call kills the previous scale and position tweens
		// together before starting new ones.
		HOTween.Kill ("AwardListTween");
		HOTween.To (AwardListTran, 0.3f, new TweenParms ().Prop ("localScale", Vector3.one).Ease (EaseType.EaseOutElastic).Id ("AwardListTween"));
		// The list rises from the origin to y 140 while it scales up. x and z are the zeros set
		// above.
		HOTween.To (AwardListTran, 0.3f, new TweenParms ().Prop ("localPosition", new Vector3 (AwardListTran.localPosition.x, 140, AwardListTran.localPosition.z)).Ease (EaseType.EaseOutBack).Id ("AwardListTween"));

		string str;
		string[] contentArr;

		if (CurAwardType == AwardType.MiZhang) {
			str = GamePayGiftData.Instance.GetGiftStr (GamePayGiftData.GamePayGiftType.MiChang);
			contentArr = str.Split ('|');

		} else {
			str = LevelData.Instance.GetLevelAwardStarStr ((int)CurAwardType, level);
			contentArr = str.Split ('|');
		}
	
		for (int i = 0; i < contentArr.Length; i++) {
			string iconStr;
			string countStr;
			string[] singleContentArr = contentArr [i].Split ('=');
			// MiZhang entries hold a numeric award id in field 0, mapped to an icon, and the count
			// in field 1. Star entries give the icon name in field 2 and the count in field 3.
			if (CurAwardType == AwardType.MiZhang) {
				iconStr = AwardData.Instance.GetIcon (int.Parse (singleContentArr [0]));
				countStr = singleContentArr [1];
			} else {
				iconStr = singleContentArr [2];
				countStr = singleContentArr [3];
			}
		
			// The i-th entry fills child "Reward(i+1)", so a string with more entries than Reward
			// children fails here.
			tk2dSprite sprite = AwardListTran.FindChild ("Reward" + (i + 1)).FindChild ("Icon").GetComponent<tk2dSprite> ();
			sprite.SetSprite (iconStr);
			// Only these five icons are halved and "golden" is enlarged to 1.3. Every other icon
			// is reset to 1, which clears a scale left on a reused slot.
			if (iconStr.Equals ("jin_qi_xi") || iconStr.Equals ("huo_qi_xi") || iconStr.Equals ("di_qi_xi") || iconStr.Equals ("feng_qi_xi") || iconStr.Equals ("guang_qi_xi")) { 
				sprite.scale = new Vector3 (0.5f, 0.5f, 0.5f);
			} else if (iconStr.Equals ("golden")) {
				sprite.scale = new Vector3 (1.3f, 1.3f, 1.3f);
			} else if (iconStr.Equals ("jewel_1") || iconStr.Equals ("jewel_2") || iconStr.Equals ("jewel_3") || iconStr.Equals ("jewel_4")) {
				sprite.scale = new Vector3 (1, 1, 1);
			} else if (iconStr.Equals ("magnet") || iconStr.Equals ("protect_shield") || iconStr.Equals ("must_kill") || iconStr.Equals ("aircraft")) {
				sprite.scale = new Vector3 (1, 1, 1);

			} else {
				sprite.scale = new Vector3 (1.0f, 1.0f, 1.0f);
			}

			AwardListTran.FindChild ("Reward" + (i + 1)).FindChild ("Count").GetComponent<tk2dTextMesh> ().text = "X" + countStr;

			int countNum = int.Parse (countStr);
			int countStrLength = 0;
			while(countNum > 0)
			{
				countNum /= 10;
				countStrLength++;
			}
		}

		// One reward is centred and two sit at ±60. Every other type, MiZhang included, spreads
		// Reward1–3 at -100, 0 and 100; Reward4 and Reward5 keep their existing positions.
		if (CurAwardType == AwardType.OneStarAward) {
			AwardListTran.FindChild ("Reward1").localPosition = new Vector3 (0, 0, 0);
		} else if (CurAwardType == AwardType.TwoStarAward) {
			AwardListTran.FindChild ("Reward1").localPosition = new Vector3 (-60, 0, 0);
			AwardListTran.FindChild ("Reward2").localPosition = new Vector3 (60, 0, 0);
		} else {
			AwardListTran.FindChild ("Reward1").localPosition = new Vector3 (-100, 0, 0);
			AwardListTran.FindChild ("Reward2").localPosition = new Vector3 (0, 0, 0);
			AwardListTran.FindChild ("Reward3").localPosition = new Vector3 (100, 0, 0);
		}


		for (int i=1; i<=5; i++) {
			AwardListTran.FindChild ("Reward" + i).gameObject.SetActive (i <= (int)CurAwardType);
		}


		// Started by name so the StopCoroutine at the top of the next call can cancel it.
		StartCoroutine ("HideAwardListIE");
	}

	private IEnumerator HideAwardListIE ()
	{
		yield return new WaitForSeconds (1.5f);
		AwardListTran.gameObject.SetActive (false);
	}
}
