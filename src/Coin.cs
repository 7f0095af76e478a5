/*
 * A pickup coin. Collecting it plays the player's coin particle, adds the current coin multiple to
 * the collected coins, plays a sound and hides the coin. On high quality it also places a UI coin
 * effect.
 */
using UnityEngine;
using PathologicalGames;

public class Coin : PropsBase 
{
	private SpawnPool itemPool;
	
	public override void Init()
	{
		base.Init();
	}
	
	public override void GetItem()
	{
		PlayerController.Instance.PlayGetCoinParticle();
        GameData.Instance.CollectCoin += GameData.Instance.CoinMultiple;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Get);
        HideObj();
        if (QualitySetting.IsHighQuality)
        {
            CollectEffectManager.Instance.Place("UICoin", new Vector3(47,375,0));
        }
	}
	
	public override void PlayItemAnimation()
	{
		GetComponent<Animation>().Play();
	}
	
	public override void Reset()
	{
		base.Reset();
		GetComponent<Animation>().Stop();
	}
}
