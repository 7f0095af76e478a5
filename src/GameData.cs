using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The state of one run. HP, energy, distance, score and the player's state are properties that
/// raise their events when they change; the distance grows by runSpeed while the run is started,
/// not paused and the player not dead.
/// </summary>
public class GameData : MonoSingletonBase<GameData>
{
	public event Action<float> PlayerHPEvent;
	public event Action<float> PlayerEnergyEvent;
	public event Action<float> RunDistanceEvent;
	public event Action<float> ScoreCountEvent;
	public event Action<PlayerState> PlayerStateChangeEvent;

	public static float MagnetUseTime = 10f;
	public static float MultipleCoinUseTime = 15f;
	public static float AircraftTime = 8f;
	public static float ProtectShieldTime = 10f;
	public static float EnlargeTime = 8f;
	public static float MustKillDistance = 150f;
	public static float MaxEnergyNum = 100f;
	public static float EnergyPerKill = 25f;

	public float MagnetUseTimeAddPercent = 1f;
	public float EnlargeTimeAddPercent = 1f;
	public float ProtectShieldTimeAddPercent = 1f;

	public bool isStartRun;
	public bool IsPause;
	public bool IsDead;
	public bool IsGameEnd;
	public bool isWin;
	public bool IsWuJingMode;

	public float runSpeed = 20f;
	public float origRunSpeed = 20f;
	public float maxRunSpeed = 40f;
	public float specialEventSpeed;

	public bool isInSpecialEvent;
	public bool isSpecialEventLong;
	public ItemType specialEventType;

	public int selectedModelId;
	public float CoinMultiple = 1f;
	public float CollectCoin;
	public int UsePropsCounts;
	public float WuJinHighestScore;

	public int DiQiXiCount;
	public int FengQiXiCount;
	public int GuangQiXiCount;
	public int HuoQiXiCount;
	public int JinQiXiCount;

	[HideInInspector]
	public PlayerState curPlayerState = PlayerState.Run;
	private PlayerRoadState curPlayerRoadState = PlayerRoadState.Null;
	private float playerHP;
	private float curEnergyNum;
	private float runDistance;
	private float scoreCount;

	public PlayerState CurPlayerState
	{
		get { return curPlayerState; }
		set
		{
			curPlayerState = value;
			if (PlayerStateChangeEvent != null)
			{
				PlayerStateChangeEvent(value);
			}
		}
	}

	public PlayerRoadState CurPlayerRoadState
	{
		get { return curPlayerRoadState; }
		set { curPlayerRoadState = value; }
	}

	public float PlayerHP
	{
		get { return playerHP; }
		set
		{
			playerHP = value;
			if (PlayerHPEvent != null)
			{
				PlayerHPEvent(value);
			}
		}
	}

	/// <summary>
	/// The event hands on the share of MaxEnergyNum, 0 to 1.
	/// </summary>
	public float CurEnergyNum
	{
		get { return curEnergyNum; }
		set
		{
			curEnergyNum = Mathf.Clamp(value, 0, MaxEnergyNum);
			if (PlayerEnergyEvent != null)
			{
				PlayerEnergyEvent(curEnergyNum / MaxEnergyNum);
			}
		}
	}

	public float RunDistance
	{
		get { return runDistance; }
		set
		{
			runDistance = value;
			if (RunDistanceEvent != null)
			{
				RunDistanceEvent(value);
			}
		}
	}

	/// <summary>
	/// One point a metre run and ten a coin.
	/// </summary>
	public float ScoreCount
	{
		get { return scoreCount; }
		set
		{
			scoreCount = value;
			if (ScoreCountEvent != null)
			{
				ScoreCountEvent(value);
			}
		}
	}

	void Update()
	{
		if (!isStartRun || IsPause || IsDead)
		{
			return;
		}
		RunDistance += runSpeed * Time.deltaTime;
		ScoreCount = (int)RunDistance + CollectCoin * 10;
	}

	/// <summary>
	/// HP 0 ends the run; the endless mode keeps its best score.
	/// </summary>
	public void Dead()
	{
		IsDead = true;
		IsGameEnd = true;
		if (IsWuJingMode && ScoreCount > WuJinHighestScore)
		{
			WuJinHighestScore = ScoreCount;
			PlayerPrefs.SetInt("WuJinHighestScore", (int)ScoreCount);
		}
		ScoreBox.Instance.Show();
	}

	public IEnumerator HideSpecialEventSkillPanel(float time)
	{
		yield return new WaitForSeconds(time);
		PlayerUI.Instance.HideSpecialEventSkill();
	}
}
