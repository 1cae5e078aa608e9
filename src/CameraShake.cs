using UnityEngine;

/// <summary>
/// Shakes its object (the camera) for a short time, then puts it back where it was. Turning the
/// component off ends a shake at once.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public static CameraShake camShk;

	public float shakeTime = 0.3f;
	public float shakeAmount = 0.1f;

	float timeLeft;
	bool isShaking;
	Vector3 originalPos;

	void Awake()
	{
		camShk = this;
	}

	public void start2Shake()
	{
		// A shake started during another keeps the first rest position.
		if(!isShaking)
		{
			originalPos = transform.localPosition;
		}
		timeLeft = shakeTime;
		isShaking = true;
		enabled = true;
	}

	void Update()
	{
		if(!isShaking)
		{
			return;
		}

		if(timeLeft > 0)
		{
			transform.localPosition = originalPos + new Vector3(Random.Range(-shakeAmount, shakeAmount),
				Random.Range(-shakeAmount, shakeAmount), 0);
			timeLeft -= Time.deltaTime;
		}
		else
		{
			stopShake();
		}
	}

	void OnDisable()
	{
		if(isShaking)
		{
			stopShake();
		}
	}

	void stopShake()
	{
		transform.localPosition = originalPos;
		isShaking = false;
	}
}
