using UnityEngine;

/// <summary>
/// Test switches set in the inspector: the debug readout (DebugScreen, the fps label and the
/// on-screen log) and an immortal hero and tower.
/// </summary>
public class TestConfigLoader : MonoBehaviour
{
	public static TestConfigLoader testConf;

	/// <summary>
	/// Set by ScreenFade when the next level starts loading.
	/// </summary>
	public static bool isLoadingNextLevel = false;

	public bool showDebug;
	public bool heroImmortal;

	void Awake()
	{
		testConf = this;
	}

	void Start()
	{
		if(DebugLogUI.Instance)
		{
			if(showDebug)
			{
				DebugLogUI.Instance.showDebug();
			}
			else
			{
				DebugLogUI.Instance.hideDebug();
			}
		}
	}
}
