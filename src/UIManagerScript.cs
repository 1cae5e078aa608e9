/*
 * Runs the main menu scene: switching between the start, game-mode and vault canvases, settings,
 * credits and quit prompts, loading other scenes behind a loading screen, and counting down to the
 * next daily mode. Start picks one of three entrances from WarcherGame flags: the animated intro,
 * a return from the stories screen, or an immediate plain title. The animated intro is a chain of
 * coroutines ending in FadeToBlack, which sets entranceAnimationDone and then may show the rating,
 * promotion and login popups. The static CurrentMenu records which menu panel is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManagerScript : MonoBehaviour
{

    public static string CurrentMenu = "MainMenu";
    public static UIManagerScript Instance;

    public Button dailyButton;

    [Header("Canvas")]
    public Canvas SettingsCanvas;
    public Canvas StartButtons;
    public Canvas ChooseModeButtons;
    public Canvas VaultButtons;
    public Canvas MarketMenu;
    public Canvas LeaveMenu;
    public Canvas CreditsMenu;
    public GameObject loadingCanvas;
    public GameObject loadingCoronya;

    [Header("Music")]
    public Toggle musicT;
    public AudioSource music;
    int isMusicOn;
    int isSFXOn;
    public Toggle tutoToggle;

    public AudioSource guiSound;

    [Header("Animated Intro")]
    public RectTransform starButtonsPanel;
    public RectTransform mainTitle;
    public Image gameModeTitle;
    public Image vaultTitle;
    public GameObject mainPanelFade;

    [Header("Overlay")]
    public Text bestScoreLabel;
    public Text bestScoreNumbers;
    public GameObject backButon;
    public Image settingsButon;
    public Image twitterButon;
    public Image facebookButon;
    public Text bribeRioLabel;
    public RectTransform starButtonsPos;
    public CanvasGroup fadeCanvasGroup;

    public LocalizationMainMenu localization;


    public List<GameObject> canvasMM;
    public bool entranceAnimationDone;

    float timer;
    int minutes;
    int seconds;
    int hours;

    public Text buttonText;

    [Header("Scanlines")]
    public GameObject scanlines;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

        if (DataManager.Instance.getData(DataManager.Scanlines) == 1)
        {
            scanlines.SetActive(true);
        }
        else
        {
            scanlines.SetActive(false);
        }


        // Only the start buttons canvas is enabled at first; the other menus stay hidden until a
        // button shows them.
        AchievementManager.Instance.initAchievements();
        // Settings Menu
        SettingsCanvas.enabled = false;
        // Main Menu
        StartButtons.enabled = true;
        ChooseModeButtons.enabled = false;
        VaultButtons.enabled = false;
        LeaveMenu.enabled = false;
        CreditsMenu.enabled = false;
        gameModeTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        gameModeTitle.gameObject.SetActive(false);
        vaultTitle.gameObject.SetActive(false);
        checkTuto();


        // Show animated intro
        if (WarcherGame.showAnimIntro)
        {
            entranceAnimationDone = false;
            StartCoroutine("showTitle");
        }
        else if (WarcherGame.backFromStories)
        {
            // Menus 2 and 3 are pushed onto MainMenuBackSys after the vault menu and stories popup
            // are shown.
            showTitleOnStories();
            MainMenuBackSys.Instance.addMenu(2);
            MainMenuBackSys.Instance.addMenu(3);
        }
        else {
            showTitleNormal(); 
        }

        // timer holds the milliseconds left until the daily mode unlocks, computed from
        // DailyTimer.getTimeRaw(); decreaseDailyTimer counts it down.
        timer = (86400 - DailyTimer.getTimeRaw()) * 1000;
    }

    void Update()
    {

        // Once a day has passed the button is enabled and labeled with the daily mode title; until
        // then the label shows the countdown.
        if (DailyTimer.hasPassedOneDay())
        {
            dailyButton.interactable = true;
            buttonText.text = LocalizationMainMenu.Instance.getValue("BalloonMode.Title");
        }
        else {
            dailyButton.interactable = false;
            decreaseDailyTimer();
        }

        if(!WarcherGame.gameCenterReported)
        {
            // Reporting is attempted on every frame while WarcherGame.gameCenterReported stays
            // false.
            GameCenter.Instance.reportGameCenterInfo();
        }
        
    }

    public void decreaseDailyTimer()
    {

        // Time.deltaTime is in seconds, so multiplying by 1000 keeps timer in milliseconds;
        // clamping at zero holds the label at 00:00:00 instead of going negative.
        timer -= Time.deltaTime * 1000;

        if (timer < 0)
        {
            timer = 0;
        }

        // Example: a timer of 3,725,000 gives 3725 whole seconds, so seconds is 5, minutes is 62 %
        // 60 = 2 and hours is 1, shown as 01:02:05; hours wrap at 24.
        seconds = (int)(timer / 1000) % 60;
        minutes = (int)((timer / (1000 * 60)) % 60);
        hours = (int)((timer / (1000 * 60 * 60)) % 24);  

        var timeString = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
        buttonText.text  = timeString;
    }

    void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) {
	
		} else {
            // Frame time does not include the time the app spent paused, so on resume the
            // remaining time is recomputed the same way as in Start.
            timer = (86400 - DailyTimer.getTimeRaw()) * 1000;
        }
	}

    public void checkTuto()
    {
        // Tutorial data is initialized before its state is read, so the toggle shows the stored
        // value, where 1 means on.
        DataManager.Instance.initTutorialData();
        if(DataManager.Instance.getTutorialState() == 1)
        {
            tutoToggle.isOn = true;
        }else{
            tutoToggle.isOn = false;
        }
    }

    public void activateTutorial()
    {
        if(tutoToggle.isOn)
        {
            // The toggle state is written to PlayerPrefs under the Tutorial key, 1 for on and 0
            // for off.
            PlayerPrefs.SetInt("Tutorial", 1);
        }else{
            PlayerPrefs.SetInt("Tutorial", 0);
        }
    }

    // Main Menu
    public void ShowChooseButtons()
    {
        // The main title is hidden by setting its alpha to zero rather than by deactivating it,
        // and the mode subtitle takes its place.
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        gameModeTitle.gameObject.SetActive(true);
        localization.setSubTitleLang(1);
        StartButtons.enabled = false;
        ChooseModeButtons.enabled = true;
        CurrentMenu = "ChooseModeMenu";
    }

    public void ShowVaultButtons()
    {
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        vaultTitle.gameObject.SetActive(true);
        localization.setSubTitleLang(2);
        StartButtons.enabled = false;
        VaultButtons.enabled = true;
        CurrentMenu = "VaultMenu";
    }

    public void ShowStartButtons()
    {
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        gameModeTitle.gameObject.SetActive(false);
        vaultTitle.gameObject.SetActive(false);
        ChooseModeButtons.enabled = false;
        StartButtons.enabled = true;
        VaultButtons.enabled = false;
        CurrentMenu = "MainMenu";
    }

    public void StartGame(int _type)
    {
        // Values 1 to 4 pick story, arcade, boss rush and balloons mode; any other value keeps the
        // current mode, and the character selection scene loads either way.
        if (_type == 1)
        {
            WarcherGame.currentMode = WarcherGame.STORY_MODE;
        }
        else if (_type == 2)
        {
            WarcherGame.currentMode = WarcherGame.ARCADE_MODE;
        }
        else if (_type == 3)
        {
            WarcherGame.currentMode = WarcherGame.BOSS_RUSH_MODE;
        }
        else if (_type == 4)
        {
            WarcherGame.currentMode = WarcherGame.BALLOONS_MODE;
        }
        StartCoroutine(LoadSceneAsync("CharacterSelection"));
    }

    public void loadMarket()
    {
        StartCoroutine(LoadSceneAsync("Market"));
    }

    public void loadCredits()
    {
        StartCoroutine(LoadSceneAsync("Credits"));
    }

    public IEnumerator LoadSceneAsync(string _scene)
    {
        // ShowLoading hides every object listed in canvasMM and shows the loading objects before
        // the load starts; the loop then yields one frame per pass until the load completes.
        ShowLoading();
        AsyncOperation async = SceneManager.LoadSceneAsync(_scene);
        while (!async.isDone)
        {

            yield return 0;
        }
    }

    public void ShowLoading()
    {
        foreach (GameObject item in canvasMM)
        {
            item.SetActive(false);
        }
        loadingCoronya.SetActive(true);
        loadingCanvas.SetActive(true);


    }

    // Configuration Menu
    public void ShowSettings()
    {
        // Each call toggles the settings canvas and refreshes the sound, controls, notifications,
        // scanline and haptic controls from their stored state.
        MusicManager.musicMngr.checkSFX();
        SettingsCanvas.enabled = !SettingsCanvas.enabled;
        SettingsWarcher.Instance.checkControlsType();
        SettingsWarcher.Instance.checkNotifications();
        SettingsWarcher.Instance.checkScanlines();
        SettingsWarcher.Instance.checkhapticFeedback();
    }

    public void CloseSettings()
    {
        SettingsCanvas.enabled = false;
    }

    // Ingame Money
    public void ShowMarket()
    {
        MarketMenu.enabled = true;
    }

    // Leave
    public void AskToLeave(int answer)
    {
        if (answer == 1)
        {
            // An answer of 1 quits; any other value only hides the leave prompt.
            Application.Quit();
        }
        else
        {
            LeaveMenu.enabled = false;
        }
    }

    public void ToggleCredits()
    {
        CreditsMenu.enabled = !CreditsMenu.enabled;
    }

    // Click on Back-Key
    public void onBackPressed()
    {

        if (SettingsCanvas.enabled)
        {
            return;
        }
        else if (CurrentMenu == "MainMenu")
        {
            return;
        }
        else if (CurrentMenu == "ChooseModeMenu")
        {
            return;
        }
        else if (CurrentMenu == "VaultMenu")
        {
            return;
        }

    }   

    public void openFacebook()
    {
        Application.OpenURL("https://facebook.example/ExampleStudio?fref=ts");
    }

    public void openTwitter()
    {
        Application.OpenURL("https://twitter.example/ExampleStudio");
    }

    public void openMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    public void showTitleOnStories()
    {
        // backFromStories is cleared so a later entry into the menu does not take this path again;
        // the vault menu is then shown over the plain title.
        entranceAnimationDone = true;

        WarcherGame.backFromStories = false;
        showTitleNormal();
        ShowVaultButtons();
        StoriesMenu.Instance.showStoriesPopup();
    }

    public void showTitleNormal()
    {
        entranceAnimationDone = true;
        mainPanelFade.SetActive(false);
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        // A duration of 0 moves the start buttons panel straight to its final position, the
        // instant version of the 0.5-second slide in showStartButtons.
        iTween.MoveTo(starButtonsPanel.gameObject, starButtonsPos.position, 0);
        fadeCanvasGroup.alpha = 1;
    }

    public IEnumerator showTitle()
    {
        // Timeline: after 2.5 s the title appears with a camera shake that stops 0.2 s later; 0.5
        // s after that the buttons slide in over 0.5 s, and after another 0.5 s the overlay fades
        // in.
        yield return new WaitForSeconds(2.5f);
        mainPanelFade.SetActive(false);
        LevelUpBackground.lvlUpBack.activate();
        mainTitle.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        StartCoroutine("showStartButtons");
        CameraShake.camShk.start2Shake();
        StartCoroutine("stopShake");
        SoundEffects.Instance.playMainTitleSlash();
    }

    public IEnumerator showStartButtons()
    {

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(starButtonsPanel.gameObject, starButtonsPos.position, 0.5f);
        StartCoroutine("showOverlay");
    }

    public IEnumerator stopShake()
    {

        yield return new WaitForSeconds(0.2f);
        CameraShake.camShk.enabled = false;
    }

    public IEnumerator showOverlay()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(FadeToBlack(5.0f)); 
    }

    public IEnumerator FadeToBlack(float speed)
    {
        // alpha rises by speed per second, so with speed 5 a fade from 0 takes about 0.2 seconds;
        // the loop ends once alpha reaches 1, and the CanvasGroup clamps it there.
        while (fadeCanvasGroup.alpha < 1)
        {
            fadeCanvasGroup.alpha += speed * Time.deltaTime;
            yield return null;
        }
        entranceAnimationDone = true;
        RateThisGame.Instance.checkPopup();

        // The promotion is shown only while PLAYER_FIRST_TIME is stored as 1, and the login popup
        // only while DONT_SHOW_LOGIN_POPUP is 0.
        if (DataManager.Instance.getData(DataManager.PLAYER_FIRST_TIME) == 1)
        {
            PromotionManager.Instance.showPromotion();
        }

        if (DataManager.Instance.getData(DataManager.DONT_SHOW_LOGIN_POPUP) == 0)
        {
            GameCenter.Instance.showLoginPopup();
        }
    }
}
