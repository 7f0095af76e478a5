using UnityEngine;

/// <summary>
/// The back key in the run. CurShowType names what shows; the key goes to that window's back or
/// hide, and in the run itself it opens the pause box. AndroidBackKeyEnable turns the key off
/// while a countdown or an effect plays. The menu's windows that set CurShowType too leave the
/// key to UIController there.
/// </summary>
public class GameBackClickManage : MonoSingletonBase<GameBackClickManage>
{
	public enum ShowType
	{
		Null,
		Game,
		PauseBox,
		ShopBox,
		ModelBox,
		OneKeyFullLevelBox,
		GamePayBox,
		ShowAward,
		ScoreBox,
		RebornBox,
	}

	[HideInInspector]
	public ShowType CurShowType = ShowType.Null;
	[HideInInspector]
	public ShowType PreType = ShowType.Null;
	[HideInInspector]
	public bool AndroidBackKeyEnable = true;

	void Update()
	{
		if (!AndroidBackKeyEnable || !Input.GetKeyDown(KeyCode.Escape) || Application.loadedLevelName.CompareTo("PlayGameScene") != 0)
		{
			return;
		}

		switch (CurShowType)
		{
			case ShowType.Game:
				PauseBox.Instance.Show();
				break;
			case ShowType.PauseBox:
				PauseBox.Instance.ContinueOnClick();
				break;
			case ShowType.ShopBox:
				GameShopBox.Instance.BackOnClick();
				break;
			case ShowType.ModelBox:
				GameMoneyBox.Instance.BackOnClick();
				break;
			case ShowType.OneKeyFullLevelBox:
				GameOneKeyFullLevelBox.Instance.HideSecondSure();
				break;
			case ShowType.GamePayBox:
				GamePayBox.Instance.BackOnClick();
				break;
			case ShowType.ShowAward:
				ShowAward.Instance.Hide();
				break;
			case ShowType.ScoreBox:
				ScoreBox.Instance.BackOnClick();
				break;
		}
	}
}
