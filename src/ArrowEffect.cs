/*
 * Each unpaused frame this places the object at a target's position plus an offset. It hands the
 * object back to MissionPromptCheckManager when the target goes inactive, when the target becomes
 * a child of the player, or when its follow time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArrowEffect : MonoBehaviour
{
	private Vector3 offsetPos;
	private Transform followTarget;
	private Transform playerTran;
	
	private float recycleTime=6f;

	public void FollowTarget(Transform target, Vector3 offset)
	{
		offsetPos = offset;
		followTarget = target;
		// Replaces the 6-second field default, so each follow lasts two seconds of unpaused time.
		recycleTime = 2;
		playerTran = PlayerController.Instance.transform;
		StartCoroutine(Following());
	}
	
	IEnumerator Following()
	{
		while(followTarget.gameObject.activeInHierarchy && recycleTime>0)
		{
			while (GameData.Instance.IsPause)
			{
				yield return 0;
			}
			
			if(followTarget.parent==playerTran)
			{
				MissionPromptCheckManager.Instance.Recycle(transform);
				yield break;
			}
				
			transform.localPosition = followTarget.position + offsetPos;
			recycleTime -= Time.deltaTime;
			yield return 0;
		}
		MissionPromptCheckManager.Instance.Recycle(transform);
		
	}
}
