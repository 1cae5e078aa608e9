using UnityEngine;

/// <summary>
/// The main menu's sound test screen.
/// </summary>
public class SoundTest : MonoBehaviour {
	public static SoundTest Instance;

	public Canvas sndTestCanvas;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		sndTestCanvas.enabled = false;
	}

	public void hideSndTestCanvas()
	{
		sndTestCanvas.enabled = false;
	}
}
