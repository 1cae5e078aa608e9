/*
 * Drives the in-level menus and end-of-level flow: pausing, the game-over sequence, the leave
 * popup, the animated result screen, and moves to other scenes. Update runs every frame. It turns
 * the static pause flag into Time.timeScale and watches hero life and tower resistance for a game
 * over. That starts coroutines that later show either a revive ad dialog or the result screen. The
 * result screen fills its labels one tick at a time, saves soul points and best score, then
 * continues to credits, the next level, or the game-over buttons. resetLevel and prepareNextLevel
 * put the shared static game state back to start-of-run or next-level values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Awake so other objects, and showLevelName, can reach this instance.
	/// </summary>
	public static PauseManager pauseMngr;
	private Hero hero;
	/// <summary>
	/// Step counter for showScores, from 1 to 5; each InvokeRepeating tick fills one result label
	/// and moves it forward.
	/// </summary>
	private int scoreLabel = 1;
	public Button continueButton;
	public Button retryButton;
	public Canvas pauseMenu;
	public Canvas gameOverText;
	public Canvas SettingsCanvas;
	public Canvas LevelName;
	public Text levelNameTx;
	public Canvas resultScr;
	public Canvas gameOverButtons;
	public Canvas leavePopupCanvas;

	public Text scoreLabel1;
	public Text scoreLabel2;
	public Text scoreLabel3;
	public Text scoreLabel4;
	public Text scoreLabel5;
	public Text scoreLabel6;
	public Text scoreLabel7;
	public Image soulEarnedImage;
	[Header("Sp result image")]
	public Sprite spImageNormal;
	public Sprite spImageDouble;

	public Text gameOverTitle;
	public Text gameOverDesc;

	public AudioSource music;

	public Sprite spriteHowToSS;

	public static bool isLevelRetry = false;

	/// <summary>
	/// Latch that lets the game-over sequence in Update fire only once; resetLevel and
	/// prepareNextLevel set it back to true.
	/// </summary>
	public static bool canShowGameOver = true;
	/// <summary>
	/// Static pause flag; Update copies it into Time.timeScale every frame, so any writer takes
	/// effect on the next frame.
	/// </summary>
	public static bool isGamePaused = false;
	public static bool IsGameOver;
	public static bool isGamePausedByLvlUp;
	/// <summary>
	/// Unrounded soul-point value written by calculateSoulPoints and later read by
	/// calculateFinalScore, so that call order matters.
	/// </summary>
	private float soulPointsValue;

    public static bool isRetry = false;

	/// <summary>
	/// The inspector value is replaced by 0.1 in Start.
	/// </summary>
	public float delayTime = 0.2f;
	private bool startDelay = false;
	private float startDelayTime;
	private float acumTime;

	/// <summary>
	/// Holds RETRY_OPTION or MAIN_MENU_OPTION between showLeavePopup and leavePopup.
	/// </summary>
	private int leaveOption;
	public Text leaveText;
	private int RETRY_OPTION = 1;
	private int MAIN_MENU_OPTION = 2;

	public PauseBtn btnPause;

	/// <summary>
	/// Turned on only after the last result label is shown, so a skip can't cut the tally short.
	/// </summary>
	public bool canSkipResultScr;

	public bool isBalloonsEnd;

	void Awake()
	{
		pauseMngr = this;
	}

	void Start()
	{
		// Needs an object tagged "Hero" in the scene; its Hero component is used later by
		// resetLevel, prepareNextLevel and levelEnd.
		GameObject _hero = GameObject.FindWithTag("Hero");
		hero = _hero.GetComponent<Hero>();
		pauseMenu.enabled = false;
		gameOverText.enabled = false;
		SettingsCanvas.enabled = false;
		LevelName.enabled = true;
		leavePopupCanvas.enabled = false;
		delayTime = 0.1f;
		showLevelName();
		canSkipResultScr = false;
		// Picks the static result-screen sprite for normal or double soul points; showScores later
		// clears it and plays an animation instead.
		if (WarcherGame.isDoubleSpActive) {
			soulEarnedImage.overrideSprite = spImageDouble;
		} else {
			soulEarnedImage.overrideSprite = spImageNormal;
		}
	}

	void Update()
	{
		// Delayed pause from showPauseMnu. Example: with frames of 0.016 s and delayTime 0.1,
		// startDelayTime is 0.016 and acumTime passes 0.116 on the 8th frame, which then toggles
		// the pause.
		if (startDelay) {
			acumTime += Time.deltaTime;
			if (acumTime - startDelayTime > delayTime) {
				startDelay = false;
				acumTime = 0;
				TogglePauseGame();
			}
		}

		if (isGamePaused) {
			pauseMenu.enabled = true;
			Time.timeScale = 0.0f;
		} else {
			pauseMenu.enabled = false;
			Time.timeScale = 1.0f;
		}

		// IsGameOver is worked out again every frame, so it only means "life or resistance is at
		// zero now".
		if (LifeManager.life <= 0 || ResistManager.res <= 0) {
			IsGameOver = true;
		} else {
			IsGameOver = false;
		}

		// Runs once per game over because canShowGameOver is cleared at the end. A dead hero leads
		// to the revive ad popup after 4.1 s; tower loss alone leads straight to the result
		// screen.
		if (IsGameOver && canShowGameOver) {
			if (DataManager.Instance.getMusicState() == 1) {
				MusicManager.musicMngr.currentLevelMusic.Stop();
				MusicManager.musicMngr.currentLevelMusic.mute = true;
				MusicManager.musicMngr.bossLevelMusic.mute = true;
			}
			SoundEffects.Instance.PlayGameOver();
			checkGameOverText();
			if (LifeManager.life <= 0) {
				AdvertisementManager.Instance.isAdOptionActive = true;
				StartCoroutine(showAdPopup(4.1f));
			} else {
				StartCoroutine(showResultScreen(4.1f));
			}
			canShowGameOver = false;
		}
	}

	void OnApplicationPause(bool _bool)
	{
		// When the app goes to the background while the pause button is usable, the game is paused
		// and the pause menu is registered with the back-button system.
		if (_bool && btnPause.btnEnabled) {
			showPauseMnu();
			IngameBackSys.Instance.addMenu(1);
		}
	}

	public void checkGameOverText()
	{
		gameOverTitle.enabled = false;
		gameOverText.enabled = true;
		// The hero check comes first, so when life and resistance are both zero the hero text is
		// shown and the title stays hidden.
		if (LifeManager.life <= 0) {
			gameOverDesc.text = LocalizationIngame.Instance.getEndText("Hero");
		} else if (ResistManager.res <= 0) {
			gameOverTitle.enabled = true;
			gameOverDesc.text = LocalizationIngame.Instance.getEndText("Tower");
		}
	}

	public void setLevelName(int _level)
	{
		// Only levels 1 to 8 have names; any other value leaves the text as it was.
		switch (_level) {
			case 1 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Baiart"); break;
			case 2 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Maroke"); break;
			case 3 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Ghlem"); break;
			case 4 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Storne"); break;
			case 5 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Talany"); break;
			case 6 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Eletell"); break;
			case 7 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Nebum"); break;
			case 8 : levelNameTx.text = LocalizationIngame.Instance.getValue("LevelName.Deadrock"); break;
		}
	}

	public void showLevelName()
	{
		LevelName.enabled = true;
		levelNameTx.gameObject.GetComponent<Animator>().enabled = true;
		pauseMngr.setLevelName(WarcherGame.currentLevel);
	}

	public void fillTowerLife()
	{
	}

	public void fillHeroLife()
	{
	}

	public void ClosePauseMenu()
	{
		IngameMenuManager.Instance.activateEventSystem(false);
		pauseMenu.enabled = false;
		LevelManager.Instance.setCurrentMenu(0);
		// Flips the pause flag back; Update restores timeScale to 1 on the next frame. The volume
		// of whichever track the boss state selects is brought back to full.
		TogglePauseGame();
		if (DataManager.Instance.getMusicState() == 1) {
			if (LevelManager.Instance.BossTime()) {
				MusicManager.musicMngr.bossLevelMusic.volume = 1.0f;
			} else {
				MusicManager.musicMngr.currentLevelMusic.volume = 1.0f;
			}
		}
	}

	/// <summary>
	/// Doesn't pause at once: it lowers the music to 0.15, sets menu 1 and arms the delay that
	/// Update turns into TogglePauseGame.
	/// </summary>
	public void showPauseMnu()
	{
		continueButton.navigation = Navigation.defaultNavigation;
		IngameMenuManager.Instance.activateEventSystem(true);
		if (DataManager.Instance.getMusicState() == 1) {
			if (LevelManager.Instance.BossTime()) {
				MusicManager.musicMngr.bossLevelMusic.volume = 0.15f;
			} else {
				MusicManager.musicMngr.currentLevelMusic.volume = 0.15f;
			}
		}
		LevelManager.Instance.setCurrentMenu(1);
		// Stores this frame's delta as the starting point the Update delay check subtracts.
		startDelayTime = Time.deltaTime;
		startDelay = true;
	}

	public void TogglePauseGame()
	{
		isGamePaused = !isGamePaused;
	}

	public void showLeavePopup(int _option)
	{
		leaveOption = _option;
		leavePopupCanvas.enabled = true;
		LocalizationIngame.Instance.setLeaveText();
		LevelManager.Instance.setCurrentMenu(4);
	}

	public void hideLeavePopup()
	{
		leavePopupCanvas.enabled = false;
		LevelManager.Instance.setCurrentMenu(1);
	}

	public void leavePopup()
	{
		// hideLeavePopup sets menu 1 and the next call puts it back to 0. A leaveOption other than
		// 1 or 2 only closes the popup.
		hideLeavePopup();
		LevelManager.Instance.setCurrentMenu(0);
		if (leaveOption == RETRY_OPTION) {
			LevelManager.Instance.setCurrentMenu(0);
			RetryLevel();
		} else if (leaveOption == MAIN_MENU_OPTION) {
			LevelManager.Instance.setCurrentMenu(0);
			ExitToMainMenu();
		}
	}

	/// <summary>
	/// Marks the run as a retry and clears all static state before loading the scene, because
	/// static fields keep their values across scene loads.
	/// </summary>
	public void RetryLevel()
	{
		isLevelRetry = true;
		resetLevel();
		if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
			EnemyCreator.enCrt.resetArcade();
		}
		Application.LoadLevel("CharacterSelection");
	}

	public void ExitToMainMenu()
	{
		// Same reset as RetryLevel, but isLevelRetry is cleared and promoShown set before the menu
		// scene loads.
		isLevelRetry = false;
        resetLevel();
		if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
			EnemyCreator.enCrt.resetArcade();
		}
		WarcherGame.promoShown = true;
		Application.LoadLevel("MenuScene");
	}

	/// <summary>
	/// Returns every shared static of the run (level, score, gold, life, resistance 15, upgrades,
	/// equipment, counters, boss flags) to start-of-run values. Used before retrying, leaving, or
	/// loading the credits.
	/// </summary>
	public void resetLevel()
	{
		WarcherGame.currentLevel = 1;
		isGamePaused = false;
		IsGameOver = false;
		ScoreManager.Score = 0;
		LvLManager.currentLvL = 1;
		LvLManager.currentXP = 0;
		GoldManager.Gold = 0;
		GoldManager.goldEarnedTotal = 0;
		LifeManager.life = LifeManager.LIFE_MAX;
		ResistManager.res = 15;
		SoulStrike.soulStrk.resetCount();
		LevelManager.Instance.isControlBlocked = false;
		LevelManager.Instance.setBossTime(false);
		SoulCatcherManager.Instance.resetCount();
		ComboManager.Instance.resetCombo();
		EnemyCreator.SpawnEnemies = false;
		pauseMenu.enabled = false;
		gameOverText.enabled = false;
		DataManager.Instance.setTutorialSSViewedOff();
		hero.setDead(false);
		canShowGameOver = true;
		// Characters
		WarcherGame.currentCapeId = 0;
		WarcherGame.currentMiniSummonId = 0;
		WarcherGame.currentShieldId = 0;
		// SoulStrikes
		WarcherGame.ARCHER_SS_LEVEL = 0;
		WarcherGame.WIZARD_SS_LEVEL = 0;
		WarcherGame.KNIGHT_SS_LEVEL = 0;
		// Weapons
		WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA;
		WarcherGame.currentSpellId = WarcherGame.SPELL_DEFA;
		WarcherGame.currentWeaponId = WarcherGame.WEAPON_DEFA;
		// Ingame Mecanics
		SoulStrike.haveSoulStrike = false;
		IngameShop.tier1Max = false;
		IngameShop.tier2Max = false;
		IngameShop.tier3Max = false;
        IngameShop.tier4Max = false;
        IngameShop.currentUpgradeLevel_1 = 1;
		IngameShop.currentUpgradeLevel_2 = 1;
		IngameShop.currentUpgradeLevel_3 = 1;
        IngameShop.currentUpgradeLevel_4 = 1;
		Seller.seller.resetLevelToShow();
		// LEVEL DATA
		WarcherGame.initLevel = 1;
		EnemyCreator.EnemiesKilled = 0;
		EnemyCreator.EnemiesEscaped = 0;
		EnemyCreator.EnemiesCreated = 0;
		EnemyCreator.EnemiesDestroyed = 0;
		SoulCatcherManager.Instance.setActiveOrbs(0);
		LevelManager.Instance.isSaghotDefeated = false;
		LevelManager.Instance.isGameCompleted = false;
		WarcherGame.currentBoss = 0;
		AchievementManager.Instance.resetValues();
		WarcherGame.reviveAdvertisementUsed = false;
		Cipfried.cipfried.continueWaveAfterRevice = false;
		LevelManager.Instance.isBossDefeated = false;
		WarcherGame.currentMercenary = 0;
		SoulStrike.ssTutoUsed = false;
		WarcherGame.isLastTalkActive = false;
        WarcherGame.reviveAdUsedOnce = false;
		isBalloonsEnd = false;
	}

	/// <summary>
	/// Moves to the next level while keeping score, gold, life and shop upgrades. Only XP, combo,
	/// pause and game-over flags are reset, and achievements are carried over instead of reset.
	/// </summary>
	public void prepareNextLevel()
	{
		if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
			BossRushTime.Instance.saveTimeNextLevel();
		}
		isGamePaused = false;
		IsGameOver = false;
		LvLManager.currentXP = 0;
		LevelManager.Instance.isControlBlocked = false;
		ComboManager.Instance.resetCombo();
		EnemyCreator.SpawnEnemies = false;
		pauseMenu.enabled = false;
		gameOverText.enabled = false;
		hero.setDead(false);
		canShowGameOver = true;
		WarcherGame.currentLevel++;
		SoulStrike.haveSoulStrike = false;
		Seller.seller.resetLevelToShow();
		AchievementManager.Instance.carryValues();
		LevelManager.Instance.isBossDefeated = false;
	}

	public void levelEnd()
	{
		// Balloons mode and the last level go to the result screen after 0.7 s. On other levels a
		// dead or defeated hero waits 4.1 s, otherwise the game goes on to the next level.
		if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE) {
			isBalloonsEnd = true;
			StartCoroutine(showResultScreen(0.7f));
		} else if (WarcherGame.currentLevel >= WarcherGame.currentMaxLevel) {
			if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) BossRushTime.Instance.checkBestTime();
			StartCoroutine(showResultScreen(0.7f));
		} else {
			if (hero.isDead || hero.isDefeated) {
				StartCoroutine(showResultScreen(4.1f));
			} else {
				StartCoroutine(coronyaNextLevel());
			}
		}
	}

	public IEnumerator showAdPopup(float _time)
	{
		yield return new WaitForSeconds(_time);
		// Hides both defeat popups before the revive ad dialog opens over them.
		PopupMessage.popupMsg.towerDestroyed.gameObject.SetActive(false);
		PopupMessage.popupMsg.heroDefeated.gameObject.SetActive(false);
		AdvertisementManager.Instance.showAdDialog(AdvertisementManager.TYPE_REVIVE, AdvertisementManager.TYPE_AD_VIDEO,
			AdvertisementManager.TYPE_SP, 500);
	}

	public void skipResultScreen()
	{
		// Skipping is possible only after showScores reaches step 5; the flag is cleared at once,
		// so repeated taps do nothing.
		if (!canSkipResultScr) {
			return;
		}
		canSkipResultScr = false;
		// These string-based stops work because showResultScreen starts the same coroutines by
		// name. The pending delayed step is stopped, then the same branch runs at once.
		StopCoroutine("loadCredits");
		StopCoroutine("coronyaNextLevel");
		StopCoroutine("showGameOverBtns");
		if (WarcherGame.currentLevel >= WarcherGame.currentMaxLevel && LevelManager.Instance.isSaghotDefeated) {
			loadCreditsFunc();
		} else if (LevelManager.Instance.isLevelEnd) {
			coronyaNextLevelFunc();
		} else {
			showGameOverBtnsFunc();
		}
	}

	public IEnumerator showResultScreen(float _time)
	{
		yield return new WaitForSeconds(_time);
		// Menu 4 is registered with the back-button system while the result screen is up.
		IngameBackSys.Instance.addMenu(4);
		if (LevelManager.Instance.isLevelEnd) {
			LevelManager.Instance.hideTowerDefTx();
		}
		if (DataManager.Instance.getMusicState() == 1) {
			MusicManager.musicMngr.playStatsSong();
		}
		// Calls showScores at once and then every 0.5 s; the fifth call (at 2.0 s) cancels the
		// repeat itself.
		InvokeRepeating("showScores", 0.0f, 0.5f);
		gameOverText.enabled = false;
		resultScr.enabled = true;
		// The branches are the same as in skipResultScreen: credits after 9 s, next level after 5
		// s, or game-over buttons after 9.1 s, passed as the coroutine argument.
		if (WarcherGame.currentLevel >= WarcherGame.currentMaxLevel && LevelManager.Instance.isSaghotDefeated) {
			StartCoroutine("loadCredits");
		} else if (LevelManager.Instance.isLevelEnd) {
			StartCoroutine("coronyaNextLevel");
		} else {
			StartCoroutine("showGameOverBtns", 9.1f);
		}
		PopupMessage.popupMsg.towerDestroyed.gameObject.SetActive(false);
		PopupMessage.popupMsg.heroDefeated.gameObject.SetActive(false);
		// In arcade mode the wave count is sent to the leaderboard and saved as MAX_WAVE.
		if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
			GameCenter.Instance.reportLeaderScore(EnemyCreator.enCrt.getWaveCount(), 
				GameCenter.Instance.android_leaderArcadeId);
			DataManager.Instance.setData(DataManager.MAX_WAVE, EnemyCreator.enCrt.getWaveCount());
		}
	}

	public IEnumerator loadCredits()
	{
		yield return new WaitForSeconds(9.0f);
		loadCreditsFunc();
	}

	public void loadCreditsFunc()
	{
		// The state is reset before the credits scene loads, so a later new run starts fresh.
		resetLevel();
		Application.LoadLevel("Credits");
	}

	public IEnumerator coronyaNextLevel()
	{
		yield return new WaitForSeconds(5.0f);
		coronyaNextLevelFunc();
	}

	public void coronyaNextLevelFunc()
	{
		resultScr.enabled = false;
		// Guard so the level change runs once even when both a skip and the timed coroutine reach
		// here.
		if (Coronya.Instance.isGoingToNextLvl) {
			return;
		}
		Coronya.Instance.goToNextLevel();
	}

	public IEnumerator showGameOverBtns(float _time)
	{
		yield return new WaitForSeconds(_time);
		showGameOverBtnsFunc();
	}

	public void showGameOverBtnsFunc()
	{
		gameOverText.enabled = false;
		resultScr.enabled = false;
		gameOverButtons.enabled = true;
		// In balloons mode retry is disabled, and a local notification is scheduled when the
		// Notifications setting is 1.
		if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE) {
			retryButton.interactable = false;
			if (DataManager.Instance.getData(DataManager.Notifications) == 1) {
				string _notiMsg = LocalizationIngame.Instance.getValue("Notifications.Desc");
				int notiId = AndroidNotificationManager.Instance.ScheduleLocalNotification("Warcher Defenders", _notiMsg, 86400);
			}
		}
	}

	public void showEndLevelButtons()
	{
		gameOverButtons.enabled = true;
	}

	public void ShowSettings()
	{
		MusicManager.musicMngr.checkSFX();
		SettingsCanvas.enabled = true;
		SettingsWarcher.Instance.checkScrBttnLabels();
        SettingsWarcher.Instance.checkNotificationsLabel ();
		SettingsWarcher.Instance.checkScanlines();
		SettingsWarcher.Instance.checkhapticFeedback();
		LevelManager.Instance.setCurrentMenu(2);
	}

	public void CloseSettings()
	{
		SettingsCanvas.enabled = false;
		LevelManager.Instance.setCurrentMenu(1);
	}

	public void onBackPressed()
	{
		// Back only closes settings; in any other state it does nothing here.
		if (SettingsCanvas.enabled) {
			CloseSettings();
			return;
		}
	}

	public void SkipTutoImage()
	{
		// Clears the pause flag; Update restores timeScale on the next frame.
		isGamePaused = false;
	}

	public void showScores()
	{
		switch (scoreLabel) {
		case 1:
			setResultLabel(scoreLabel1, ScoreManager.Score, true);
			break;
		case 2:
			setResultLabel(scoreLabel2, GoldManager.goldEarnedTotal, true);
			break;
		case 3:
			setResultLabel(scoreLabel3, SoulStrike.ssUsedTotal, true);
			break;
		case 4:
			setResultLabel(scoreLabel4, EnemyCreator.enCrt.getEnemiesStopped(), true);
			break;
		// Final step: plays the soul animation, shows the points earned this run, and adds them to
		// the saved total, capped at MAX_SOUL_POINT. calculateSoulPoints must run before
		// calculateFinalScore, which reads the stored soulPointsValue.
		case 5:
			soulEarnedImage.overrideSprite = null;
			soulEarnedImage.gameObject.GetComponent<Animator>().enabled = true;
			if (WarcherGame.isDoubleSpActive) {
				soulEarnedImage.gameObject.GetComponent<Animator>().Play("Double");
			} else {
				soulEarnedImage.gameObject.GetComponent<Animator>().Play("Normal");
			}
			SoundEffects.Instance.PlayFinalStatsSP();
			int _soulPointsEarned = SoulPointsManager.Instance.calculateSoulPoints();
			// This label keeps its color, unlike the others.
			setResultLabel(scoreLabel6, _soulPointsEarned, false);
			int _totalSoulPoints = _soulPointsEarned + DataManager.Instance.getData(DataManager.SOUL_POINTS);
			if (_totalSoulPoints > WarcherGame.MAX_SOUL_POINT) {
				_totalSoulPoints = WarcherGame.MAX_SOUL_POINT;
			}
			DataManager.Instance.setData(DataManager.SOUL_POINTS, _totalSoulPoints);
			calculateSoulPoints();
			int _finalScore = calculateFinalScore();
			setResultLabel(scoreLabel7, _finalScore, true);
			checkBestScore(_finalScore);
			CancelInvoke("showScores");
			canSkipResultScr = true;
			break;
		}
		scoreLabel++;
	}

	public void setResultLabel(Text _label, int _value, bool _changeColor)
	{
		// Each call also plays the tally sound, so every step of showScores is heard.
		_label.text = _value.ToString();
		if (_changeColor) {
			_label.color = Color.yellow;
		}
		SoundEffects.Instance.PlayStatsValue();
	}

	public int calculateFinalScore()
	{
		// Example: Score 1000 and soulPointsValue 74.7 give 1000 + 171.81 = 1171.81, which rounds
		// to 1172.
		int _total = Mathf.RoundToInt(ScoreManager.Score + soulPointsValue * 2.3f);
		return _total;
	}

	public int calculateSoulPoints()
	{
		// Example: Score 1000, 3 soul strikes, 50 kills and 10 souls caught give (100 + 6 + 50 +
		// 10) * 0.45 = 74.7. The field keeps 74.7, and 75 is returned.
		soulPointsValue = ((ScoreManager.Score * 0.1f) + (SoulStrike.ssUsedTotal * 2) + 
			EnemyCreator.EnemiesKilled + SoulCatcherManager.Instance.getSoulCatched()) * 0.45f;
		return Mathf.RoundToInt(soulPointsValue);
	}

	public void checkBestScore(int _finalScore)
	{
		int _best = DataManager.Instance.getBestScore();
		// Only a strictly higher score replaces the stored best; a tie leaves it as it is.
		if (_finalScore > _best) {
			DataManager.Instance.setBestScore(_finalScore);
		}
	}
}
