/*
 * Counts XP and levels for story and arcade modes and shows the level on the attached Text.
 * increaseXp adds XP and, at the threshold, resets it, raises the level and notifies the hero and
 * the seller. In story mode every tenth level sets boss time, and Update then calls bossWarning
 * once the seller is not flying. currentLvL and currentXP are static.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class LvLManager : MonoBehaviour {
	
	public static LvLManager Instance;
	Hero hero;
	Text text;



	public Slider LvlSlider;
	
	public static int currentLvL = 1;
	public static int currentXP = 0;
	public int nextLvlExp = 100;

	public int lvlFactor = 7;
	bool isActive = true;
	bool shopChecked;

	public  bool checkBossCall = false;

	
	
	void Awake() {
		
		text = GetComponent<Text>();
		Instance = this;
	}
	// Use this for initialization
	void Start (){
		
		

		
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE ||
			WarcherGame.currentMode == WarcherGame.BALLOONS_MODE){
			text.text = string.Empty;
			isActive = false;
		}else{
			isActive = true;
		}
		
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero> ();
		
	}
	// Update is called once per frame
	void Update () {

		if(isActive == false){
			return;
		}
		
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE){
			return;
		}


		if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE){
			return;
		}


		// shopChecked makes the warning fire only once, and this class never clears it.
		if(checkBossCall == true && shopChecked == false && Seller.seller.isFlying == false){
			
			Coronya.Instance.bossWarning();
			shopChecked = true;
		}
		
		
		
		
		
	}

	public void increaseXp(int _amount){
		
		
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE){
			return;
		}

		
		if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE){
			return;
		}
		
		currentXP += _amount;
		
		
		// Leftover XP is discarded. Example: 95 plus 20 against 100 gives 0, not 15, and at most
		// one level is gained per call.
		if(currentXP >= nextLvlExp){
			currentXP = 0;

				if(WarcherGame.currentMode == WarcherGame.ARCADE_MODE){
					// In arcade mode the threshold grows by three times the level being left.
					// Example: 100 becomes 103 on leaving level 1, then 109 on leaving level 2.
					nextLvlExp = nextLvlExp + (currentLvL * 3);
				}
				currentLvL ++;
				hero.LvLUp();

				Seller.seller.checkLevelToShow();




			// Fires on levels 10, 20, 30 and so on.
			if(WarcherGame.currentMode == WarcherGame.STORY_MODE && currentLvL >= 10 && currentLvL % 10 == 0)
            {
				LevelManager.Instance.setBossTime(true);
				checkBossCall = true;
			}
		}


		// Pads single digits with a zero, so level 7 shows as " 07".
		if(currentLvL < 10){
			
			text.text =  LocalizationIngame.Instance.getLevelStr()+" 0" + currentLvL +
				"\n";
		}else{
			text.text =  LocalizationIngame.Instance.getLevelStr()+" " + currentLvL +
				"\n";			
		}
	}
	
	/// <summary>
	/// Waits one second, then calls UnPauseLevelUp.
	/// </summary>
	IEnumerator LevelUpPauseTimer(){
		yield return new WaitForSeconds(1f);
		UnPauseLevelUp();
	}
	
	public void UnPauseLevelUp(){
		Time.timeScale = 1f;
		PauseManager.isGamePausedByLvlUp = false;
	}
	
	public int getNextLvlExp(){
		return nextLvlExp;
	}

	public void levelUpAfterBoss(){
		
		if(WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE){
			return;
		}
		                         
		if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE){
			return;
		}

		if(WarcherGame.currentMode == WarcherGame.STORY_MODE){
			
			// Tops XP up to exactly the threshold without levelling. The next increaseXp call with
			// a positive amount then crosses it.
			int subPoints = nextLvlExp - currentXP;

			currentXP += subPoints;
		}
		
	}
	
	

}
