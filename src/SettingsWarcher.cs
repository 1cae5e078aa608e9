/*
 * Drives a settings panel by tying UI toggles for music, sound effects, tutorial, notifications,
 * on-screen buttons, scanlines and haptic feedback, plus a language button, to values stored
 * through DataManager and to audio sources on MusicManager. Most settings have three methods. A
 * toggle handler reads the Toggle, sets its localized On/Off label, stores the value and applies
 * the effect. A check method loads the stored value into the Toggle and then runs the handler. A
 * label method loads the value and sets only the label and Toggle. Awake must run before any of
 * these, because it caches the LanguageManager that every label lookup uses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class SettingsWarcher : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so with more than one instance the last one to wake overwrites it.
    /// </summary>
    public static SettingsWarcher Instance;

    public int isMusicOn;
    public int isSFXOn;

    public Toggle musicT;
    public Toggle sfxT;
    public Toggle notificationsT;
    public Toggle scanlinesT;
    public Toggle tutorialT;
    public Toggle scrBttnT;

    public Text musicText;
    public Text sfxText;
    public Text tutoText;
    public Text scrBttnText;
    public Text notifText;
    public Text scanlinesText;
    public Text langBttn;

    public Toggle hapticToggle;
    public Text hapticText;
    public Text hapticTitle;

    [Header("Scanlines")]
    public GameObject scanlinesObj;

    [Header("Panel")]
    public RectTransform panel;

    /// <summary>
    /// Cached once in Awake, so if LanguageManager.Instance is not yet set at that moment, every
    /// later GetTextValue call in this class will fail.
    /// </summary>
    private LanguageManager languageManager;

    void Awake() {
        Instance = this;
        languageManager = LanguageManager.Instance;
    }

    // Use this for initialization
    void Start () {

        // Prepares the stored screen-button and notification data before any check or label method
        // reads it with getData.
        DataManager.Instance.initScrBttnData();
        DataManager.Instance.initNotificationsBttnData();
        // Starts the delayed GUI-sound restore described at activateGuiSound; Start does not wait
        // for it.
        StartCoroutine(activateGuiSound());

        // Uses a fixed panel size and hides the haptic row, so the haptic toggle is never visible
        // in this panel even though its handlers still work.
        panel.sizeDelta = new Vector2(382f, 435f);

        hapticToggle.gameObject.SetActive(false);
        hapticText.gameObject.SetActive(false);
        hapticTitle.gameObject.SetActive(false);

        // anchoredPosition returns a Vector2 copy, so the copy is edited and assigned back;
        // setting panel.anchoredPosition.y directly would not compile.
        Vector2 position = panel.anchoredPosition;
        position.y = 0f;
        panel.anchoredPosition = position;
    }

    /// <summary>
    /// Syncs only the label and Toggle to the stored value; it does not change the control type or
    /// write data. In Unity, assigning isOn fires onValueChanged when the value actually changes,
    /// so any handler wired to that event also runs.
    /// </summary>
    public void checkScrBttnLabels()
    {
        if(DataManager.Instance.getData(DataManager.ScrBttnOn) == 1)
        {
            scrBttnText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            scrBttnT.isOn = true;
        }else
        {
            scrBttnText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            scrBttnT.isOn = false;
        }
    }

    /// <summary>
    /// Both branches set isOn before calling screenButtonsToggle, because the handler reads the
    /// Toggle rather than the stored value. The result is that the stored value is reapplied and
    /// written back unchanged.
    /// </summary>
    public void checkControlsType()
    {
        if(DataManager.Instance.getData(DataManager.ScrBttnOn) == 1)
        {
            scrBttnT.isOn = true;
            screenButtonsToggle();
        }else
        {
            scrBttnT.isOn = false;
            screenButtonsToggle();
        }
    }

    /// <summary>
    /// On selects WarcherGame.BUTTON_CONTROL and stores 1; off selects TOUCH_CONTROL and stores 0.
    /// </summary>
    public void screenButtonsToggle()
    {
        if (scrBttnT.isOn)
        {
            scrBttnText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            WarcherGame.currentControlType = WarcherGame.BUTTON_CONTROL;

            DataManager.Instance.setData(DataManager.ScrBttnOn, 1);
            // Unity's object check skips this when no ButtonControl instance exists, so the toggle
            // still works in scenes without one.
            if(ButtonControl.Instance)
            {
                ButtonControl.Instance.activateButtonControl(true);
            }
        }else
        {
            scrBttnText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            WarcherGame.currentControlType = WarcherGame.TOUCH_CONTROL;

            DataManager.Instance.setData(DataManager.ScrBttnOn, 0);
            if (ButtonControl.Instance)
            {
                ButtonControl.Instance.activateButtonControl(false);
            }
        }
    }

    /// <summary>
    /// When on, music plays at 0.15 volume while paused and 1 otherwise, and playback starts if it
    /// was stopped. When off, three sources are muted but none is stopped. Turning music back on
    /// restores only currentLevelMusic, so statsSong and shopSound stay at volume 0 here.
    /// </summary>
    public void musicToggle()
    {
        if(musicT.isOn)
        {
            musicText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            if(PauseManager.isGamePaused)
            {
                MusicManager.musicMngr.currentLevelMusic.volume = 0.15f;
            }else
            {
                MusicManager.musicMngr.currentLevelMusic.volume = 1f;
            }
            if(!MusicManager.musicMngr.currentLevelMusic.isPlaying)
            {
                MusicManager.musicMngr.currentLevelMusic.Play();
            }
            DataManager.Instance.setMusicOn();
        }else
        {
            musicText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            MusicManager.musicMngr.currentLevelMusic.volume = 0f;
            MusicManager.musicMngr.statsSong.volume = 0f;
            MusicManager.musicMngr.shopSound.volume = 0f;
            DataManager.Instance.setMusicOff();
        }
    }

    /// <summary>
    /// Besides the SoundEffects switch, it sets the GUI click source to 1 or 0. guiSoundItem is
    /// optional and is changed only when it is assigned.
    /// </summary>
    public void sfxToggle()
    {
        if (sfxT.isOn)
        {
            sfxText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            SoundEffects.Instance.setSFXActive(true);
            MusicManager.musicMngr.guiSound.volume = 1f;
            if(MusicManager.musicMngr.guiSoundItem)
            {
                MusicManager.musicMngr.guiSoundItem.volume = 1f;
            }
            DataManager.Instance.setSFXOn();
        }else
        {
            sfxText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            SoundEffects.Instance.setSFXActive(false);
            MusicManager.musicMngr.guiSound.volume = 0f;
            if (MusicManager.musicMngr.guiSoundItem)
            {
                MusicManager.musicMngr.guiSoundItem.volume = 0f;
            }
            DataManager.Instance.setSFXOff();
        }
    }

    /// <summary>
    /// Waits 0.5 s, then restores GUI sound volume only if the stored SFX state is 1. When the
    /// state is anything else, nothing changes, so any muting must come from sfxToggle.
    /// </summary>
    public IEnumerator activateGuiSound()
    {
        yield return new WaitForSeconds(0.5f);
        if(DataManager.Instance.getSFXState() == 1)
        {
            MusicManager.musicMngr.guiSound.volume = 1f;
            if (MusicManager.musicMngr.guiSoundItem)
            {
                MusicManager.musicMngr.guiSoundItem.volume = 1f;
            }
        }
    }

    /// <summary>
    /// Rebuilds the localized On/Off labels after a language change. The first four labels come
    /// from the current Toggle states. The check*Label calls then overwrite the screen-button,
    /// notification, scanline and haptic labels and Toggles from stored data, so notifText is set
    /// twice and the stored value wins.
    /// </summary>
    public void refreshToggleLang()
    {
        if(musicT.isOn)
        {
            musicText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
        }else
        {
            musicText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
        }

        if(sfxT.isOn)
        {
            sfxText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
        }else
        {
            sfxText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
        }

        if(tutorialT.isOn)
        {
            tutoText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
        }else
        {
            tutoText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
        }

        if(notificationsT.isOn)
        {
            notifText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
        }else
        {
            notifText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
        }

        checkScrBttnLabels();
        checkNotificationsLabel();
        checkScanlinesLabel();
        checkhapticFeedbackLabel();
    }

    /// <summary>
    /// Switches the tutorial flag in DataManager and updates its label.
    /// </summary>
    public void activateTutorial()
    {
        if(tutorialT.isOn)
        {
            tutoText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            DataManager.Instance.setTutorialOn();
        }else
        {
            tutoText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            DataManager.Instance.setTutorialOff();
        }
    }

    /// <summary>
    /// Cycles one step through English, Spanish, Portuguese, French, German, simplified Chinese,
    /// traditional Chinese and back to English. For example, French stores GERMAN and shows
    /// "German". Any other currentLanguage value matches no branch, and the method does nothing.
    /// The button captions are fixed strings rather than localized lookups.
    /// </summary>
    public void changeLang()
    {
        if (WarcherGame.currentLanguage == WarcherGame.ENGLISH)
        {
            DataManager.Instance.setLanguage(WarcherGame.SPANISH);
            LocalizationIngame.Instance.setLangChange();
            langBttn.text = "Español";
        }else if(WarcherGame.currentLanguage == WarcherGame.SPANISH)
        {
            DataManager.Instance.setLanguage(WarcherGame.PORTUGUESE);
            langBttn.text = "Português";
            LocalizationIngame.Instance.setLangChange();
        }else if (WarcherGame.currentLanguage == WarcherGame.PORTUGUESE)
        {
            DataManager.Instance.setLanguage(WarcherGame.FRENCH);
            langBttn.text = "French";
            LocalizationIngame.Instance.setLangChange();
        }else if (WarcherGame.currentLanguage == WarcherGame.FRENCH)
        {
            DataManager.Instance.setLanguage(WarcherGame.GERMAN);
            langBttn.text = "German";
            LocalizationIngame.Instance.setLangChange();
        }else if (WarcherGame.currentLanguage == WarcherGame.GERMAN)
        {
            DataManager.Instance.setLanguage(WarcherGame.CHINESE);
            langBttn.text = "Ch Simple";
            LocalizationIngame.Instance.setLangChange();
        }else if (WarcherGame.currentLanguage == WarcherGame.CHINESE)
        {
            DataManager.Instance.setLanguage(WarcherGame.CHINESE_TR);
            langBttn.text = "Ch Trad";
            LocalizationIngame.Instance.setLangChange();
        }
        else if (WarcherGame.currentLanguage == WarcherGame.CHINESE_TR)
        {
            DataManager.Instance.setLanguage(WarcherGame.ENGLISH);
            langBttn.text = "English";
            LocalizationIngame.Instance.setLangChange();
        }
    }

    /// <summary>
    /// Stores the notification preference through setNotificationsOn or setNotificationsOff and
    /// updates its label.
    /// </summary>
    public void notificationsToggle()
    {
        if(notificationsT.isOn)
        {
            notifText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            DataManager.Instance.setNotificationsOn();
        }else
        {
            notifText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            DataManager.Instance.setNotificationsOff();
        }
    }

    /// <summary>
    /// Sets isOn first so that notificationsToggle reads the stored value, then reapplies and
    /// re-saves that value.
    /// </summary>
    public void checkNotifications()
    {
        if(DataManager.Instance.getData(DataManager.Notifications) == 1)
        {
            notificationsT.isOn = true;
            notificationsToggle();
        }else
        {
            notificationsT.isOn = false;
            notificationsToggle();
        }
    }

    /// <summary>
    /// Syncs the label and Toggle from stored data without calling the DataManager setters.
    /// </summary>
    public void checkNotificationsLabel()
    {
        if (DataManager.Instance.getData(DataManager.Notifications) == 1)
        {
            notifText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            notificationsT.isOn = true;
        }else
        {
            notifText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            notificationsT.isOn = false;
        }
    }

    /// <summary>
    /// Turns the scanlinesObj overlay on or off and stores 1 or 0 under DataManager.Scanlines.
    /// </summary>
    public void scanlinesToggle()
    {
        if (scanlinesT.isOn)
        {
            scanlinesText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            DataManager.Instance.setData(DataManager.Scanlines,1);
            scanlinesObj.SetActive(true);
        }else
        {
            scanlinesText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            DataManager.Instance.setData(DataManager.Scanlines, 0);
            scanlinesObj.SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern as checkNotifications: it loads Scanlines into the Toggle, then shows or hides
    /// the overlay through scanlinesToggle.
    /// </summary>
    public void checkScanlines()
    {
        if(DataManager.Instance.getData(DataManager.Scanlines) == 1)
        {
            scanlinesT.isOn = true;
            scanlinesToggle();
        }else
        {
            scanlinesT.isOn = false;
            scanlinesToggle();
        }
    }

    /// <summary>
    /// Updates only the label and Toggle; it does not show or hide scanlinesObj.
    /// </summary>
    public void checkScanlinesLabel()
    {
        if(DataManager.Instance.getData(DataManager.Scanlines) == 1)
        {
            scanlinesText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            scanlinesT.isOn = true;
        }else
        {
            scanlinesText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            scanlinesT.isOn = false;
        }
    }

    /// <summary>
    /// Only stores 1 or 0 under DataManager.Haptic; nothing here triggers feedback itself.
    /// </summary>
    public void hapticFeedbackToggle()
    {
        if(hapticToggle.isOn)
        {
            hapticText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            DataManager.Instance.setData(DataManager.Haptic, 1);
        }else
        {
            hapticText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            DataManager.Instance.setData(DataManager.Haptic, 0);
        }
    }

    /// <summary>
    /// Loads the stored haptic value into the Toggle, then runs hapticFeedbackToggle, which writes
    /// the same value back.
    /// </summary>
    public void checkhapticFeedback()
    {
        if(DataManager.Instance.getData(DataManager.Haptic) == 1)
        {
            hapticToggle.isOn = true;
            hapticFeedbackToggle();
        }else
        {
            hapticToggle.isOn = false;
            hapticFeedbackToggle();
        }
    }

    /// <summary>
    /// Called from refreshToggleLang; it syncs the haptic label and Toggle even though Start hides
    /// them.
    /// </summary>
    public void checkhapticFeedbackLabel()
    {
        if(DataManager.Instance.getData(DataManager.Haptic) == 1)
        {
            hapticText.text = languageManager.GetTextValue("MM.Settings.On_Bttn");
            hapticToggle.isOn = true;
        }else
        {
            hapticText.text = languageManager.GetTextValue("MM.Settings.Off_Bttn");
            hapticToggle.isOn = false;
        }
    }
}
