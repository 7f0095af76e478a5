using UnityEngine;

/// <summary>
/// The pause window of the run: Show stops the run, going on counts down through GameResumeBox.
/// </summary>
public class PauseBox : MonoBehaviour
{
	public static PauseBox Instance;

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		GameData.Instance.IsPause = true;
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.PauseBox;
		GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
		BlackBGControl.Instance.ShowBlackBG(50, 0.3f, 0.5f, EventLayer.Dialog);
		gameObject.SetActive(true);
	}

	public void ContinueOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
		BlackBGControl.Instance.HideBlackBG(0.3f, null);
		gameObject.SetActive(false);
		GameResumeBox.Instance.Show();
	}
}
