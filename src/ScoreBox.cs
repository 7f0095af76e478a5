using UnityEngine;

/// <summary>
/// The end of a run: credits the coins collected, shows score and coins, and offers the
/// end-of-level pack first. Its buttons wait until the pack is done (payBoxHide); back goes to
/// the menu. A won level records its stars, the targets its coins reached; once the pack is
/// done, each newly reached star's award shows, and its get button takes the award.
/// </summary>
public class ScoreBox : MonoBehaviour
{
	public static ScoreBox Instance;

	public EasyFontTextMesh scoreText;
	public EasyFontTextMesh coinText;
	public GameObject buttons;

	[HideInInspector]
	public bool payBoxHide;

	private int shownStar;
	private int reachedStar;

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		GameData gameData = GameData.Instance;
		gameData.IsGameEnd = true;
		PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, (int)gameData.CollectCoin);
		if (gameData.isWin)
		{
			int level = PlayerData.Instance.GetSelectedLevel();
			shownStar = PlayerData.Instance.GetLevelStarState(level);
			reachedStar = 0;
			foreach (int count in LevelData.Instance.GetLevelTargetCountArr(level))
			{
				reachedStar += gameData.CollectCoin >= count ? 1 : 0;
			}
			if (reachedStar > shownStar)
			{
				PlayerData.Instance.SetLevelStarState(level, reachedStar);
			}
		}
		PlayerData.Instance.SaveData();

		scoreText.text = ((int)gameData.ScoreCount).ToString();
		coinText.text = ((int)gameData.CollectCoin).ToString();
		payBoxHide = false;
		gameObject.SetActive(true);
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ScoreBox;
		GamePayBox.Instance.Show();
	}

	public void SetButtonDisable()
	{
		buttons.SetActive(false);
	}

	void Update()
	{
		if (!payBoxHide)
		{
			return;
		}
		buttons.SetActive(true);
		// Once the pack is done and nothing else shows, the back key is the score box's.
		if (GameBackClickManage.Instance.CurShowType == GameBackClickManage.ShowType.Null)
		{
			GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ScoreBox;
		}
		if (shownStar < reachedStar && GameBackClickManage.Instance.CurShowType == GameBackClickManage.ShowType.ScoreBox)
		{
			shownStar++;
			GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ShowAward;
			ShowAward.Instance.InitShowData((ShowAward.AwardType)shownStar, PlayerData.Instance.GetSelectedLevel());
			ShowAward.Instance.Show();
		}
	}

	/// <summary>
	/// The award popup's get button: adds the star's awards ("name=id=sprite=count", the id
	/// giving the item through AwardData) to the save, shows them and hides the popup.
	/// </summary>
	void GetStarAwardOnClick()
	{
		int level = PlayerData.Instance.GetSelectedLevel();
		foreach (string award in LevelData.Instance.GetLevelAwardStarStr((int)ShowAward.Instance.CurAwardType, level).Split('|'))
		{
			string[] awardDetail = award.Split('=');
			PlayerData.Instance.AddItemNum(AwardData.Instance.GetItemType(int.Parse(awardDetail[1])), int.Parse(awardDetail[3]));
		}
		PlayerData.Instance.SaveData();
		ShowAward.Instance.ShowAwardList(level);
		ShowAward.Instance.Hide();
	}

	public void BackOnClick()
	{
		if (!buttons.activeSelf)
		{
			return;
		}
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Application.LoadLevel("UIScene");
	}
}
