using UnityEngine;

/// <summary>
/// Flashes the sprite of its object until it is removed.
/// </summary>
public class FlashEffect : MonoBehaviour
{
	private float flashTime = 0.3f;
	private float countDown;
	private tk2dSprite sprite;

	void Start()
	{
		sprite = GetComponent<tk2dSprite>();
	}

	void Update()
	{
		countDown -= Time.deltaTime;
		if (countDown > 0)
		{
			return;
		}
		countDown = flashTime;
		Color color = sprite.color;
		color.a = color.a < 1 ? 1 : 0.3f;
		sprite.color = color;
	}
}
