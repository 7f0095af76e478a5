/*
 * Drives the player's HUD strip: health pips, the energy bar and its enlarge countdown, and the
 * collect and energy particles. GameData events feed health and energy in. A full bar either
 * starts enlarging at once or waits for the player state to become Run. While the countdown runs,
 * the bar shows the remaining enlarge time instead of energy. Energy updates are ignored until the
 * countdown ends or StopCountDown cuts it short, and both paths tell PlayerController to recover.
 */
using UnityEngine;
using System.Collections;

public class PlayerInfo : MonoBehaviour
{
	public static PlayerInfo Instance;

	public Transform hpFront;
	public tk2dSprite playerIcon;
	public tk2dClippedSprite getEnergyFront;
	public ParticleSystem EnergyPS;
	public ParticleSystem ChongNeng;
	
	float countValue;
	float countSumValue;
	
	bool isEnergyCountDown = false;
	
	void OnEnable()
	{
		// Set on each enable, so outside callers reach whichever instance was enabled last.
		Instance = this;
		GameData.Instance.PlayerHPEvent += PlayerHPCountChange;
		GameData.Instance.PlayerEnergyEvent += PlayerEnergyChange;
		playerIcon.SetSprite(ModelData.Instance.GetPlayerIcon(PlayerData.Instance.GetSelectedModel()));
	}

	void OnDisable()
	{
		GameData.Instance.PlayerHPEvent -= PlayerHPCountChange;
		GameData.Instance.PlayerEnergyEvent -= PlayerEnergyChange;
	}
	
	void PlayerHPCountChange(float hpNum)
	{
		// Child i stays lit while i < hpNum; for example, hpNum 2.5 lights children 0, 1 and 2 and
		// hides the rest.
		for(int i=0; i<hpFront.childCount; i++)
		{
			if(i < hpNum)
				hpFront.GetChild(i).gameObject.SetActive(true);
			else
				hpFront.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	void PlayerEnergyChange(float energyPercent)
	{
		// During enlarge the countdown owns the bar, so energy updates must not overwrite it.
		if(isEnergyCountDown)
			return;
		
		getEnergyFront.ClipRect = new Rect(0, 0, energyPercent, 1);
		
		if(energyPercent >= 1)
		{
			CheckAndStartEnlarge();
		}
	}
	
	bool IsCanEnlarge()
	{
		if(GameData.Instance.curPlayerState != PlayerState.Run)
			return false;
		return true;
	}
	
	void ChangePlayerState(PlayerState state)
	{
		switch(state)
		{
			case PlayerState.Run:
				StartCountDownEnergy();
				// The handler removes itself after the first Run, so a later return to Run does
				// not enlarge again.
				GameData.Instance.PlayerStateChangeEvent -= ChangePlayerState;
				break;
		}
	}
	
	public void CheckAndStartEnlarge()
	{
		if(IsCanEnlarge())
		{
			StartCountDownEnergy();
		}
		else
		{
			// If the player is not running, enlarging is deferred until the state changes to Run.
			GameData.Instance.PlayerStateChangeEvent += ChangePlayerState;
		}
	}
	
	void StartCountDownEnergy()
	{
		EnergyPS.gameObject.SetActive(true);
		EnergyPS.Play();
		// Stopping first means a new enlarge restarts the timer instead of running two countdowns.
		StopCoroutine("CountDown");
		isEnergyCountDown = true;
		// Duration is the base time scaled by the bonus; for example, 10 × 1.2 gives 12 seconds.
		countValue = GameData.EnlargeTime * GameData.Instance.EnlargeTimeAddPercent;
		countSumValue = countValue;
		// Zeroing stored energy means the bar refills from empty after enlarge.
		GameData.Instance.CurEnergyNum = 0;
		PlayerController.Instance.Enlarge();
		StartCoroutine("CountDown");
	}
	
	IEnumerator CountDown()
	{
		while(countValue > 0)
		{
			// Time does not drain while the game is paused.
			while(GameData.Instance.IsPause)
			{
				yield return 0;
			}
			countValue -= Time.deltaTime;
			// The bar shrinks with the remaining fraction; for example, 6 of 12 seconds left shows
			// half.
			getEnergyFront.ClipRect = new Rect(0, 0, countValue / countSumValue, 1);
			yield return 0;
		}
		isEnergyCountDown = false;
		PlayerController.Instance.Recovery();
		EnergyPS.Stop();
		EnergyPS.gameObject.SetActive(false);
	}
	
	public void StopCountDown()
	{
		// With no countdown running, this call has nothing to undo.
		if(!isEnergyCountDown)
		{
			return;
		}
		
		StopCoroutine("CountDown");
		// Mirrors the end of CountDown, but empties the bar at once.
		countValue = 0;
		getEnergyFront.ClipRect = new Rect(0, 0, countValue / countSumValue, 1);
		isEnergyCountDown = false;
		PlayerController.Instance.Recovery();
		EnergyPS.Stop();
		EnergyPS.gameObject.SetActive(false);
	}
	
	public void PlayCollectEffect()
	{
		if(!ChongNeng.gameObject.activeSelf)
		{
			ChongNeng.gameObject.SetActive(true);
		}
		
		ChongNeng.Play();
	}
}
