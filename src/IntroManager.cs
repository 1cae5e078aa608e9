/*
 * Plays the animated story intro as a chain of iTween and Invoke callbacks, then loads the menu
 * scene. Start applies the scanline, sound and language settings and slides the Coronya object to
 * storyPos, and that move's completion calls startStory. From there each fade names the next
 * method by string as its oncomplete, so phases 1 to 5 run in order. In each phase the text fades
 * in, images fade in one by one, a coroutine waits and fades everything out, and the text fade-out
 * starts the next phase. Escape, or Coronya's final move, calls loadMainMenu, and canBeLoaded lets
 * the scene load start only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class IntroManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake so other scripts reach the scene's manager; if several instances wake, the last
	/// one wins.
	/// </summary>
	public static IntroManager Instance;

	[Header("Time")]
	public float textFadeTime;
	/// <summary>
	/// Duration of each image fade; showBoss1 and showTower1 overwrite it with 0.7, so every later
	/// fade in the scene uses 0.7 too.
	/// </summary>
	public float imgFadeTime;

	[Header("Coronya")]
	public GameObject coronya;
	public Transform storyPos;
	public Transform leavePos;

	[Header("Texts")]
	public Canvas storyTextCanvas;
	public Text storyText;
	public Text skipBttnText;

	[Header("Phase 1")]
	public GameObject fairyArmyObj;
	public GameObject wizardArmyObj;

	[Header("Phase 2")]
	public GameObject fallFairiesObj;
	public GameObject fallWizardsObj;

	[Header("Phase 3")]
	public GameObject bossShadowObj1;
	public GameObject bossShadowObj2;
	public GameObject bossShadowObj3;
	public GameObject bossShadowObj4;
	public GameObject bossShadowObj5;
	public GameObject bossShadowObj6;
	public GameObject bossShadowObj7;
	public GameObject bossShadowObj8;
	public GameObject bossShadowObjEnd;

	[Header("Phase 4")]
	public GameObject towerObj1;
	public GameObject towerObj2;
	public GameObject towerObj3;
	public GameObject towerObj4;
	public GameObject towerObj5;
	public GameObject towerObj6;
	public GameObject towerObj7;
	public GameObject towerObj8;

	[Header("Phase 5")]
	public GameObject archerObj;
	public GameObject wizardObj;
	public GameObject wizardWpObj;
	public GameObject kinaObj;
	public Transform magicDoorArch;
	public Transform magicDoorWiz;
	public Transform magicDoorKina;

	[Header("Music/SFX")]
	public AudioSource music;
	public AudioSource guiSound;

	[Space(20)]
	public Canvas loadingCanvas;
	public Text loadingTx;

	/// <summary>
	/// Current language code, read from LocalizationManager in setLanguaje.
	/// </summary>
	string lang;

	public Text skipText;
	/// <summary>
	/// Seconds between visibility toggles of skipText, used as the InvokeRepeating period.
	/// </summary>
	public float blinkTime;

	[Header("Scanlines")]
	public GameObject scanlines;

	/// <summary>
	/// Values match the cases of setText, which receives the phase cast to int.
	/// </summary>
	enum PhasesEnum
	{
		Phase1 = 1,
		Phase2 = 2,
		Phase3 = 3,
		Phase4 = 4,
		Phase5 = 5
	};
	/// <summary>
	/// Tracks the story phase; each startPhase method sets it before calling setText.
	/// </summary>
	PhasesEnum introPhases;

	public enum coronyaPos
	{
		topPos = 1,
		exitPos = 2
	};

	/// <summary>
	/// Cached in setLanguaje from Start; setText and loadMainMenu read it, so they depend on Start
	/// having run.
	/// </summary>
	LanguageManager languageManager;

	/// <summary>
	/// Lets loadMainMenu start the scene load once, even if both Escape and the final Coronya move
	/// reach it.
	/// </summary>
	bool canBeLoaded = true;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		// A stored value of 1 turns scanlines on; any other value hides them.
		if(DataManager.Instance.getData(DataManager.Scanlines) == 1){
			scanlines.SetActive(true);
		}else{
			scanlines.SetActive(false);
		}

		// Starts blinking the skip prompt at once, repeating every blinkTime seconds.
		InvokeRepeating("skipBlink",0,blinkTime);

		loadingCanvas.gameObject.SetActive(false);
		checkSoundOptions();

		introPhases = PhasesEnum.Phase1;
		// Two-second move to storyPos; the move's oncomplete is startStory, which begins the text
		// and phase 1.
		moveCoronya(storyPos,2,false);

		setLanguaje();
	}

	void Update() 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			loadMainMenu();
		}
	}

	public void setLanguaje()
	{
		lang = LocalizationManager.Instance.getCurrentLang();

		languageManager = LanguageManager.Instance;
		languageManager.ChangeLanguage(lang);

		skipBttnText.text = languageManager.GetTextValue("Ingame.Tutorial.SkipBttn");
	}

	public void checkSoundOptions()
	{
		DataManager.Instance.initMusicData();

		if(DataManager.Instance.getMusicState() == 1)
		{
			music.mute = false;
		}else{
			music.mute = true;
		}

		if(DataManager.Instance.getSFXState() == 1)
		{
			guiSound.volume = 1;
			SoundEffects.Instance.setSFXActive(true);
		}else{
			guiSound.volume = 0;
			SoundEffects.Instance.setSFXActive(false);
		}
	}

	/// <summary>
	/// Tweens a value between 0 and 1 over textFadeTime and feeds it to changeAlpha each frame; _in
	/// true fades from 0 to 1, false from 1 to 0. When the tween ends, iTween calls the method
	/// named _onComplete on this object, and every phase step chains to the next this way.
	/// </summary>
	public void fadeText(string _onComplete, bool _in)
	{
		Hashtable hash = new Hashtable();
		hash.Add("from", _in == true ? 0 : 1);
		hash.Add("to", _in == true ? 1 : 0);
		hash.Add("time", textFadeTime);	
		hash.Add("onupdatetarget", gameObject);
		hash.Add("onupdate", "changeAlpha");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", _onComplete);
		hash.Add("easetype", iTween.EaseType.linear);

		// The tween is attached to the text canvas, but the target keys above send both callbacks
		// to this manager.
		iTween.ValueTo(storyTextCanvas.gameObject, hash);
	}

	public void changeAlpha(float _val)
	{
		storyTextCanvas.GetComponent<CanvasGroup>().alpha = _val;
	}

	/// <summary>
	/// Same 0-to-1 or 1-to-0 tween for an image, but with no onupdatetarget, so OnColorUpdated goes
	/// to _obj itself, which needs a handler such as IntroImage's. A null _onComplete fades without
	/// chaining, so several images can fade together while one other fade continues the sequence.
	/// </summary>
	public void fadeImg(GameObject _obj, string _onComplete, bool _in)
	{
		Hashtable hash = new Hashtable();
		hash.Add("from", _in == true ? 0 : 1);
		hash.Add("to", _in == true ? 1 : 0);
		hash.Add("time", imgFadeTime);	
		hash.Add("onupdate", "OnColorUpdated");

		if(_onComplete != null)
		{
			hash.Add("oncompletetarget", gameObject);
			hash.Add("oncomplete", _onComplete);
		}

		iTween.ValueTo(_obj, hash);
	}

	/// <summary>
	/// Moves Coronya to _pos over _time seconds; _isEnd picks what follows: false starts the story,
	/// true loads the main menu.
	/// </summary>
	public void moveCoronya(Transform _pos, float _time, bool _isEnd)
	{
		Hashtable hash = new Hashtable();
		hash.Add("position", _pos);
		hash.Add("time", _time);	
		hash.Add("easetype", iTween.EaseType.linear);

		if(!_isEnd)
		{
			hash.Add("oncompletetarget", gameObject);
			hash.Add("oncomplete", "startStory");
		}else{
			hash.Add("oncompletetarget", gameObject);
			hash.Add("oncomplete", "loadMainMenu");
		}

		iTween.MoveTo(coronya, hash);
	}

	public void startStory()
	{
		// Fading the text in leads to showWizardArmy, then showFairyArmy, then collideArmies.
		introPhases = PhasesEnum.Phase1;
		fadeText("showWizardArmy", true);

		// Text is set right after the fade starts, while the canvas alpha is still near 0.
		setText((int)introPhases);
	}

	/// <summary>
	/// Phase numbers outside 1 to 5 match no case and leave the text unchanged.
	/// </summary>
	public void setText(int _phase)
	{
		switch(_phase)
		{
			case 1:
				storyText.text = languageManager.GetTextValue("Intro.Phase1");
				break;
			case 2:
				storyText.text = languageManager.GetTextValue("Intro.Phase2");
				break;
			case 3:
				storyText.text = languageManager.GetTextValue("Intro.Phase3");
				break;
			case 4:
				storyText.text = languageManager.GetTextValue("Intro.Phase4");
				break;
			case 5:
				storyText.text = languageManager.GetTextValue("Intro.Phase5");
				break;
		}
	}

	//--------PHASE 1
	public void showFairyArmy()
	{
		fadeImg(fairyArmyObj, "collideArmies", true);
	}

	public void showWizardArmy()
	{
		fadeImg(wizardArmyObj, "showFairyArmy", true);
	}

	public void collideArmies()
	{
		// Sends the armies toward each other at horizontal speeds of 0.5 and -0.5, keeping each
		// one's current vertical speed.
		Vector2 _vel =  new Vector2(0.5f, fairyArmyObj.GetComponent<Rigidbody2D>().velocity.y);
		Vector2 _vel2 =  new Vector2(-0.5f, wizardArmyObj.GetComponent<Rigidbody2D>().velocity.y);
		fairyArmyObj.GetComponent<Rigidbody2D>().velocity = _vel;
		wizardArmyObj.GetComponent<Rigidbody2D>().velocity = _vel2;

		// The armies move for 1.1 seconds before they fade out.
		StartCoroutine(loadPhase2());
	}

	public IEnumerator loadPhase2()
	{
		yield return new WaitForSeconds(1.1f);
		fadeImg(fairyArmyObj, null, false);
		fadeImg(wizardArmyObj, null, false);
		// Only the text fade has a callback, so startPhase2 fires after textFadeTime, whatever the
		// length of the image fades.
		fadeText("startPhase2", false);
	}

	//-------- PHASE 2


	public void startPhase2()
	{
		introPhases = PhasesEnum.Phase2;

		setText((int)introPhases);
		// Chain: text in, fallen fairies in, fallen wizards in, a 2-second wait, everything out,
		// then phase 3.
		fadeText("showFallenFairies", true);
	}

	public void showFallenFairies()
	{
		fadeImg(fallFairiesObj, "showFallenWizard", true);
	}

	public void showFallenWizard()
	{
		fadeImg(fallWizardsObj, "waitEndPhase2", true);
	}

	public void waitEndPhase2()
	{
		// Wrapper that lets an iTween completion start the 2-second wait.
		StartCoroutine(endPhase2());
	}

	public IEnumerator endPhase2()
	{
		yield return new WaitForSeconds(2);
		fadeImg(fallFairiesObj, null, false);
		fadeImg(fallWizardsObj, null, false);
		fadeText("startPhase3", false);
	}

	//-------- PHASE 3

	public void startPhase3()
	{
		introPhases = PhasesEnum.Phase3;

		setText((int)introPhases);
		fadeText("showBoss1", true);
	}

	public void showBoss1()
	{
		// Shortens image fades to 0.7 seconds for the eight quick shadow steps; the value stays
		// for every later fadeImg in the intro.
		imgFadeTime = 0.7f;
		fadeImg(bossShadowObj1, "showBoss2", true);
	}

	public void showBoss2()
	{
		fadeImg(bossShadowObj2, "showBoss3", true);
	}

	public void showBoss3()
	{
		fadeImg(bossShadowObj3, "showBoss4", true);
	}

	public void showBoss4()
	{
		fadeImg(bossShadowObj4, "showBoss5", true);
	}

	public void showBoss5()
	{
		fadeImg(bossShadowObj5, "showBoss6", true);
	}

	public void showBoss6()
	{
		fadeImg(bossShadowObj6, "showBoss7", true);
	}

	public void showBoss7()
	{
		fadeImg(bossShadowObj7, "showBoss8", true);
	}

	public void showBoss8()
	{
		// After the eighth shadow, eyesWait pauses 0.4 seconds before the final shadow image fades
		// in.
		fadeImg(bossShadowObj8, "eyesWait", true);
	}

	public void eyesWait()
	{
		Invoke("showBossEnd", 0.4f);
	}

	public void showBossEnd()
	{
		fadeImg(bossShadowObjEnd, "waitEndPhase3", true);
	}

	public void waitEndPhase3()
	{
		StartCoroutine(endPhase3());
	}

	public IEnumerator endPhase3()
	{
		// All nine shadows fade out together with no callbacks; only the text fade-out continues
		// to phase 4.
		yield return new WaitForSeconds(2);

		fadeImg(bossShadowObj1, null, false);
		fadeImg(bossShadowObj2, null, false);
		fadeImg(bossShadowObj3, null, false);
		fadeImg(bossShadowObj4, null, false);
		fadeImg(bossShadowObj5, null, false);
		fadeImg(bossShadowObj6, null, false);
		fadeImg(bossShadowObj7, null, false);
		fadeImg(bossShadowObj8, null, false);
		fadeImg(bossShadowObjEnd, null, false);

		fadeText("startPhase4", false);
	}

	//------------- PHASE 4 ENTER TO THE TOWER
	public void startPhase4()
	{
		introPhases = PhasesEnum.Phase4;
		setText((int)introPhases);

		fadeText("showTower1", true);
	}

	public void showTower1()
	{
		// The same 0.7 that showBoss1 already set; the eight tower images then fade in one after
		// another.
		imgFadeTime = 0.7f;
		fadeImg(towerObj1, "showTower2", true);
	}

	public void showTower2()
	{
		fadeImg(towerObj2, "showTower3", true);
	}

	public void showTower3()
	{
		fadeImg(towerObj3, "showTower4", true);
	}

	public void showTower4()
	{
		fadeImg(towerObj4, "showTower5", true);
	}

	public void showTower5()
	{
		fadeImg(towerObj5, "showTower6", true);
	}

	public void showTower6()
	{
		fadeImg(towerObj6, "showTower7", true);
	}

	public void showTower7()
	{
		fadeImg(towerObj7, "showTower8", true);
	}

	public void showTower8()
	{
		fadeImg(towerObj8, "waitEndPhase4", true);
	}

	public void waitEndPhase4()
	{
		StartCoroutine(endPhase4());
	}

	public IEnumerator endPhase4()
	{
		// Holds for two seconds, then fades out every tower image and the text; startPhase5
		// follows the text.
		yield return new WaitForSeconds(2);

		fadeImg(towerObj1, null, false);
		fadeImg(towerObj2, null, false);
		fadeImg(towerObj3, null, false);
		fadeImg(towerObj4, null, false);
		fadeImg(towerObj5, null, false);
		fadeImg(towerObj6, null, false);
		fadeImg(towerObj7, null, false);
		fadeImg(towerObj8, null, false);

		fadeText("startPhase5", false);
	}

	// ----------- PHASE 5 HEROES ENTER
	public void startPhase5()
	{
		introPhases = PhasesEnum.Phase5;
		setText((int)introPhases);

		// Phase 5 sets the text without fading it in, so alpha stays 0 from the last fade-out
		// until showFinalText sets it to 1.
		showHeroes();
	}

	public void showHeroes()
	{
		fadeImg(archerObj, null, true);
		fadeImg(wizardObj, null, true);
		fadeImg(wizardWpObj, null, true);
		// The four heroes fade in at once; only the last call chains, to heroesWait.
		fadeImg(kinaObj, "heroesWait", true);
	}

	public void heroesWait()
	{
		// Timeline from here: after 2 s the first tower hit, after 0.5 s the second, after 0.5 s
		// the music mutes, after 0.6 s the final text shows, after 1 s the doors spawn.
		Invoke("playTowerDmg", 2);
	}

	public void playTowerDmg()
	{
		SoundEffects.Instance.PlayTowerDamage();
		CameraShake.camShk.start2Shake();

		Invoke("playTowerDmg2",0.5f);
	}

	public void playTowerDmg2()
	{
		SoundEffects.Instance.PlayTowerDamage();
		CameraShake.camShk.start2Shake();

		Invoke("stopMusic",0.5f);
	}

	public void stopMusic()
	{
		music.mute = true;

		Invoke("showFinalText",0.6f);
	}

	public void showFinalText()
	{
		storyTextCanvas.GetComponent<CanvasGroup>().alpha = 1;

		Invoke("callDoors",1);
	}

	public void callDoors()
	{
		Transform _doorArch = Instantiate(magicDoorArch);
		Transform _doorWiz = Instantiate(magicDoorWiz);
		Transform _doorKin = Instantiate(magicDoorKina);

		// Places each door at its hero's x and y, with z of -1.
		_doorArch.transform.position = new Vector3 (archerObj.transform.position.x,archerObj.transform.position.y,-1);
		_doorWiz.transform.position = new Vector3 (wizardObj.transform.position.x,wizardObj.transform.position.y,-1);
		_doorKin.transform.position = new Vector3 (kinaObj.transform.position.x,kinaObj.transform.position.y,-1);

		_doorArch.GetComponent<Animator>().Play("MagicDoorClose");
		_doorWiz.GetComponent<Animator>().Play("MagicDoorClose");
		_doorKin.GetComponent<Animator>().Play("MagicDoorClose");
	}

	/// <summary>
	/// Hides all four heroes, then after 0.5 seconds sends Coronya to leavePos; her arrival loads
	/// the main menu.
	/// </summary>
	public void hideHeroes()
	{
		archerObj.SetActive(false);
		wizardObj.SetActive(false);
		wizardWpObj.SetActive(false);
		kinaObj.SetActive(false);

		Invoke("coronyaLeave", 0.5f);
	}

	public void coronyaLeave()
	{
		moveCoronya(leavePos, 0.5f, true);
	}

	public void loadMainMenu()
	{
		// The loading text is refreshed on each call, even when a load is already running.
		loadingTx.text = languageManager.GetTextValue("GUI.Loading");

		if (canBeLoaded == true)
		{
			WarcherGame.showAnimIntro = true;

			storyTextCanvas.GetComponent<CanvasGroup>().alpha = 0;
			StartCoroutine("LoadMainMenu");
			canBeLoaded = false;
			WarcherGame.showAnimIntro = true;
			
			// Offsets the camera by 100 units on each axis before the loading canvas is shown.
			Camera.main.transform.position += new Vector3(100, 100, 100);
			loadingCanvas.gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Started by name in loadMainMenu; yields each frame until the async load of MenuScene reports
	/// done.
	/// </summary>
	public IEnumerator LoadMainMenu()
	{		
		AsyncOperation async = SceneManager.LoadSceneAsync("MenuScene");
		while (!async.isDone) 
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Toggles skipText between transparent and opaque each time InvokeRepeating calls it; any
	/// alpha of 1 or more counts as visible.
	/// </summary>
	public void skipBlink()
	{
		if(skipText.color.a >= 1)
		{
			skipText.color = new Color (255,255,255,0);
		}else
		{
			skipText.color = new Color (255,255,255,255);
		}
	}
}
