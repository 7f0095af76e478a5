/*
 * Shows a quit confirmation that slides down from above over a dimmed background; on the BaiDu
 * channel it instead saves and calls that channel's exit. Confirming saves, exits the pay manager
 * and quits; cancelling or Back slides the box away, deactivating it when the tween ends.
 */
using UnityEngine;
using Holoville.HOTween;
using PayBuild;

public class QuitGameBoxControl : UIBoxBase {
    //打开界面所需要的时间
    private float playTime = 0.3f;
    /// <summary>
    /// Off-screen start and end point of the slide; Show jumps here before tweening to the origin.
    /// </summary>
    private Vector3 hidePos = new Vector3(0, 800f, 0);

    public override void Init() {

    }

    public override void Show() {
        if(PlatformSetting.Instance.ChannelType == ChannelType.BaiDu) {
            PlayerData.Instance.SaveData();
            PlatformSetting.Instance.BaiDuExitGame();
        } else {
            transform.localPosition = hidePos;
            gameObject.SetActive(true);
            BlackBGControl.Instance.ShowBlackBG(9, playTime, 0.5f, EventLayer.UI);
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutBack));
        }
    }

    public override void Hide() {
        BlackBGControl.Instance.HideBlackBG(playTime, null);
        UIController.Instance.Hide(UIBoxType.QuitGameBox);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", hidePos).Ease(EaseType.EaseInBack).OnComplete(HideCall));
    }

    public override void Back() {
        // Ignores Back while a show or hide tween is running, so presses can't stack overlapping
        // tweens.
        if(HOTween.IsTweening(transform)) {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    private void HideCall()
    {
        // Called from Hide's OnComplete, so the box stays visible until the slide-out finishes.
        gameObject.SetActive(false);
    }

    private void CancleQuitOnClick() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    private void SureQuitOnClick() {
        // Saves first so progress is written before Application.Quit ends the app.
        PlayerData.Instance.SaveData();
        PayBuildPayManage.Instance.Exit();
        Application.Quit();
    }

}
