/*
 * Runs the in-run item buttons (magnet, coin multiplier, shield, must-kill, aircraft) and their
 * count labels. Each use handler checks the player's state, spends a held item or pays its price
 * from a currency. When the player can't pay, it pauses the game, opens the gift box and records
 * click_type. BuyPropsCallBack then unpauses and replays that click. PlayerData change events keep
 * the labels current and can raise a shield automatically. A timed special-event panel offers
 * either the magnet or the must-kill button.
 */
using UnityEngine;

public class PlayerUI : MonoBehaviour
{
	public static PlayerUI Instance;
	
	public ParticleSystem ProtectShieldParticle;
	
	public UIProgress CoinMultipleTimeProgress;
	public UIProgress MagnetTimeProgress;
	public UIProgress ProtectOnceTimeProgress;

	public UIItemData MagnetItemData;
	public UIItemData MultipleCoinItemData;
	public UIItemData ShieldItemData;
	public UIItemData MustKillItemData;
	public UIItemData AircraftItemData;
	public UIItemData SpecialEventSkillMagnetItemData;
	public UIItemData SpecialEventSkillMustKillItemData;
	
	public GameObject SpeicalEventSkillPanel;
	public ParticleSystem SpeicalEventSkillParticle;
	
	int magnetNum;
	int multipleCoinNum;
	int ShieldNum;
	int MustKillNum;
	int AircraftNum;

	/// <summary>
	/// Remembers which item click was interrupted by a purchase, so BuyPropsCallBack can replay it.
	/// </summary>
	PlayerData.ItemType click_type;

	public void Init()
	{
		// Instance is assigned here, not in OnEnable; the change handlers below reach labels
		// through Instance, so Init must run before those events fire.
		Instance = this;

		MagnetItemData.Init(PlayerData.ItemType.Magnet);
		
		MultipleCoinItemData.Init(PlayerData.ItemType.MultipleCoin);
		
		ShieldItemData.Init(PlayerData.ItemType.ProtectShield);
		
		MustKillItemData.Init(PlayerData.ItemType.MustKill);
		
		AircraftItemData.Init(PlayerData.ItemType.Aircraft);
	}
	
	public void ShowSpecialEventSkill()
	{
		// AwardEvent offers the magnet; every other event type offers must-kill.
		if(GameData.Instance.specialEventType == ItemType.AwardEvent)
		{
			SpecialEventSkillMagnetItemData.Init(PlayerData.ItemType.Magnet);
			SpecialEventSkillMagnetItemData.gameObject.SetActive(true);
			SpecialEventSkillMustKillItemData.gameObject.SetActive(false);
		}
		else
		{
			SpecialEventSkillMustKillItemData.Init(PlayerData.ItemType.MustKill);
			SpecialEventSkillMustKillItemData.gameObject.SetActive(true);
			SpecialEventSkillMagnetItemData.gameObject.SetActive(false);
		}
		
		SpeicalEventSkillPanel.SetActive(true);
		SpeicalEventSkillParticle.gameObject.SetActive(true);
		SpeicalEventSkillParticle.Play();
		
		// The hide runs as a coroutine on GameData with argument 6, so it outlives this
		// component's own coroutines.
		GameData.Instance.StartCoroutine(GameData.Instance.HideSpecialEventSkillPanel(6));
	}
	
	public void HideSpecialEventSkill()
	{
		SpeicalEventSkillPanel.SetActive(false);
		SpeicalEventSkillParticle.gameObject.SetActive(false);
		SpeicalEventSkillParticle.Stop();
	}

