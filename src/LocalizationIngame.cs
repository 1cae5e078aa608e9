/*
 * Fills the in-game UI labels (top bar, pause menu, settings, result screen and popups) with
 * strings from the SmartLocalization LanguageManager in the active language, and cycles that
 * language on request. Awake publishes the static Instance, asks LocalizationManager for the saved
 * culture code and switches LanguageManager to it. Start then calls init, which fills the labels
 * through setLabelLang. setLangChange moves WarcherGame.currentLanguage one step along a fixed
 * seven-language cycle, saves it through DataManager and relabels everything. Other scripts read
 * the cached level, score and mode strings through getters, and fetch further strings through
 * getValue, ToggleButtonLang and getEndText.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationIngame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so if several of these awake, the last one is the one others
    /// reach.
    /// </summary>
    public static LocalizationIngame Instance;        
    public LanguageManager languageManager;
    /// <summary>
    /// Culture code from LocalizationManager.getCurrentLang, for example "es" when the saved
    /// setting is Spanish.
    /// </summary>
    private string lang;


    [Header("Top Bar")]
    public Text topBarTower;
    public Text topBarLife;
    public Text topBarLevel;
    public Text topBarStage;
    public Text topBarScore;
    public Text topBarCombo;
    public Text topBarBoss;    

    /// <summary>
    /// Cached by setLabelLang and handed out by the getters below, so callers get the language that
    /// was active at the last relabel.
    /// </summary>
    private string levelStr;
    private string scoreStr;
    /// <summary>
    /// Keeps its previous value, or null before the first assignment, when the current mode matches
    /// none of the branches in setLabelLang.
    /// </summary>
    private string gameModeStr;

    [Header("Daily Timer")]
    public Text dailyTime;

    [Header("Boss Rush Timers")]
    public Text bossRushTime;
    public Text bossRushRecord;

    [Header("Tutorial")]
    public Text skipBttn;

    [Header("Result Screen")]
    public Text finalScore;
    public Text score;
    public Text goldEarned;
    public Text ssCasted;
    public Text enemiesStoped;
    public Text soulsCaught;
    public Text earned;

    [Header("Pause Menu")]
    public Text pauseTitle;
    public Text continueBttn;
    public Text retryBttn;
    public Text mainMenuBttn;
    public Text settingsBttn;

    [Header("Settings Screen")]
    public Text settingsTitle;
    public Text musicTitle;
    public Text sfxTitle;
    public Text tutoTitle;
    public Text scrBttnTitle;
    public Text scrBttnT;
    public Text langTitle;
    public Text notificationsTitle;

    public Text langBttn;
    public Text backtBttn;

    public Text musicTextToggle;
    public Text sfxTextToggle;
    public Text tutoTextToggle;
    public Text notificationsToggleTitle;
    public Text scanlinesToggleTitle;
    public Text hapticToggleTitle;

    [Header("Leave Popup")]
    public Text leaveDesc;
    public Text yesBttn;
    public Text noBttn;

    [Header("Game Over Popup")]
    public Text retryBttnGO;
    public Text mmBttn;

    [Header("Coronya Dialogs")]
    public Text coronya;

    [Header("Boss Rush End")]
    public Text bossRushEnd;

    /// <summary>
    /// LocalizationManager.Instance must already be set here. getCurrentLang also writes
    /// WarcherGame.currentLanguage, which setLangChange later uses as the starting point of the
    /// cycle.
    /// </summary>
    void Awake()
    {
        Instance = this;

        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);
    }

    // Use this for initialization
    void Start()
    {
        init();
    }

    public void init()
    {
        setLabelLang();

        // The tutorial skip label is set only here; setLabelLang does not touch it, so a later
        // setLangChange leaves it in the language it had at init.
        skipBttn.text = languageManager.GetTextValue("Ingame.Tutorial.SkipBttn");

        setLabelLang();
    }


    /// <summary>
    /// Cycle order is English → Spanish → Portuguese → French → German → Simplified Chinese →
    /// Traditional Chinese → English. For example, from FRENCH one call stores GERMAN and loads
    /// "de-DE". If currentLanguage matches none of the seven, nothing changes, but the labels are
    /// still refreshed.
    /// </summary>
    public void setLangChange()
    {
        if (WarcherGame.currentLanguage == WarcherGame.ENGLISH)
        {
            languageManager.ChangeLanguage(LocalizationManager.spanish);
            WarcherGame.currentLanguage = WarcherGame.SPANISH;
            DataManager.Instance.setLanguage(WarcherGame.SPANISH);
        }
        else if (WarcherGame.currentLanguage == WarcherGame.SPANISH)
        {
            WarcherGame.currentLanguage = WarcherGame.PORTUGUESE;
            DataManager.Instance.setLanguage(WarcherGame.PORTUGUESE);
            languageManager.ChangeLanguage(LocalizationManager.portuguese);

        }
        else if (WarcherGame.currentLanguage == WarcherGame.PORTUGUESE)
        {
            WarcherGame.currentLanguage = WarcherGame.FRENCH;
            DataManager.Instance.setLanguage(WarcherGame.FRENCH);
            languageManager.ChangeLanguage(LocalizationManager.french);
        }
        else if (WarcherGame.currentLanguage == WarcherGame.FRENCH)
        {
            WarcherGame.currentLanguage = WarcherGame.GERMAN;
            DataManager.Instance.setLanguage(WarcherGame.GERMAN);
            languageManager.ChangeLanguage(LocalizationManager.german);
        }
        else if (WarcherGame.currentLanguage == WarcherGame.GERMAN)
        {
            WarcherGame.currentLanguage = WarcherGame.CHINESE;
            DataManager.Instance.setLanguage(WarcherGame.CHINESE);
            languageManager.ChangeLanguage(LocalizationManager.chinese);
        }
        else if (WarcherGame.currentLanguage == WarcherGame.CHINESE)
        {
            WarcherGame.currentLanguage = WarcherGame.CHINESE_TR;
            DataManager.Instance.setLanguage(WarcherGame.CHINESE_TR);
            languageManager.ChangeLanguage(LocalizationManager.chineseTr);
        }
        else if (WarcherGame.currentLanguage == WarcherGame.CHINESE_TR)
        {
            WarcherGame.currentLanguage = WarcherGame.ENGLISH;
            DataManager.Instance.setLanguage(WarcherGame.ENGLISH);
            languageManager.ChangeLanguage(LocalizationManager.english);
        }

        // Relabels after the switch so every label reads the newly loaded language.
        setLabelLang();
    }

    public void setLabelLang()
    {
        // Needs PauseManager.pauseMngr to be set. The level name is passed to PauseManager before
        // any label here changes.
        PauseManager.pauseMngr.setLevelName(WarcherGame.currentLevel);

        topBarTower.text = languageManager.GetTextValue("Ingame.TopBar.Tower");
        topBarLife.text = languageManager.GetTextValue("Ingame.TopBar.Life");

        levelStr = languageManager.GetTextValue("Ingame.TopBar.Level");

        // Called with 0 after levelStr is cached, so anything it reads through getLevelStr already
        // sees the new language.
        LvLManager.Instance.increaseXp(0);

        scoreStr = languageManager.GetTextValue("Ingame.TopBar.Score");
        topBarScore.text = scoreStr;

        // Story and Balloons modes share the stage label. Arcade uses the wave label and Boss Rush
        // the boss label.
        if (WarcherGame.currentMode == WarcherGame.STORY_MODE || WarcherGame.currentMode == WarcherGame.BALLOONS_MODE)
        {
            gameModeStr = languageManager.GetTextValue("Ingame.TopBar.StageNumber");
        }
        else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            gameModeStr = languageManager.GetTextValue("Ingame.TopBar.WaveNumber");
        }
        else if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            gameModeStr = languageManager.GetTextValue("Ingame.TopBar.BossNumber");
        }

        topBarCombo.text = languageManager.GetTextValue("Ingame.TopBar.Combo");
        topBarBoss.text = languageManager.GetTextValue("Ingame.TopBar.Boss");

        pauseTitle.text = languageManager.GetTextValue("Ingame.PauseMenu.Title");
        continueBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.Continue");
        retryBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.Retry");
        mainMenuBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.MainMenu");
        settingsBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.Settings");

        settingsTitle.text = languageManager.GetTextValue("MM.Settings.Title");
        musicTitle.text = languageManager.GetTextValue("MM.Settings.Music");
        sfxTitle.text = languageManager.GetTextValue("MM.Settings.SFX");
        tutoTitle.text = languageManager.GetTextValue("MM.Settings.Tuto");
        langTitle.text = languageManager.GetTextValue("MM.Settings.LangTitle");
        langBttn.text = languageManager.GetTextValue("MM.Settings.LangBttn");
        backtBttn.text = languageManager.GetTextValue("MM.Settings.BackBttn");
        scrBttnTitle.text = languageManager.GetTextValue("MM.Settings.ScrBttn");
        notificationsTitle.text = languageManager.GetTextValue("MM.Notifications.Title");
        scanlinesToggleTitle.text = languageManager.GetTextValue("MM.Settings.Scanlines");
        hapticToggleTitle.text = languageManager.GetTextValue("MM.Settings.Haptic");

        finalScore.text = languageManager.GetTextValue("ResultScreen.FinalScore");
        score.text = languageManager.GetTextValue("ResultScreen.Score");
        goldEarned.text = languageManager.GetTextValue("ResultScreen.GoldEarned");
        ssCasted.text = languageManager.GetTextValue("ResultScreen.SSCasted");
        enemiesStoped.text = languageManager.GetTextValue("ResultScreen.EnemiesStoped");
        earned.text = languageManager.GetTextValue("ResultScreen.Earned");


        retryBttnGO.text = languageManager.GetTextValue("Ingame.PauseMenu.Retry");
        mmBttn.text = languageManager.GetTextValue("Ingame.PauseMenu.MainMenu");

        // The timer labels are only filled in their own modes: Boss Rush gets time and record, and
        // Balloons reuses the Boss Rush time key for dailyTime.
        if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            bossRushTime.text = languageManager.GetTextValue("Ingame.BossRush.Time");
            bossRushRecord.text = languageManager.GetTextValue("Ingame.BossRush.Record");
        }        

        if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE)
        {
            dailyTime.text = languageManager.GetTextValue("Ingame.BossRush.Time");
        }

        // Set in every mode, unlike the timer labels above.
        bossRushEnd.text = languageManager.GetTextValue("Ingame.BossRush.End");

        // Runs last, once LanguageManager already holds the new language.
        SettingsWarcher.Instance.refreshToggleLang();
    }

    /// <summary>
    /// Returns the localized On or Off caption for a toggle state; true gives the On key.
    /// </summary>
    public string ToggleButtonLang(bool _on)
    {
        if (_on)
        {
            return languageManager.GetTextValue("MM.Settings.On_Bttn");
        }
        else
        {
            return languageManager.GetTextValue("MM.Settings.Off_Bttn");
        }
    }  

    // Update is called once per frame
    void Update()
    {

    }

    public string getLevelStr()
    {
        return levelStr;
    }

    public string getScoreStr()
    {
        return scoreStr;
    }

    public string getGameModeStr()
    {
        return gameModeStr;
    }

    /// <summary>
    /// The leave popup is not part of setLabelLang; its labels change only when this is called.
    /// </summary>
    public void setLeaveText()
    {
        leaveDesc.text = languageManager.GetTextValue("MM.Leave.Title");
        yesBttn.text = languageManager.GetTextValue("MM.Leave.YesBttn");
        noBttn.text = languageManager.GetTextValue("MM.Leave.NoBttn");
    }

    /// <summary>
    /// Matching is case-sensitive. "Hero" gives the hero-defeated text and "Tower" the
    /// tower-destroyed text. Any other value, null included, gives the tower-protected text.
    /// </summary>
    public string getEndText(string _type)
    {
        if (_type == "Hero")
        {
            return languageManager.GetTextValue("Ingame.HeroDefeated");
        }
        else if (_type == "Tower")
        {
            return languageManager.GetTextValue("Ingame.TowerDestroyed");
        }
        else
        {
            return languageManager.GetTextValue("Ingame.TowerProtected");
        }
    }

    /// <summary>
    /// Looks up any key in the active language, for strings that have no dedicated field here.
    /// </summary>
    public string getValue(string _key)
    {
        return languageManager.GetTextValue(_key);
    }
}
