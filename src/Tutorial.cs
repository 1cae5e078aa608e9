using UnityEngine;

/// <summary>
/// In-game tutorial: the tutorial menu explains the first story level while the tutorial setting
/// is on. While it is active the pause button is hidden and back skips it.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public static Tutorial tut;

	public bool isTutoActive;

	void Awake()
	{
		tut = this;
	}

	void Start()
	{
		isTutoActive = DataManager.Instance.getTutorialState() == 1 &&
			WarcherGame.currentMode == WarcherGame.STORY_MODE &&
			WarcherGame.currentLevel == WarcherGame.LEVEL_1;
		IngameMenuManager.Instance.tutoMenu.SetActive(isTutoActive);
	}

	public void skip()
	{
		isTutoActive = false;
		IngameMenuManager.Instance.tutoMenu.SetActive(false);
	}
}