	void PauseOnClick ()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		PauseBox.Instance.Show();
	}

	void UseSpecialItemMagnetOnClick()
	{
		UseMagnetOnClick();
		
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.SpecialEventUseItem, "使用道具", "Magnet");
	}
	
	void UseMagnetOnClick ()
	{
		// No magnet while enlarged, in the new-player state, or dead; the click is dropped without
		// a sound.
		if(GameData.Instance.curPlayerState == PlayerState.Enlarge)
		{
			return;
		}
		
		if(PlayerData.Instance.GetNewPlayerState())
		{
			return;
		}
		
		if(GameData.Instance.IsDead)
		{
			return;
		}
		
		// Using the item from the special-event slot also dismisses that panel.
		if(SpecialEventSkillMagnetItemData.gameObject.activeInHierarchy)
		{
			HideSpecialEventSkill();
		}

		magnetNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet);
		if(magnetNum <= 0)
		{
			// With none held, the price comes from BuySkillData entry 7, paid in that entry's
			// currency. For example, a cost of 30 against 20 held opens the gift box instead.
			int iNeedAmountJewelToBuy = int.Parse(BuySkillData.Instance.GetCost(7));
			int iAmountData = PlayerData.Instance.GetItemNum(BuySkillData.Instance.GetBuyType(7));
			if(iAmountData >= iNeedAmountJewelToBuy)
			{
				PlayerData.Instance.ReduceItemNum(BuySkillData.Instance.GetBuyType(7), iNeedAmountJewelToBuy);
			}
			else
			{
				// The game stays paused until BuyPropsCallBack clears IsPause.
				GameData.Instance.IsPause = true;
				GameGiftBox.Instance.Show((PlayerData.ItemType)System.Enum.Parse(typeof(PlayerData.ItemType), BuySkillData.Instance.GetBuyType(7)),true);
				click_type = PlayerData.ItemType.Magnet;
				return;
			}
		}
		else
		{
			magnetNum -= 1;
			PlayerData.Instance.SetItemNum(PlayerData.ItemType.Magnet, magnetNum);
			
			if(!GameData.Instance.IsWuJingMode)
			{
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.UseMagnet, "寻宝模式中每一关主动使用磁铁的情况.", "Level_" + PlayerData.Instance.GetSelectedLevel());
			}
		}
		
		// Reached either by paying or by spending a held item, so both paths count as one prop
		// use.
		GameData.Instance.UsePropsCounts += 1;
		
		PlayerController.Instance.StartMagnetCheck(GameData.MagnetUseTime);
		
		// Buy and use are both reported at the full price, even when a held item was spent.
		int costOfJewel = int.Parse(BuySkillData.Instance.GetCost(7));
		CollectInfoEvent.Instance.buy("citie", 1, costOfJewel);
		CollectInfoEvent.Instance.use("citie", 1, costOfJewel);
	}

	void UseShieldOnClick ()
	{
		if(GameData.Instance.curPlayerState == PlayerState.Enlarge)
		{
			return;
		}
		
		if(PlayerData.Instance.GetNewPlayerState())
		{
			return;
		}
		
		if(GameData.Instance.IsDead)
		{
			return;
		}
		
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		
		ProtectShieldBox.Instance.Show();
	}
	
	void UseSpecialItemMustKillOnClick()
	{
		UseMustKillOnClick();
		
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.SpecialEventUseItem, "使用道具", "MustKill");
	}
	
	void UseMustKillOnClick ()
	{
		if(GameData.Instance.curPlayerState == PlayerState.Enlarge)
		{
			return;
		}
		// Must-kill is also refused while flying, preparing to fly or spring-jumping.
		if(GameData.Instance.CurPlayerState == PlayerState.Fly || GameData.Instance.CurPlayerState == PlayerState.PreFly || GameData.Instance.CurPlayerState == PlayerState.SpringJump)
		{
			return;
		}

		if(PlayerData.Instance.GetNewPlayerState())
		{
			return;
		}
		
		if( GameData.Instance.IsDead)
		{
			return;
		}
		
		if(SpecialEventSkillMustKillItemData.gameObject.activeInHierarchy)
		{
			HideSpecialEventSkill();
		}

		MustKillNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.MustKill);
		if(MustKillNum <= 0)
		{
			// Same pay-or-spend flow as the magnet, priced by BuySkillData entry 6.
			int iNeedAmountJewelToBuy = int.Parse(BuySkillData.Instance.GetCost(6));
			int iAmountData = PlayerData.Instance.GetItemNum(BuySkillData.Instance.GetBuyType(6));
			if(iAmountData >= iNeedAmountJewelToBuy)
			{
				PlayerData.Instance.ReduceItemNum(BuySkillData.Instance.GetBuyType(6), iNeedAmountJewelToBuy);
			}
			else
			{
				GameData.Instance.IsPause = true;
				GameGiftBox.Instance.Show((PlayerData.ItemType)System.Enum.Parse(typeof(PlayerData.ItemType), BuySkillData.Instance.GetBuyType(6)),true);
				click_type = PlayerData.ItemType.MustKill;
				return;
			}			
		}
		else
		{
			MustKillNum -= 1;
			PlayerData.Instance.SetItemNum(PlayerData.ItemType.MustKill, MustKillNum);
			
			if(!GameData.Instance.IsWuJingMode)
			{
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.UseMustKill, "寻宝模式中每一关主动使用必杀的情况.", "Level_" + PlayerData.Instance.GetSelectedLevel());
			}
		}

		GameData.Instance.UsePropsCounts += 1;

		PlayerController.Instance.StartMustKillSkill(GameData.MustKillDistance);
		
		int costOfJewel = int.Parse(BuySkillData.Instance.GetCost(6));
		CollectInfoEvent.Instance.buy("dazhao", 1, costOfJewel);
		CollectInfoEvent.Instance.use("dazhao", 1, costOfJewel);
	}

	void UseMultipleCoinOnClick ()
	{
		// Unlike magnet and must-kill, the coin multiplier and aircraft are blocked only by death.
		if(GameData.Instance.IsDead)
		{
			return;
		}
		

		multipleCoinNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.MultipleCoin);
		if(multipleCoinNum <= 0)
		{
			// Priced by entry 5, always in Jewel rather than a currency read from BuySkillData.
			int iNeedAmountJewelToBuy = int.Parse(BuySkillData.Instance.GetCost(5));
			
			int iAmountData = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
			if(iAmountData >= iNeedAmountJewelToBuy)
			{
				PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, iNeedAmountJewelToBuy);
			}
			else
			{
				GameData.Instance.IsPause = true;
				GameGiftBox.Instance.Show(PlayerData.ItemType.Jewel,true);
				click_type = PlayerData.ItemType.MultipleCoin;
				return;
			}
			
		}
		else
		{
			multipleCoinNum -= 1;
			PlayerData.Instance.SetItemNum(PlayerData.ItemType.MultipleCoin, multipleCoinNum);
		}
		
		GameData.Instance.UsePropsCounts += 1;

		PlayerController.Instance.StartMultipleCoin(GameData.MultipleCoinUseTime);
		
		// The button hides after one use.
		MultipleCoinItemData.gameObject.SetActive(false);
		
		CollectInfoEvent.Instance.buy("MultipleCoin", 1, int.Parse(BuySkillData.Instance.GetCost(5)));
		CollectInfoEvent.Instance.use("MultipleCoin", 1, int.Parse(BuySkillData.Instance.GetCost(5)));
	}

	void UseAircraftOnClick ()
	{
		if(GameData.Instance.IsDead)
		{
			return;
		}
		
		AircraftNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Aircraft);
		if(AircraftNum <= 0)
		{
			// Priced by entry 4 in Jewel; the button also hides after use.
			int iNeedAmountJewelToBuy = int.Parse(BuySkillData.Instance.GetCost(4));
			int iAmountData = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
			if(iAmountData >= iNeedAmountJewelToBuy)
			{
				PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, iNeedAmountJewelToBuy);
			}
			else
			{
				GameData.Instance.IsPause = true;
				GameGiftBox.Instance.Show(PlayerData.ItemType.Jewel,true);
				click_type = PlayerData.ItemType.Aircraft;
				return;
			}	
			
		}
		else
		{
			AircraftNum -= 1;
			PlayerData.Instance.SetItemNum(PlayerData.ItemType.Aircraft, AircraftNum);
		}
		
		GameData.Instance.UsePropsCounts += 1;

		PlayerController.Instance.StartFly(GameData.AircraftTime);
		
		AircraftItemData.gameObject.SetActive(false);
		
		CollectInfoEvent.Instance.buy("Aircraft", 1, int.Parse(BuySkillData.Instance.GetCost(4)));
		CollectInfoEvent.Instance.use("Aircraft", 1, int.Parse(BuySkillData.Instance.GetCost(4)));
	}
	
	public void BuyPropsCallBack(string result)
	{
		// Unpaused on both results, since each use handler paused before opening the gift box.
		GameData.Instance.IsPause = false;
		if(result.CompareTo("Success") == 0)
		{
			// Replaying the handler re-runs its guards; with the currency now topped up, it
			// deducts the price and applies the item.
			switch(click_type)
			{
				case PlayerData.ItemType.Aircraft:
					UseAircraftOnClick();
					break;
				case PlayerData.ItemType.Magnet:
					UseMagnetOnClick();
					break;
				case PlayerData.ItemType.MultipleCoin:
					UseMultipleCoinOnClick();
					break;
				case PlayerData.ItemType.MustKill:
					UseMustKillOnClick();
					break;
				case PlayerData.ItemType.ProtectShield:
					UseShieldOnClick();
					break;
			}
		}
		else
		{
			Debug.Log("Buy Jewel Fail!");
		}
	}

	/// <summary>
	/// Each subscription is removed in OnDisable, so a re-enabled object does not receive each
	/// event twice.
	/// </summary>
	void OnEnable ()
	{
		PlayerData.Instance.MagnetChangeEvent += MagnetChange;
		PlayerData.Instance.MultipleCoinChangeEvent += MultipleChange;
		PlayerData.Instance.ShieldChangeEvent += ShieldChange;
		PlayerData.Instance.MustKillChangeEvent += MustKillChange;
		PlayerData.Instance.AircraftChangeEvent += AircraftChange;
	}
	
	void OnDisable()
	{
		PlayerData.Instance.MagnetChangeEvent -= MagnetChange;
		PlayerData.Instance.MultipleCoinChangeEvent -= MultipleChange;
		PlayerData.Instance.ShieldChangeEvent -= ShieldChange;
		PlayerData.Instance.MustKillChangeEvent -= MustKillChange;
		PlayerData.Instance.AircraftChangeEvent -= AircraftChange;
	}
	
	void MagnetChange(int magnet)
	{
		Instance.MagnetItemData.SetNumberText(magnet);
		Instance.SpecialEventSkillMagnetItemData.SetNumberText(magnet);
	}
	
	void MultipleChange(int multipleCoin)
	{
		Instance.MultipleCoinItemData.SetNumberText(multipleCoin);
	}
	
	void ShieldChange(int shield)
	{
		Instance.ShieldItemData.SetNumberText(shield);
		
		// A positive shield count mid-run raises a shield when none is active. Its duration is the
		// base time times the bonus; for example, 5 × 1.5 gives 7.5.
		if(shield > 0 && GameData.Instance.isStartRun && !GameData.Instance.IsGameEnd && !PlayerController.Instance.CheckProtectShield())
		{
			PlayerController.Instance.ShowProtectShield(GameData.ProtectShieldTime * GameData.Instance.ProtectShieldTimeAddPercent);
		}
	}
	
	void MustKillChange(int mustkill)
	{
		Instance.MustKillItemData.SetNumberText(mustkill);
		Instance.SpecialEventSkillMustKillItemData.SetNumberText(mustkill);
	}
	
	void AircraftChange(int aircraft)
	{
		Instance.AircraftItemData.SetNumberText(aircraft);
	}
}
