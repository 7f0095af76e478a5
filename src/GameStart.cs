using UnityEngine;

/// <summary>
/// The start of PlayGameScene: Inits the run's windows and bars, sets GameData up for the run
/// from the player's save, lays the start road and the first item groups, and starts running.
/// </summary>
public class GameStart : MonoBehaviour
{
	public GameShopBox gameShopBox;
	public GameMoneyBox gameMoneyBox;
	public GameModelBox gameModelBox;
	public PlayerUI playerUI;
	public GamePayBox gamePayBox;
	public GameResumeBox gameResumeBox;
	public GiftBox giftBox;
	public PauseBox pauseBox;
	public ProtectShieldBox protectShieldBox;
	public ScoreBox scoreBox;

	public float startRunSpeed = 20f;
	public float maxRunSpeed = 40f;

	void Start()
	{
		gameShopBox.Init();
		gameMoneyBox.Init();
		gameModelBox.Init();
		playerUI.Init();
		gamePayBox.Init();
		gameResumeBox.Init();
		giftBox.Init();
		pauseBox.Init();
		protectShieldBox.Init();
		scoreBox.Init();

		PlayerData playerData = PlayerData.Instance;
		GameData gameData = GameData.Instance;
		gameData.IsWuJingMode = playerData.GetGameMode().CompareTo("WuJin") == 0;
		gameData.selectedModelId = playerData.GetSelectedModel();
		gameData.runSpeed = startRunSpeed;
		gameData.origRunSpeed = startRunSpeed;
		gameData.maxRunSpeed = maxRunSpeed;
		gameData.CoinMultiple = playerData.GetForeverMultipleCoin() == 1 ? 2 : 1;
		gameData.WuJinHighestScore = PlayerPrefs.GetInt("WuJinHighestScore");
		gameData.PlayerHP = ModelData.Instance.GetHP(gameData.selectedModelId);
		gameData.CurEnergyNum = 0;
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;

		CreateRoadManage.Instance.CreateRoad(RoadType.Straight, CreateRoadManage.EachRoadLength, true);
		CreateItemGroupManage.Instance.Init();
		gameData.isStartRun = true;
	}
}
