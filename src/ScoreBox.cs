using UnityEngine;

/// <summary>
/// The end of a run: credits the coins collected, shows score and coins, and offers the
/// end-of-level pack first. Its buttons wait until the pack is done (payBoxHide); back goes to
/// the menu.
/// </summary>
public class ScoreBox : MonoBehaviour
{
	public static ScoreBox Instance;

	public EasyFontTextMesh scoreText;
	public EasyFontTextMesh coinText;
	public GameObject buttons;

	[HideInInspector]
	public bool payBoxHide;

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		GameData gameData = MonoSingletonBase<GameData>.Instance;
		gameData.IsGameEnd = true;
		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Coin, (int)gameData.CollectCoin);
		SingletonBase<PlayerData>.Instance.SaveData();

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
