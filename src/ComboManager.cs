/*
 * Runs a combo meter that drains over time. It spans two slider bars and three combo levels, and
 * it drives the multiplier label, the bar animations and the hero's full-combo state. Each Update
 * either pins the meter full for a boss fight, or checks for an empty bar (drop back to level 1)
 * or a full bar (level up through switchComboSlider), then drains it and refreshes the label and
 * luck bonus. increseCombo is the entry point that adds to the meter and the hit multiplier, and
 * resetCombo empties it. Start must find objects tagged Hero and IngameShop before Update runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class ComboManager : MonoBehaviour {

	public static ComboManager Instance = null;	
	Hero hero;

	private float comboMax = 100f;
	private float decreaseSpeed = .2f;
	public float decreaseSpeedLvL1;
	public float decreaseSpeedLvL2;

	private bool haveFullCombo = false;
	/// <summary>
	/// Static, so every reader of ComboManager.ComboCount sees one value. increseCombo can push it
	/// past comboMax by one hit's value, and the next hit clamps it back.
	/// </summary>
	public static float ComboCount = 0f;	
	public Image fillImageFirstBar;
	public Image fillImageSecondBar;
	public Sprite fullComboSprtGreen;
	public Sprite fullComboSprtYellow;
	public Image comboBarBackground;
	public Text comboMultiplierLabel;

	/// <summary>
	/// Runs from 1 to 3. Update raises it when the bar fills, and a boss fight forces it to 3.
	/// </summary>
	public int comboLevel = 1;
	
	public int comboMultiplier;
	public int higherCombo;
	public int comboLuckMultiplier;

	public bool isBossFight = false;

	private GameObject ingameShop;
	public GameObject comboNumber;

	public bool showingFCmbText;
	public bool blockDecrease;

	Slider activeComboSlider;
	public Slider comboSliderA;
	public Slider comboSliderB;

	public Text fpsText;
	

	Animator mComboBackAnim;
	IngameShop mShop;
	Animator mComboNumberAnim;
	Text mComboNumberTx;

	
	


	void Awake(){
		Instance = this;
		mComboBackAnim = comboBarBackground.GetComponent<Animator>();	
		mComboNumberAnim = comboNumber.GetComponent<Animator>();
		mComboNumberTx = comboNumber.GetComponent<Text>();
	}

	// Use this for initialization
	void Start () {

		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero> ();
		ingameShop = GameObject.FindWithTag ("IngameShop");
		mShop = ingameShop.GetComponent<IngameShop>() as IngameShop;

		activeComboSlider = comboSliderA;
		decreaseSpeed = decreaseSpeedLvL1; 


	}
	
	// Update is called once per frame
	void Update () {

		if (TestConfigLoader.testConf.showDebug == true) {
			fpsText.text = "fps: "+FPSDisplay.fpsDisplay.getFPS();
		}
		

		if(isBossFight == true){

			mComboBackAnim.Play("ComboBarFull");
			// 200 is the level-2 maximum set in switchComboSlider, so slider B reads full on every
			// boss frame.
			ComboCount = 200f;
			
			activeComboSlider = comboSliderB;
			activeComboSlider.value = ComboCount;			
			comboLevel = 3;

			haveFullCombo = true;
			hero.fullCombo();
			
			checkComboLabel();

		}else{

			// An empty bar drops everything back to level 1, including the hit multiplier and the
			// hero's full-combo effect.
			if(ComboCount <= activeComboSlider.minValue){
				
				ComboCount = 0;
				comboMax = 100;
				
				activeComboSlider = comboSliderA;

				activeComboSlider.value = 0;
				comboSliderB.value =  0;
				comboLevel = 1;
				
				comboMultiplier = 0;
				haveFullCombo = false;
				showingFCmbText = false;				
				hero.stopFullCombo();				
			}else if(ComboCount >= comboMax) {
				activeComboSlider.value = comboMax;
				// showingFCmbText stays true until the level-up popup hides or the bar empties, so
				// this level-up runs at most once per popup.
				if(showingFCmbText == false){
					showingFCmbText = true;
					comboLevel++;

					if(comboLevel == 2){					
						PopupMessage.popupMsg.showPopup(2);

					}else if(comboLevel == 3){					
						PopupMessage.popupMsg.showPopup(3);
					}
											
					// Example: at level 1 the meter reaches 100, so comboLevel becomes 2 and the
					// meter jumps to 130 of a new 200 maximum on slider B. Reaching 200 at level 2
					// gives level 3, which leaves the meter and slider as they are.
					switchComboSlider(comboLevel);					
				}
				haveFullCombo = true;
				hero.fullCombo();
			} 
			
			
			
			if( haveFullCombo == true){					
				mComboBackAnim.Play("ComboBarFull");				
							
			}else{
				mComboBackAnim.Play("ComboBarNormal");		
			}
			
			// decreaseSpeed is subtracted once per frame with no Time.deltaTime scaling, so the
			// drain rate follows the frame rate.
			decreaseCombo();
			checkComboLabel();
			checkLuck();
		}
		
		
		
	}	
	
	
	public void decreaseCombo(){
		if(ComboCount > 0){
			
			// Draining stops while the in-game shop is open or the game is paused.
			if(mShop.isShopOpen == false){
				if(PauseManager.isGamePaused == false){
					// Level 3 drains at the LvL2 speed, and levels 1 and 2 drain at the LvL1
					// speed.
					if(comboLevel == 3){				
						decreaseSpeed = decreaseSpeedLvL2;
					}else{
				
						decreaseSpeed = decreaseSpeedLvL1;
						}
					
					// blockDecrease holds the value but still syncs the slider to it.
					if(blockDecrease == false){
						ComboCount -= decreaseSpeed;				
					}
					activeComboSlider.value = ComboCount;
				}
			}
		}
	}

	public void checkComboLabel(){
				// The label appears once the hit multiplier reaches 3.
				if(comboMultiplier >= 3){
					showComboLabel();
					
				}else{
					hideComboLabel();
				}
	}

	/// <summary>
	/// Below 50 gives 0, and 50 up to under 100 gives 30. Exactly 100 gives 50. Any value above
	/// 100, such as 130 at level 2, leaves the previous multiplier in place.
	/// </summary>
	public void checkLuck(){
		
		if(ComboCount < 50){
			comboLuckMultiplier = 0; 
		}else if(ComboCount >= 50 && ComboCount < 100){
			comboLuckMultiplier = 30; 
		}else if(ComboCount == 100){
			comboLuckMultiplier = 50;
		}	
	}

	public void switchComboSlider (int _comboLvl){

		// This clamps the field, not the argument. Update passes comboLevel itself, so both hold
		// the same value at the call.
		if (comboLevel > 3) {
			comboLevel = 3;
		}
		
		switch(_comboLvl){
			
		case 1:
			activeComboSlider = comboSliderA;
			break;
			
		case 2:
			ComboCount = 130f;
			comboMax = 200f;
			activeComboSlider = comboSliderB;
			break;
			
		case 3:
			break;
			
		 default:
			break;
			
		}

		// Font size, animation and colour are only restyled while the label is visible, which
		// starts at 3 hits.
		if(comboMultiplier >= 3){

			switch(comboLevel){
				
			case 1:
				mComboNumberTx.fontSize = 30;
				mComboNumberAnim.Play("ComboMultLabel");				
				break;
				
			case 2:
				mComboNumberTx.fontSize = 33;
				mComboNumberAnim.Play("ComboMultLabelLvl2");				
				break;
				
				case 3:
				mComboNumberTx.fontSize = 36;
				mComboNumberAnim.Play("ComboMultLabelLvl3");			
				break;
				
				default:
				break;
				
			}
			
			switch(comboLevel){
				
			case 1:
				comboMultiplierLabel.color = Color.yellow;
				break;
				
			case 2:					
				comboMultiplierLabel.color= Color.blue;
				break;
				
				case 3:
				comboMultiplierLabel.color = Color.red;
				break;
				
				default:
				break;
				
			}

		}
	}
	
	public void showComboLabel(){
		comboMultiplierLabel.text = "x" + comboMultiplier + "!";			
		comboMultiplierLabel.GetComponent<Animator>().enabled = true;
		
		switch(comboLevel){
			
		case 1:
			comboMultiplierLabel.color = Color.yellow;
			break;
			
		case 2:					
			comboMultiplierLabel.color= Color.blue;
			break;
			
			case 3:
			comboMultiplierLabel.color = Color.red;
			break;
			
			default:
			break;
			
		}
	}
	
	public void hideComboLabel(){
		comboMultiplierLabel.text = string.Empty;		
		comboMultiplierLabel.GetComponent<Animator>().enabled = false;
		
	}
	
	/// <summary>
	/// If the label animator is enabled (the label is shown), replays its level pulse, then counts
	/// the hit and updates the best-run record. Example: max 100 and count 95, so a hit of 10 gives
	/// 105, and the next hit clamps it to 100.
	/// </summary>
	public  void increseCombo(int _value){
		
		if(comboMultiplierLabel.GetComponent<Animator>().enabled == true){
			
			switch(comboLevel){
				
			case 1:
				mComboNumberAnim.Play("ComboMultLabel");				
				break;
				
			case 2:
				mComboNumberAnim.Play("ComboMultLabelLvl2");			

				break;
				
				case 3:
				mComboNumberAnim.Play("ComboMultLabelLvl3");			
				break;
				
				default:
				break;
				
			}
		}
		comboMultiplier++;

		if (comboMultiplier > higherCombo) {
			higherCombo = comboMultiplier;
		}

		

		if(ComboCount >= comboMax){			
			ComboCount = comboMax;
		}else{
			ComboCount += _value;
		}

		// Once the multiplier reaches the achievement threshold, every further hit adds 100 again.
		if(comboMultiplier >= AchievementManager.Instance.comboNum){
			AchievementManager.Instance.addPropertyVal(AchievementManager.ACH_COMBO,100);
		}
	}
	
	/// <summary>
	/// comboLevel, comboMultiplier and the active slider are left unchanged here.
	/// </summary>
	public void resetCombo(){
		isBossFight = false;
		haveFullCombo = false;	
		ComboCount = 0f;
		comboMax = 100;
		comboSliderA.value = ComboCount;
		comboSliderB.value =  ComboCount;
	}
	
	/// <summary>
	/// Waits two seconds, then clears the full-combo flag through deactivateFullCombo.
	/// </summary>
	IEnumerator activateFullCombo()
	{
		yield return new WaitForSeconds(2F);
		
		deactivateFullCombo();
		
	}
	
	public void deactivateFullCombo()
	{
		haveFullCombo = false;
	}
	
	public bool isFullCombo()
	{
		return haveFullCombo;
		
	}
	
	

}
