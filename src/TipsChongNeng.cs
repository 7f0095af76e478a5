/*
 * Plays a charge particle that flies from near the player toward a fixed point on screen.
 * PlayParticle applies the given material, picks a start position from the road and player state,
 * and tweens to endPos over 0.8 s. On high quality it then plays the player's collect effect. Two
 * seconds after starting, the object removes itself from the pool's ChongNeng list and is
 * recycled.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TipsChongNeng : MonoBehaviour
{
	public ParticleSystem chengNeng2;
	private PathologicalGames.SpawnPool TipObjPool;

	private Vector3 startPos = new Vector3 (-84, 0, 0);
	private Vector3 endPos = new Vector3 (-145, 332, 0);

	public void PlayParticle (Material material)
	{
		chengNeng2.GetComponent<Renderer>().material = material;

		// The tunnel road starts at y 100. Otherwise jump starts at 0, roll at -150 and any other
		// state at -100.
		if(GameData.Instance.CurPlayerRoadState == PlayerRoadState.TunnelRoad)
		{
			startPos = new Vector3(0, 100, 0);
		}
		else
		{
			switch(GameData.Instance.CurPlayerState)
			{
				case PlayerState.Jump:
				startPos = new Vector3(0, 0, 0);
				break;

				case PlayerState.Roll:
				startPos = new Vector3(0, -150, 0);
				break;

				default:
				startPos = new Vector3(0, -100, 0);
				break;
			}
		}

		transform.localPosition = startPos;
		chengNeng2.Play (); 

		HOTween.To (transform, 0.8f, new TweenParms ().Prop ("localPosition", endPos).OnComplete (PlaychengNeng3));
	
		StartCoroutine (Recycle ());
	
	}

	private void PlaychengNeng3()
	{
		if(QualitySetting.IsHighQuality)
		{
			PlayerInfo.Instance.PlayCollectEffect();
		}
	}

	private IEnumerator Recycle ()
	{
		// The 2 s delay outlasts the 0.8 s flight. The object leaves the pool's list before it is
		// recycled.
		yield return new WaitForSeconds (2.0f);
		TipPoolManager.Instance.RemoveChongNengInList (transform);
		TipPoolManager.Instance.Recycle (transform);
	}
}
