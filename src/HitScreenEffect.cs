/*
 * Plays a one-at-a-time hit overlay: a monster sprite flies in from the side the hit came from,
 * shakes the camera when it arrives, slides down and is hidden again. isShowing blocks new calls
 * until the running coroutine clears it at its end. Instance is assigned in Start.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class HitScreenEffect : MonoBehaviour {

    public static HitScreenEffect Instance;
    public Transform HitMonster;
    public bool isShowing;

	void Start () {
        Instance = this;
	}

    public void ShowHitEffect(Vector3 flyPos)
    {
        if (isShowing)
        {
            return;
        }
        isShowing = true;

        HitMonster.gameObject.SetActive(false);
        // A positive x plays the right-side animation; zero or negative x plays the left one.
        if (flyPos.x > 0)
        {
            StartCoroutine(HitRightAnim());
        }
        else
        {
            StartCoroutine(HitLeftAnim());
        }
    }

    // 从右往左出来
    IEnumerator HitRightAnim()
    { 
        // 计算随机位置
        float randomX = Random.Range(6, 13);
        HitMonster.localRotation = Quaternion.Euler(0, 0, 180);
        // randomX comes from the integer Random.Range(6, 13), so 6 to 12; the sprite starts at
        // depth 50 and flies to 33.
        HitMonster.localPosition = new Vector3(randomX, 16, 50);
        yield return new WaitForSeconds(0.3f);

        HitMonster.gameObject.SetActive(true);
        // The shake fires when this 0.2 s fly-in ends, about 0.5 s after the call.
        HOTween.To(HitMonster, 0.2f, new TweenParms().Prop("localPosition", new Vector3(randomX, Random.Range(6, 16), 33)).OnComplete(ScreenShake));


        yield return new WaitForSeconds(0.5f);
        HOTween.To(HitMonster, 0.5f, new TweenParms().Prop("localPosition", new Vector3(randomX, 4, 33)));

        yield return new WaitForSeconds(1f);
        HOTween.To(HitMonster, 1f, new TweenParms().Prop("localPosition", new Vector3(randomX, -12, 33)).Ease(EaseType.EaseInOutQuart));

        yield return new WaitForSeconds(0.5f);
        // The fall tween lasts 1 s but the sprite is hidden 0.5 s into it, about 2.3 s after the
        // start.
        HitMonster.gameObject.SetActive(false);
        isShowing = false;
    }

    // 从左往右出来
    IEnumerator HitLeftAnim()
    {
        // The integer range gives -12 to -9, and the sprite is not rotated, so it enters from the
        // left.
        float randomX = Random.Range(-12, -8);
        HitMonster.localRotation = Quaternion.Euler(0, 0, 0);
        HitMonster.localPosition = new Vector3(randomX, 3, 50);
        yield return new WaitForSeconds(0.3f);

        HitMonster.gameObject.SetActive(true);
        HOTween.To(HitMonster, 0.2f, new TweenParms().Prop("localPosition", new Vector3(randomX, Random.Range(-2, -12), 33)).OnComplete(ScreenShake));
        yield return new WaitForSeconds(0.5f);
        HOTween.To(HitMonster, 0.5f, new TweenParms().Prop("localPosition", new Vector3(randomX, -14, 33)));

        yield return new WaitForSeconds(1f);
        HOTween.To(HitMonster, 1f, new TweenParms().Prop("localPosition", new Vector3(randomX, -26, 33)).Ease(EaseType.EaseInOutQuart));

        yield return new WaitForSeconds(0.5f);
        HitMonster.gameObject.SetActive(false);
        isShowing = false;
    }

    void ScreenShake()
    {
        CameraFollow.Instance.ActiveShake();
    }
}
