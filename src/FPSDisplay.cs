using UnityEngine;

/// <summary>
/// Counts the frames drawn and works out the frames per second twice a second.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
	public static FPSDisplay fpsDisplay;

	public float interval = 0.5f;

	int frames;
	float elapsed;
	int fps;

	void Awake()
	{
		fpsDisplay = this;
	}

	void Update()
	{
		frames++;
		elapsed += Time.deltaTime;

		if(elapsed >= interval)
		{
			fps = Mathf.RoundToInt(frames / elapsed);
			frames = 0;
			elapsed = 0;
		}
	}

	public int getFPS()
	{
		return fps;
	}
}
