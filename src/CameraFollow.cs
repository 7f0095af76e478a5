using UnityEngine;

/// <summary>
/// Keeps the camera behind the player; ActiveShake shakes it for a moment.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow Instance;

	public Vector3 followOffset = new Vector3(0, 6, -10);

	private float shakeTime = 0.3f;
	private float shakeCountDown;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		Vector3 shake = Vector3.zero;
		if (shakeCountDown > 0)
		{
			shakeCountDown -= Time.deltaTime;
			shake = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0);
		}
		transform.position = PlayerController.Instance.transform.position + followOffset + shake;
	}

	public void ActiveShake()
	{
		shakeCountDown = shakeTime;
	}
}
