/*
 * Shows one character story screen and leads back to the main menu. Start applies the scanline
 * setting, initializes achievements, sets up localization, then fills the title, text and portrait
 * for WarcherGame.currentStoryToRead, applies the sound options and, after 1.5 seconds, credits
 * the read achievement. Leaving through the exit button or Escape sets WarcherGame flags that the
 * menu scene reads to reopen the stories popup, then loads that scene asynchronously behind a
 * loading canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class StoriesManager : MonoBehaviour {

    /// <summary>
    /// Values match the integers stored in WarcherGame.currentStoryToRead; setData casts each
    /// member to int to compare against it.
    /// </summary>
    private enum Stories
    {
        MainStory = 0,
        ArcherStory = 1,
        WizardStory = 2,
        KinaStory = 3,
        FairyStory = 4,
        SellerStory = 5,
        WitchStory = 6
    }

    public static StoriesManager Instance;

    [Header("Texts")]
    public Text titleTx;
    public Text storyTx;
    public Text exitBttnTx;
    public Text loadingTx;

    [Header("Images")]
    public Image charImg;

    public Sprite mainStorySprt;
    public Sprite archerSprt;
    public Sprite wizardSprt;
    public Sprite kinaSprt;
    public Sprite fairySprt;
    public Sprite sellerSprt;
    public Sprite witchSprt;

    [Header("Loading")]
    public GameObject loadingCanvas;
    public Text loadingLabel;

    [Header("Music/SFX")]
    public AudioSource music;
    public AudioSource guiSound;

    [Header("Scanlines")]
    public GameObject scanlines;
  
    private LanguageManager languageManager;
    private string lang;
    
    // Update is called once per frame
    void Update () 
	{
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            buttonExitClick();
        }
    }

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


        AchievementManager.Instance.initAchievements();

        // init must run before setData, because it assigns languageManager and switches its
        // language, and setData uses it for every text lookup.
        init();
        setData();
        checkSoundOptions();
        StartCoroutine(checkAchStory());
    }

    public IEnumerator checkAchStory()
    {
        // The read achievement property is incremented by 1 only once the screen has been open for
        // 1.5 seconds.
        yield return new WaitForSeconds(1.5f);
        AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_READ, 1);
    }

    void Awake()
    {
        Instance = this;
    }

    public void buttonExitClick()
    {
        StartCoroutine("returnToMainMenu");
    }

    public void checkSoundOptions()
    {
        // A stored value of 1 means on; any other value mutes the music, and SFX is silenced both
        // by zero volume on the GUI source and through SoundEffects.
        if (DataManager.Instance.getMusicState() == 1) {
			music.mute = false;
		} else {
			music.mute = true;
		}

		if (DataManager.Instance.getSFXState() == 1) {
			guiSound.volume = 1;
			SoundEffects.Instance.setSFXActive(true);
		}else{
			guiSound.volume = 0;
			SoundEffects.Instance.setSFXActive(false);
		}
	}

    IEnumerator returnToMainMenu()
    {
        // These flags make UIManagerScript.Start in the menu scene skip the animated intro and
        // take the showTitleOnStories path, which reopens the vault menu with the stories popup.
        WarcherGame.showAnimIntro = false;
        WarcherGame.backFromStories = true;
        AsyncOperation async = SceneManager.LoadSceneAsync("MenuScene");
        // The loading canvas is activated on each pass of the wait, and the coroutine yields one
        // frame per pass until the load completes.
        while (!async.isDone)
        {
            loadingCanvas.SetActive(true);
            yield return 0;
        }
    }

    public void init()
    {
        loadingCanvas.SetActive(false);

        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);

        loadingLabel.text = languageManager.GetTextValue("GUI.Loading");
        exitBttnTx.text = languageManager.GetTextValue("Shop.BttnExit");
        loadingTx.text = languageManager.GetTextValue("GUI.Loading");
    }

    public string getLocalizedText(string _identifier)
    {
        return languageManager.GetTextValue(_identifier);
    }

    public void setData(){
        // Any value outside 0 to 6 matches no case and leaves the portrait and texts as they were
        // set in the scene.
        switch (WarcherGame.currentStoryToRead)
        {
            case (int)Stories.MainStory:
                charImg.overrideSprite = mainStorySprt;
                titleTx.text = languageManager.GetTextValue("Story.MainStory.Title");
                storyTx.text = languageManager.GetTextValue("Story.MainStory.Text");
                break;
            case (int)Stories.ArcherStory:
                charImg.overrideSprite = archerSprt;
                titleTx.text = languageManager.GetTextValue("Story.Archer.Title");
                storyTx.text = languageManager.GetTextValue("Story.Archer.Text");
                break;
            case (int)Stories.WizardStory:
                charImg.overrideSprite = wizardSprt;
                titleTx.text = languageManager.GetTextValue("Story.Wizard.Title");
                storyTx.text = languageManager.GetTextValue("Story.Wizard.Text");
                break;
            case (int)Stories.KinaStory:
                charImg.overrideSprite = kinaSprt;
                titleTx.text = languageManager.GetTextValue("Story.Kina.Title");
                storyTx.text = languageManager.GetTextValue("Story.Kina.Text");
                break;
            case (int)Stories.FairyStory:
                charImg.overrideSprite = fairySprt;
                titleTx.text = languageManager.GetTextValue("Story.Fairy.Title");
                storyTx.text = languageManager.GetTextValue("Story.Fairy.Text");
                break;
            case (int)Stories.SellerStory:
                charImg.overrideSprite = sellerSprt;
                titleTx.text = languageManager.GetTextValue("Story.Seller.Title");
                storyTx.text = languageManager.GetTextValue("Story.Seller.Text");
                break;
            case (int)Stories.WitchStory:
                charImg.overrideSprite = witchSprt;
                titleTx.text = languageManager.GetTextValue("Story.Witch.Title");
                storyTx.text = languageManager.GetTextValue("Story.Witch.Text");
                break;
        }
    }
}
