/*
 * Fills and animates a popup that shows the selected level's goal, its drop items and the rewards
 * for each star rating. Show reads the selected level, fills every section from level data
 * strings, turns on a dark background and slides the box in from the right. Hide slides it out to
 * the left, and HideCall then turns the box off and sets the event layer back to UI. The level
 * number is kept in CurLevel, and all of the filling methods read it.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;

public class LevelInfoBoxControl : UIBoxBase
{
	public tk2dSprite TargetIcon;
	public Transform Target;
	public EasyFontTextMesh Desc;
	public List<Transform> DiaoluoGOList;
	public List<Transform> AwardGOList;
	
	/// <summary>
	/// InitLevelInfoBox sets this, so it must run before any Set* method reads it.
	/// </summary>
	private int CurLevel;
	
	/// <summary>
	/// Show sets this to 0.5 or 0.3 and Hide sets it to 0.4, so the background fade in Show uses
	/// whatever value was left from before.
	/// </summary>
	private float playTime = 0.4f;
	/// <summary>
	/// The box enters from x = +1000 and leaves to x = -1000, so it moves right to left both times.
	/// </summary>
	private Vector3 hidePos = new Vector3 (1000, 0, 0);
	
	public override void Init ()
	{
	}
	
	public override void Show ()
	{
		// The box is moved off-screen before it is turned on, so it never shows at the centre
		// before the tween starts.
		transform.localPosition = hidePos;
		InitLevelInfoBox();
		gameObject.SetActive (true);
		
		BlackBGControl.Instance.ShowBlackBG (49, playTime, 0.5f, EventLayer.UI);
		
		if(QualitySetting.IsHighQuality)
		{
			playTime = 0.5f;
			HOTween.To (transform, playTime, 
				new TweenParms ().Prop ("localPosition", Vector3.zero).Ease (EaseType.EaseOutElastic, 1f / 10000f) );
		}
		else
		{
			playTime = 0.3f;
			HOTween.To (transform, playTime, 
				new TweenParms ().Prop ("localPosition", Vector3.zero));
		}
	}
	
	public override void Hide ()
	{
		playTime = 0.4f;
		BlackBGControl.Instance.HideBlackBG (playTime, null);	
		// UIController is told right away, but the box stays active until HideCall runs when the
		// tween ends.
		UIController.Instance.Hide (UIBoxType.LevelInfoBox);
		
		HOTween.To (transform, playTime, 
			new TweenParms ().Prop ("localPosition", -hidePos).Ease (EaseType.EaseInOutBack).OnComplete (HideCall));
	}
	
	public override void Back ()
	{
		AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick);
		Hide ();
	}

	private void HideCall ()
	{
		EventLayerController.Instance.SetEventLayer (EventLayer.UI);
		gameObject.SetActive (false);
	}
	
	public void InitLevelInfoBox ()
	{
		CurLevel = PlayerData.Instance.GetSelectedLevel();
		SetLevelTarget ();	
		SetLevelDiaoluo ();
		SetLevelAward ();
	}
	
	private void SetLevelTarget ()
	{
		string targetstr = LevelData.Instance.GetLevelTargetStr (CurLevel);
		
		// The format is "icon:textA|textB". With counts {3,5,9}, the text becomes textA + "9" +
		// textB, so there must be at least three counts.
		string[] targetArr = targetstr.Split (':');
		
		string[] desArr = targetArr[1].Split ('|');
		
		int[] targetCounts = LevelData.Instance.GetLevelTargetCountArr (CurLevel);
		
		TargetIcon.SetSprite (targetArr[0]);
		
		Desc.text = desArr[0] + targetCounts[2] + desArr[1];
		
		for (int i = 0; i < targetCounts.Length; i++)
		{
			// Count i goes on child "Star{i+1}", so the children must run Star1 up to StarN.
			Target.FindChild ("Star" + (i+1)).FindChild ("Count").GetComponent<tk2dTextMesh> ().text = "X" + targetCounts [i];	
		}
		
		
	}	
	
	private void SetLevelDiaoluo ()
	{
		string diaoluostr = LevelData.Instance.GetLevelDiaoluoStr (CurLevel);
		
		string[] diaoluoArr = diaoluostr.Split ('|');
		
		// There are always six slots. For the string "a|b", slots 0 and 1 are shown and slots 2 to
		// 5 are hidden. Any drop after the sixth is ignored.
		for (int i = 0; i < 6; i++)
		{
			if (i >= diaoluoArr.Length)
			{
				DiaoluoGOList [i].gameObject.SetActive (false);
			}
			else
			{
				DiaoluoGOList [i].gameObject.SetActive (true);
				
				// Each entry is split on '='. The third field is the sprite name.
				string[] diaoluoDetail = diaoluoArr[i].Split ('=');
				
				string diaoluoName = diaoluoDetail [2];
				
				tk2dSprite ts = DiaoluoGOList [i].GetComponent<tk2dSprite> ();
				
				ts.SetSprite (diaoluoName);
				
				if (diaoluoName.CompareTo ("jin_qi_xi") == 0 || diaoluoName.CompareTo ("huo_qi_xi") == 0
					|| diaoluoName.CompareTo ("di_qi_xi") == 0 || diaoluoName.CompareTo ("feng_qi_xi") == 0
						|| diaoluoName.CompareTo ("guang_qi_xi") == 0)
				{
					// These five names draw at 0.35 scale. Every other name draws at 0.7.
					ts.scale = new Vector3 (0.35f, 0.35f, 0.35f);
				}
				else if (diaoluoName.CompareTo ("golden") == 0)
				{
					ts.scale = new Vector3 (0.7f, 0.7f, 0.7f);
				}
				else
				{
					ts.scale = new Vector3 (0.7f, 0.7f, 0.7f);
				}
			}
		}	
	}
	
	private void SetLevelAward ()
	{
		// Stars are counted from 1, and AwardGOList[star-1] holds each star's row.
		for (int star = 1; star <= AwardGOList.Count; star++)
		{
			SetLevelAward (star);
		}		
	}
	
	private void SetLevelAward (int star)
	{
		string awardstr = LevelData.Instance.GetLevelAwardStarStr (star, CurLevel);
		
		string[] awardArr = awardstr.Split ('|');
		
		int starLock = PlayerData.Instance.GetLevelStarState (CurLevel);
		
		GameObject getBt = AwardGOList [star - 1].FindChild ("GetButton").gameObject;
		
		// If starLock is 2, the buttons for stars 1 and 2 are shown and the rest are hidden.
		if (star <= starLock)
		{
			getBt.SetActive (true);
		}
		else
		{
			getBt.SetActive (false);
		}
		
		for (int i = 0; i < awardArr.Length; i++)
		{
			string[] awardDetail = awardArr [i].Split ('=');
			
			string awardName = awardDetail [2];
			
			// The fourth field must be an integer, or int.Parse throws.
			int awardCount = int.Parse (awardDetail [3]);
			
			tk2dSprite ts = AwardGOList [star - 1].FindChild ("Award" + i).FindChild("Icon").GetComponent<tk2dSprite> ();

			ts.SetSprite (awardName);
			
			
			string desStr;
			
			// Most names get an "X" before the count. Golden and jewel_1 to jewel_3 show the count
			// alone.
			if (awardName.CompareTo ("jin_qi_xi") == 0
				|| awardName.CompareTo ("huo_qi_xi") == 0
					|| awardName.CompareTo ("di_qi_xi") == 0
						|| awardName.CompareTo ("feng_qi_xi") == 0
							|| awardName.CompareTo ("guang_qi_xi") == 0)
			{
				desStr = "X" + awardCount;
				ts.scale = new Vector3 (0.35f, 0.35f, 0.35f);
			}
			else if (awardName.CompareTo ("golden") == 0)
			{
				desStr = awardCount.ToString ();
				ts.scale = new Vector3 (0.7f, 0.7f, 0.7f);
			}
			else if(awardName.CompareTo ("jewel_1") == 0
				|| awardName.CompareTo ("jewel_2") == 0
					|| awardName.CompareTo ("jewel_3") == 0)
			{
				desStr = awardCount.ToString ();
				ts.scale = new Vector3 (0.7f, 0.7f, 0.7f);
			}
			else 
			{
				desStr = "X" + awardCount;
				ts.scale = new Vector3 (0.7f, 0.7f, 0.7f);
			}
			
			
			// Award i writes to child "Award{i}", starting at Award0.
			AwardGOList[star - 1].FindChild ("Award" + i).FindChild ("Count").GetComponent<tk2dTextMesh> ().text = desStr;
		}
		
	}		
		
	private void StartGameBtOnClick ()
	{
		AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick);
		Hide ();
		LoadingPage.Instance.LoadScene ("PlayGameScene");
		// After the scene load starts, a "start" event is logged with the level number.
		CollectInfoEvent.Instance.RecordLevel("start", CurLevel.ToString ());
	}
	
	private void CloseBtOnClick ()
	{
		AudioManger.Instance.PlaySound (AudioManger.SoundName.ButtonClick);
		
		Hide ();
	}
}
