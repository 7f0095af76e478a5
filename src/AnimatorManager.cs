using UnityEngine;

/// <summary>
/// Plays a hero model's animations: the entrance (Show) and the idle loop.
/// </summary>
public class AnimatorManager : MonoBehaviour
{
	public Animation anim;

	[HideInInspector]
	public string curAnimName = string.Empty;

	[HideInInspector]
	public bool isRun;

	/// <summary>
	/// isRun is true for the hero on the road, false for the one shown in a box.
	/// </summary>
	public void Init(bool isRun)
	{
		this.isRun = isRun;
		Idle();
	}

	public void Show()
	{
		curAnimName = "KaiChang";
		anim.Play();
	}

	public void Idle()
	{
		curAnimName = "Idle";
		anim.Play();
	}
}
