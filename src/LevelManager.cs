/*
 * Holds level-wide state for a gameplay scene: flags for level end, dialogs, boss time and control
 * blocking, the wave counter and the open menu. Start applies the scanline setting, caps the frame
 * rate at 60, hides the result and game-over canvases, plays the screen fade and records
 * PLAYER_FIRST_TIME as 1. onBackPressed sends a back action to whichever menu setCurrentMenu last
 * recorded. Other scripts reach this manager through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour 
{
	public static LevelManager Instance;

	public Canvas resultScr;
	public Canvas gameOverText;
	public Canvas gameOverButtons;
	public Canvas bossEndTx;
	public Text bossEndLabel;

	public bool isLevelEnd;
	public bool isDialogOn;
	public bool isSaghotDefeated;
	public bool isGameCompleted;
	bool isBossTime;
	public bool isBossDefeated;

	public bool isControlBlocked;

	public static int CurrentWave;
	/// <summary>
	/// Starts at 1 and rises by one on each WaveEnded; getCurrentWave returns this counter, not the
	/// static CurrentWave.
	/// </summary>
	int WaveCount = 1;

	/// <summary>
	/// Holds one of the menu constants below; its default of 0 is NO_MENU, so a back press with
	/// nothing recorded opens the pause menu.
	/// </summary>
	int currentMenu;
	public const int NO_MENU = 0;
	public const int PAUSE_MENU = 1;
	public const int SETTINGS_MENU = 2;
	public const int SHOP_MENU = 3;
	public const int LEAVE_MENU = 4;

	GameObject ingameShop;

	public PauseBtn btnPause;

	[Header("Scanlines")]
	public GameObject scanlines;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		if(DataManager.Instance.getData(DataManager.Scanlines) == 1)
		{
			scanlines.SetActive(true);
		}else{
			scanlines.SetActive(false);
		}

		Application.targetFrameRate = 60;

		AchievementManager.Instance.initAchievements();
		// Found by tag once here; onBackPressed needs it to close the shop.
		ingameShop = GameObject.FindWithTag("IngameShop");
		DataManager.Instance.setTutorialSSViewedOff();
		isLevelEnd = false;
		resultScr.enabled = false;
		gameOverText.enabled = false;
		gameOverButtons.enabled = false;

		bossEndTx.enabled = false;

		ScreenFade.screenFade.playFadeOut();
		DataManager.Instance.setData(DataManager.PLAYER_FIRST_TIME, 1);
	}

	void Update() 
	{

	}

	/// <summary>
	/// Back closes the open menu, or opens the pause menu when none is open; values without a case
	/// do nothing.
	/// </summary>
	public void onBackPressed(){
		switch(currentMenu)
		{
		case NO_MENU:
			PauseManager.pauseMngr.showPauseMnu();
			break;

		case PAUSE_MENU:
			PauseManager.pauseMngr.ClosePauseMenu();
			break;

		case SETTINGS_MENU:
			PauseManager.pauseMngr.CloseSettings();
			break;

		case LEAVE_MENU:
			PauseManager.pauseMngr.hideLeavePopup();
			break;

		case SHOP_MENU:

			ingameShop.GetComponent<IngameShop>().CloseIngameShop();
			break;
		}
	}

	public void setCurrentMenu(int _menu)
	{
		currentMenu = _menu;
	}

	public void ShowResultScreen()
	{
	}

	public void showDropChest()
	{
		// Waits 1.7 seconds, then shows the protected text and plays a fanfare.
		StartCoroutine("showTowerProtText");
	}

	public IEnumerator showTowerProtText()
	{
		yield return new WaitForSeconds(1.7f);
		bossEndTx.enabled = true;
		bossEndLabel.text = LocalizationIngame.Instance.getEndText("Protected");

		SoundEffects.Instance.playFanfareSound();
	}

	public void showTowerDefendedTx()
	{
		isLevelEnd = true;
		PauseManager.pauseMngr.levelEnd();
	}

	public void hideTowerDefTx()
	{
		PopupMessage.popupMsg.hideTowerProtected();
	}


	public void showMoreLvlComming()
	{
		bossEndTx.enabled = true;
		bossEndLabel.text = "More levels coming soon!!";
	}

	public void CloseResultScreen()
	{
		resultScr.enabled = false;
	}

	public bool BossTime()
	{
		return isBossTime;
	}

	/// <summary>
	/// Keeps the boss flag in step with EnemyCreator's bossOnScene.
	/// </summary>
	public void setBossTime(bool _value)
	{
		isBossTime = _value;
		EnemyCreator.enCrt.bossOnScene = _value;
	}

	public void WaveEnded(){
		WaveCount++;
	}

	public int getCurrentWave()
	{
		return WaveCount;
	}
}
