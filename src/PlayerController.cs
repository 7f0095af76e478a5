/*
 * Drives the hero each frame while a run is going and sorts every trigger it enters. Update moves
 * the hero and turns arrow keys into a jump or roll that falls back to Run after actionTime. It
 * then starts the animations of near items, pulls coins in while a magnet lasts, and counts down
 * the prop timers. CurPlayerState, CoinMultiple and runSpeed live in GameData.Instance and are
 * shared with the rest of the game. OnTriggerEnter either recycles a passed item group and makes
 * the next one, or decides whether a hurting item is knocked away or met normally.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero on the road: runs forward at GameData.runSpeed, jumps (Up) or rolls (Down) for a short
/// time, starts each item's animation once when it comes near, and meets items through its
/// trigger. Also keeps the timers of the props: magnet, double coin, shield, flight, must-kill.
/// </summary>
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// What lets the player knock a hurting item away instead of being hurt.
	/// </summary>
	public enum MustKillKind
	{
		ProtectShield,
		Enlarge,
		Fly,
		MustKill,
	}

	public static PlayerController Instance;

	public ParticleSystem speedUpParticle;
	public ParticleSystem getCoinParticle;

	[HideInInspector]
	public bool speedUpLooping;

	private float actionTime = 0.6f;      //跳跃、翻滚的时间
	private float animationDistance = 60f; //物品开始动画的距离
	private float magnetDistance = 30f;    //磁铁吸取金币的距离

	private float actionCountDown;
	private float magnetTime;
	private float multipleCoinTime;
	private float protectShieldTime;
	private float flyTime;
	private float mustKillDistance;

	/// <summary>
	/// Items whose animation has started. HashSet.Add returns false on a repeat, so each item plays
	/// once until its group is left and it is removed again.
	/// </summary>
	private HashSet<ItemBase> playedItems = new HashSet<ItemBase>();

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		GameData gameData = GameData.Instance;
		// Before the run starts, while paused or after death, nothing moves or reacts to keys, and
		// the prop timers freeze too.
		if (!gameData.isStartRun || gameData.IsPause || gameData.IsDead)
		{
			return;
		}

		float delta = Time.deltaTime;
		// Forward is local z, by speed times frame time: runSpeed 20 over a 0.02 s frame moves
		// 0.4.
		transform.localPosition += new Vector3(0, 0, gameData.runSpeed * delta);

		// Keys are read only in Run, so a jump or roll can't start during another action, flight
		// or enlargement.
		if (gameData.CurPlayerState == PlayerState.Run)
		{
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				StartAction(PlayerState.Jump);
			}
			else if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				StartAction(PlayerState.Roll);
			}
		}
		else if (gameData.CurPlayerState == PlayerState.Jump || gameData.CurPlayerState == PlayerState.Roll)
		{
			actionCountDown -= delta;
			if (actionCountDown <= 0)
			{
				gameData.CurPlayerState = PlayerState.Run;
			}
		}

		CheckNearItems();
		CountDownProps(gameData, delta);
	}

	void StartAction(PlayerState state)
	{
		actionCountDown = actionTime;
		GameData.Instance.CurPlayerState = state;
	}

	void CheckNearItems()
	{
		// Walks copies of both lists, so a list changing inside the loop doesn't break the
		// enumeration.
		foreach (Transform group in CreateItemGroupManage.Instance.itemGroupList.ToArray())
		{
			foreach (Transform item in group.GetComponent<ItemGroup>().itemList.ToArray())
			{
				ItemBase itemBase = item.GetComponent<ItemBase>();
				float distance = item.position.z - transform.position.z;
				if (itemBase == null || !item.gameObject.activeInHierarchy || distance < 0)
				{
					continue;
				}
				if (distance < animationDistance && playedItems.Add(itemBase))
				{
					itemBase.PlayItemAnimation();
				}
				// Only coins within 30 units are pulled in, and isUseAbsorbing stops a coin from
				// being started twice.
				if (magnetTime > 0 && distance < magnetDistance && itemBase is Coin && !itemBase.isUseAbsorbing)
				{
					itemBase.UseAbsorbAnim(transform);
				}
			}
		}
	}

	void CountDownProps(GameData gameData, float delta)
	{
		// Decremented with no floor; only the magnetTime > 0 test matters, so a negative value
		// just means off.
		magnetTime -= delta;
		if (protectShieldTime > 0)
		{
			protectShieldTime -= delta;
			if (protectShieldTime <= 0)
			{
				PlayerUI.Instance.ProtectShieldParticle.Stop();
				PlayerUI.Instance.ProtectShieldParticle.gameObject.SetActive(false);
			}
		}
		if (multipleCoinTime > 0)
		{
			multipleCoinTime -= delta;
			if (multipleCoinTime <= 0)
			{
				// When the double-coin time ends, the multiple drops to 2 if the permanent double
				// coin is owned, else to 1.
				gameData.CoinMultiple = PlayerData.Instance.GetForeverMultipleCoin() == 1 ? 2 : 1;
			}
		}
		if (flyTime > 0)
		{
			flyTime -= delta;
			if (flyTime <= 0)
			{
				gameData.CurPlayerState = PlayerState.Run;
			}
		}
		// Counts down run distance, not time: 100 units at runSpeed 20 lasts 5 seconds.
		mustKillDistance -= gameData.runSpeed * delta;
	}

	void OnTriggerEnter(Collider col)
	{
		GameData gameData = GameData.Instance;
		if (gameData.IsDead)
		{
			return;
		}

		// 离开障碍组：回收这个障碍组并生成下一个
		if (col.name == "LeaveItemGroupCollider")
		{
			Transform group = col.transform.parent;
			foreach (Transform item in group.GetComponent<ItemGroup>().itemList)
			{
				// Forgetting these items lets pooled ones animate again when they come back in a
				// new group.
				playedItems.Remove(item.GetComponent<ItemBase>());
			}
			CreateItemGroupManage.Instance.RemoveItemGroup(group);
			CreateItemGroupManage.Instance.CreateRandomItemGroup();
			return;
		}

		ItemBase itemBase = col.GetComponent<ItemBase>();
		if (itemBase == null)
		{
			return;
		}
		// Order of precedence for a hurting item: shield, enlargement, flight, then must-kill
		// distance. Anything else, including non-hurting items, goes to GetItem.
		if (itemBase.IsHurtPlayer && CheckProtectShield())
		{
			itemBase.MustKillEffect(MustKillKind.ProtectShield);
		}
		else if (itemBase.IsHurtPlayer && gameData.CurPlayerState == PlayerState.Enlarge)
		{
			itemBase.MustKillEffect(MustKillKind.Enlarge);
		}
		else if (itemBase.IsHurtPlayer && gameData.CurPlayerState == PlayerState.Fly)
		{
			itemBase.MustKillEffect(MustKillKind.Fly);
		}
		else if (itemBase.IsHurtPlayer && mustKillDistance > 0)
		{
			itemBase.MustKillEffect(MustKillKind.MustKill);
		}
		else
		{
			itemBase.GetItem();
		}
	}

	public void PlayGetCoinParticle()
	{
		getCoinParticle.gameObject.SetActive(true);
		getCoinParticle.Play();
	}

	public void StartMagnetCheck(float time)
	{
		magnetTime = time;
	}

	public void StartMultipleCoin(float time)
	{
		multipleCoinTime = time;
		GameData.Instance.CoinMultiple = 2;
	}

	public void StartFly(float time)
	{
		flyTime = time;
		GameData.Instance.CurPlayerState = PlayerState.Fly;
	}

	/// <summary>
	/// Knocks away what the player meets until it has run the given distance.
	/// </summary>
	public void StartMustKillSkill(float distance)
	{
		mustKillDistance = distance;
	}

	/// <summary>
	/// Uses one owned shield, if there is one, and guards the player for the time.
	/// </summary>
	public void ShowProtectShield(float time)
	{
		protectShieldTime = time;
		PlayerUI.Instance.ProtectShieldParticle.gameObject.SetActive(true);
		PlayerUI.Instance.ProtectShieldParticle.Play();
		int shieldNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield);
		// The shield starts even with none owned; the count only drops when it is above zero.
		if (shieldNum > 0)
		{
			PlayerData.Instance.SetItemNum(PlayerData.ItemType.ProtectShield, shieldNum - 1);
		}
	}

	public bool CheckProtectShield()
	{
		return protectShieldTime > 0;
	}

	public void Enlarge()
	{
		GameData.Instance.CurPlayerState = PlayerState.Enlarge;
		transform.localScale = Vector3.one * 2;
	}

	public void Recovery()
	{
		GameData.Instance.CurPlayerState = PlayerState.Run;
		transform.localScale = Vector3.one;
	}
}
