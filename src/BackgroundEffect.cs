using UnityEngine;

/// <summary>
/// The particles behind the hero box.
/// </summary>
public class BackgroundEffect : MonoBehaviour
{
	public ParticleSystem backgroundPS;

	public void ShowPS()
	{
		backgroundPS.gameObject.SetActive(true);
		backgroundPS.Play();
	}
}
