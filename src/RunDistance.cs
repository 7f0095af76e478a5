/*
 * In WuJin mode, watches the run distance and reacts each time it passes the next milestone. The
 * milestones are 500, 1000 and 2000, then 4000, 6000 and on. Each crossing floats a label reading
 * that distance and raises run speed by 2, up to a cap. Other modes never subscribe.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class RunDistance : MonoBehaviour {
	private Transform DistanceTextTran;
	
	private int TargetIndex = 0;
	private int[] DistanceArray = new int[] {500,1000,2000};
	
	void OnEnable()
    {
		// Outside WuJin mode it returns before subscribing, so the label never updates.
		if(PlayerData.Instance.GetGameMode().CompareTo("WuJin") != 0)
		{
			return;
		}
        GameData.Instance.RunDistanceEvent += RunDistanceChange;
        
		DistanceTextTran = this.transform;
		TargetIndex = 0;
    }
	
	private int GetTargetDistance()
	{
		if(TargetIndex < 3)
		{
			return  DistanceArray[TargetIndex];
		}
		
		// Beyond the table, index 3 gives 4000 and index 4 gives 6000, stepping by 2000.
		return 2000 * (TargetIndex-1);
	}
	
    private void RunDistanceChange(float runDistance)
    {
		if(runDistance >= GetTargetDistance())
		{
			// StartCoroutine runs to the first yield at once, so the label shows the milestone
			// just reached before TargetIndex advances.
			StartCoroutine("ShowRunDistance");
			
			TargetIndex = TargetIndex + 1;
			
			AddRunSpeed();
		}
    }
	IEnumerator ShowRunDistance()
	{
		DistanceTextTran.GetComponent<EasyFontTextMesh>().text = GetTargetDistance() + "m";
		
		// The label bounces up to y = 200, holds, then moves on to y = 500.
		HOTween.To(DistanceTextTran, 1.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 200f, 0f)).Ease(EaseType.EaseOutBounce));
		yield return new WaitForSeconds(2.5f);
		HOTween.To(DistanceTextTran, 1.5f, new TweenParms().Prop("localPosition", new Vector3(0f, 500f, 0f)).Ease(EaseType.EaseOutBounce));
	}
	
	private void AddRunSpeed()
	{
		if(!GameData.Instance.IsWuJingMode)
		{
			return;
		}
		
		// The cap is checked before adding, so speed can pass the max by under 2; for example, 19
		// with a max of 20 becomes 21.
		if(GameData.Instance.runSpeed >= GameData.Instance.maxRunSpeed)
		{
			return;
		}
		
		GameData.Instance.runSpeed += 2f;
		GameData.Instance.origRunSpeed += 2f;

	}
}
