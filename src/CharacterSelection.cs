/*
 * Runs the hero selection screen. Choosing a hero sets WarcherGame.characterSelected, moves a
 * cursor, sets idle, selected or lock animations and the play button's state, then asks the big
 * hero image, stats image and outfit picker to refresh. The screen also handles sound settings,
 * the outfit canvas, a level slider and loading the next scene asynchronously. Pressing play
 * either starts the game, or, outside story mode once an ad is ready, opens a popup; an accepted
 * and finished rewarded ad sets WarcherGame.isDoubleSpActive before starting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public class CharacterSelection : MonoBehaviour {
	public static CharacterSelection Instance;

	[Header("Canvas")]
	public Canvas tutoImages;
	public Canvas characterSel;
	public Canvas loadingCanvas; 
	public Canvas backCanvas;
	public Canvas backgroundCanvas;
	public GameObject marketPopup;

	[Header("Outfit")]
	public Canvas outfitCanvas;
	public Image currOutfitImg;
	private CharSelOutfit outfitScpt;
    public Button changeOutfBttn;

    [Header("Cursor")]
	public Transform cursor;
	public Transform item1;
	public Transform item2;
	public Transform item3;

	[Header("Description Panel")]
	public Button playButton;
	public Text nameText;
	public Text descText;

	[Header("Hero Buttons")]
	public GameObject archer;
	public GameObject mage;
	public GameObject knight;	

	[Header("Music/SFX")]	
	public AudioSource music;
	public AudioSource guiSound;
    public AudioSource guiSoundItem;
    private int isMusicOn;
	private int isSFXOn;

	[Header("Double SP popup")]
	public GameObject doubleSpCanvas;
	/// <summary>
	/// Set true by initializeUnityAds once ads are ready; play reads it to decide whether to offer
	/// the popup.
	/// </summary>
	private bool isVideoAvailable;

    //level sel
    public Canvas levelSelCanvas;
    public Slider levelSelSlider;
    public Text levelSelText;

    /// <summary>
    /// Makes the first selection in Update run only once.
    /// </summary>
    private bool unlocksChecked;

    [Header("Scanlines")]
	public GameObject scanlines;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// A stored Scanlines value of 1 turns the overlay on; any other value turns it off.
	/// </summary>
	void Start () {
        if (DataManager.Instance.getData(DataManager.Scanlines) == 1){
            scanlines.SetActive(true);
        }else{
            scanlines.SetActive(false);
        }

        StartCoroutine(initializeUnityAds());

		// Every entry into this scene resets all three heroes to the default outfit.
		WarcherGame.currentOutfitArcher = WarcherGame.OUTFIT_DEF;
		WarcherGame.currentOutfitWizard = WarcherGame.OUTFIT_DEF;
		WarcherGame.currentOutfitKnight = WarcherGame.OUTFIT_DEF;

		// A GameObject named OutfitScript must exist, or Find returns null and the GetComponent
		// call throws.
		outfitScpt = GameObject.Find("OutfitScript").GetComponent<CharSelOutfit>();

		checkSoundOptions();
		loadingCanvas.enabled = false;

		LocalizationSelect.Instance.init();

        levelSelCanvas.enabled = false;

		outfitCanvas.enabled = false;

	}

	/// <summary>
	/// The initial selection waits here until Unlockables.Instance is available, then runs once and
	/// plays the lock animation for any locked hero.
	/// </summary>
	void Update () {
		if(Unlockables.Instance && !unlocksChecked){
			unlocksChecked = true;
			selectCharacter(1);

			if (!Unlockables.Instance.checkLockStatus("Wizard")){
				mage.GetComponent<Animator>().Play("lock");
			}
			if (!Unlockables.Instance.checkLockStatus("Knight")){
				knight.GetComponent<Animator>().Play("lock");
			}
		}

        // A slider value of 0 or less means no level is forced; applyLevelSel treats it the same
        // way.
        if (levelSelSlider.value <= 0)
        {
            levelSelText.text = "Level: Undefined";
        }
        else
        {
            levelSelText.text = "Level: " + levelSelSlider.value.ToString();
        }
    }

	/// <summary>
	/// Music is muted rather than stopped. Sound effects are switched by setting both GUI sources
	/// to volume 1 or 0.
	/// </summary>
	public void checkSoundOptions(){
		if(DataManager.Instance.getMusicState() == 1){
			music.mute = false;
		}else{
			music.mute = true;
		}

		if(DataManager.Instance.getSFXState() == 1){
			guiSound.volume = 1f;
            guiSoundItem.volume = 1f;
		}else{
			guiSound.volume = 0f;
            guiSoundItem.volume = 0f;            
        }		
	}

	public void setSelectOutfit(Sprite _sprite){
		currOutfitImg.overrideSprite = _sprite;
	}

	public void openOutfits(){
		outfitCanvas.enabled = true;
		outfitScpt.setHeroSelOutfit();
	}

	public void hideOutfits(){
		outfitCanvas.enabled = false;
	}

	/// <summary>
	/// true disables both the outfit and play buttons.
	/// </summary>
	public void blockPlay(bool _block){
		changeOutfBttn.interactable = !_block;
		playButton.interactable = !_block;

    }

	///////
	public void selectCharacter(int _hero){				
		// All heroes go back to idle first, except locked ones, which keep their lock animation.
		archer.GetComponent<Animator>().Play("idle");

		if (Unlockables.Instance.checkLockStatus("Wizard")){
			mage.GetComponent<Animator>().Play("idle");
		}

		if (Unlockables.Instance.checkLockStatus("Knight")){
			knight.GetComponent<Animator>().Play("idle");
		}

		// Play is unblocked here, then blocked again below only when the chosen hero is locked.
		blockPlay(false);

        // 1 is the archer, 2 the wizard and 3 the knight; any other value leaves characterSelected
        // and the cursor as they were.
        switch (_hero) {
			case 1:
				WarcherGame.characterSelected = WarcherGame.ARCHER;
				cursor.transform.localPosition = item1.transform.localPosition;
                    
                canPlay(true);
                setText(_hero);
                archer.GetComponent<Animator>().Play("selected");
				break;
			case 2:
				WarcherGame.characterSelected = WarcherGame.WIZARD;
				cursor.transform.localPosition = item2.transform.localPosition;
				setText(_hero);

				if(Unlockables.Instance.checkLockStatus("Wizard")){
					mage.GetComponent<Animator>().Play("selected");
				}else{
					blockPlay(true);
					mage.GetComponent<Animator>().Play("lock");
				}
				
				break;
			case 3:
				WarcherGame.characterSelected = WarcherGame.KNIGHT;
				cursor.transform.localPosition = item3.transform.localPosition;
				setText(_hero);

				if(Unlockables.Instance.checkLockStatus("Knight")){
					knight.GetComponent<Animator>().Play("selected");					
				}else{
					blockPlay(true);
					knight.GetComponent<Animator>().Play("lock");
				}
				
				break;
			}

		// These read characterSelected, so they must run after the switch.
		BigHeroImage.Instance.changeHero(_hero);
		StatsImage.Instance.changeStats();
		CharSelOutfit.Instance.changeOutOutfitAnim();
    }

	public void hideTuto() {

		tutoImages.enabled = false;
		characterSel.enabled = true;
	}

	public void showTuto() {

		characterSel.enabled = false;

		if (WarcherGame.characterSelected == WarcherGame.ARCHER){
		tutoImages.enabled = true;

		}
	}

    /// <summary>
    /// The loading canvas is shown while the load is still in progress; yield return 0 waits one
    /// frame between checks.
    /// </summary>
    IEnumerator loadLevel(string _scene)
    {  
        characterSel.enabled = false;
        backCanvas.enabled = false;
		backgroundCanvas.enabled = false;

		AsyncOperation async = SceneManager.LoadSceneAsync(_scene);

        while (!async.isDone)
        {
            loadingCanvas.enabled = true;
            yield return 0;
        }
    }

    /// <summary>
    /// The scene load starts before the play counter is updated. With DONT_SHOW_RATE at 1 the load
    /// still happens, but the counter is not incremented.
    /// </summary>
    public void startGame(){
		hideDoubleSp();

		backCanvas.enabled = false;
		StartCoroutine(loadLevel("Level"));
		marketPopup.SetActive(false);
        if (DataManager.Instance.getData(DataManager.DONT_SHOW_RATE) == 1)
            return;

        int num_of_plays = DataManager.Instance.getData(DataManager.PLAY_TIMES);
        DataManager.Instance.setData(DataManager.PLAY_TIMES, num_of_plays + 1);
    }

	public void canPlay(bool _can){
		if(_can == true){
			playButton.interactable = true;
		}else{
			playButton.interactable = false;
		}
	}

	public void setText(int _character){
		switch (_character) {
			case 1:
				LocalizationSelect.Instance.setLanguageArcher();					
				break;
			case 2:
				LocalizationSelect.Instance.setLanguageWizard();
				break;
			case 3:
				LocalizationSelect.Instance.setLanguageKnight();
				break;
			}
		}

	public void back(){
		WarcherGame.showAnimIntro = false;		
        StartCoroutine(loadLevel("MenuScene"));
    }
	
	/// <summary>
	/// In story mode, or while no ad is ready, the game starts at once; otherwise the double SP
	/// popup decides.
	/// </summary>
	public void play(){
		if(WarcherGame.currentMode == WarcherGame.STORY_MODE || !isVideoAvailable){
			startGame();
		}else{
			showDoubleSp();
		}

	}

    public void showLevelSelPanel()
    {
        levelSelCanvas.enabled = !levelSelCanvas.enabled;
    }

    /// <summary>
    /// The slider value is truncated, so 4.6 becomes level 4, which is also written to initLevel
    /// and sets debug mode to 1. A value of 0 or less only sets currentLevel to 1.
    /// </summary>
    public void applyLevelSel()
    {
        if (levelSelSlider.value <= 0)
        {
            WarcherGame.currentLevel = 1;
        }else
        {
            WarcherGame.currentLevel = (int)levelSelSlider.value;
            WarcherGame.initLevel = (int)levelSelSlider.value;

            WarcherGame.isDebugMode = 1;
        }

        levelSelCanvas.enabled = false;
    }

	public void showDoubleSp(){
		doubleSpCanvas.SetActive(true);
    }

	public void hideDoubleSp(){
		doubleSpCanvas.SetActive(false);
    }

	/// <summary>
	/// true tries a rewarded ad; false starts the game without it.
	/// </summary>
	public void doubleSpResponce(bool _res){
		if(_res){
			ShowRewardedAd();			
		}else{
			startGame();
		}
    }

	/// <summary>
	/// Polls every half second until Unity Ads is initialized and ready. Only this method sets
	/// isVideoAvailable, and only to true.
	/// </summary>
	public IEnumerator initializeUnityAds(){
        Debug.Log("Checking Unity Ads");
		while (Advertisement.isInitialized == false || Advertisement.IsReady() == false)
		{
		    yield return new WaitForSeconds(.5f);
		}
        Debug.Log("Checking Unity Ads AVAILABLE");
		isVideoAvailable = true;
	}

	/// <summary>
	/// Only a finished ad grants the double SP flag and starts the game. A skipped or failed ad
	/// only logs, and the popup stays open because hideDoubleSp runs only from startGame.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
				WarcherGame.isDoubleSpActive = true;
				startGame();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown.");
                break;
        }
    }

	/// <summary>
	/// If the rewardedVideo placement is not ready, the game starts without the bonus.
	/// </summary>
	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}else{
			startGame();
		}
	}   
}
