using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// The dim background behind a window: shown at a depth and faded to an alpha, or faded out.
/// </summary>
public class BlackBGControl : MonoSingletonBase<BlackBGControl>
{
	public tk2dSprite bgSprite;

	[HideInInspector]
	public EventLayer CurEventLayer = EventLayer.UI;

	public void ShowBlackBG(float depth, float time, float alpha, EventLayer layer)
	{
		CurEventLayer = layer;
		bgSprite.transform.localPosition = new Vector3(0, 0, depth);
		bgSprite.gameObject.SetActive(true);
		HOTween.Kill(bgSprite);
		HOTween.To(bgSprite, time, new TweenParms().Prop("color", new Color(0, 0, 0, alpha)));
	}

	public void HideBlackBG(float time, TweenDelegate.TweenCallback callBack = null)
	{
		HOTween.Kill(bgSprite);
		HOTween.To(bgSprite, time, new TweenParms().Prop("color", new Color(0, 0, 0, 0)).OnComplete(() =>
		{
			bgSprite.gameObject.SetActive(false);
			if (callBack != null)
			{
				callBack();
			}
		}));
	}
}
