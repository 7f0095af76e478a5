/*
 * Counts down 3, 2, 1 on a sprite before unpausing the game, keeping input on the dialog layer and
 * the Android back key off meanwhile. Show starts the countdown; ResumeGame restores the same
 * unpaused state at once. Instance is set only when Init runs.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GameResumeBox : MonoBehaviour {

    public static GameResumeBox Instance;
    public tk2dSprite NumberText;
	public void Init () {
        Instance = this;
	}
    public void Show()
    {
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
        GameBackClickManage.Instance.AndroidBackKeyEnable = false;
        StartCoroutine("StartNumberEffect");
    }
    IEnumerator StartNumberEffect()
    {
        yield return new WaitForSeconds(0.2f);
        NumberText.gameObject.SetActive(true);
        // Each number takes 0.8 s (0.2 + 0.6), so unpausing happens about 2.6 s after Show.
        int number = 3;
        while (number > 0)
        {
            // The sprite is picked by the digit's text, such as "3".
            NumberText.SetSprite(number.ToString());

            // From tweens localScale from 1,1,1 back to the transform's current scale over 0.2 s.
            HOTween.From(NumberText.transform,0.2f,new TweenParms().Prop("localScale",new Vector3(1,1,1)));
            yield return new WaitForSeconds(0.2f);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CountDown);
            yield return new WaitForSeconds(0.6f);
            number--;
        }
        NumberText.gameObject.SetActive(false);
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        GameData.Instance.IsPause = false;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    }
    public void ResumeGame()
    {
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        GameData.Instance.IsPause = false;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    }
}
