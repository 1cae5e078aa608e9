/*
 * Tracks the hero's lives, shown as up to ten Toggle icons. Start fills the list from the ten
 * fields, sets the maximum for the selected character, trims the list to that maximum and turns
 * every icon off. getReady then lights the icons one at a time every 0.2 seconds through
 * InvokeRepeating. life and LIFE_MAX are static, so they carry over between levels unless a setFor
 * method resets them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LifeManager : MonoBehaviour {
	
	public static LifeManager lifeMngr;

	[Header("Heroes Max Life")]
	[Range(1,10)]
	public int archerLife;
	[Range(1,10)]
	public int mageLife;
	[Range(1,10)]
	public int knightLife;

	public static int LIFE_MAX = 0;
	public static int life = 0;	
	Hero hero;
	
	public static int lifeNextLevel = 5;
	
	[Space(20)]
	public List<Toggle> lifeList;
	public Toggle LifeToggle1;
	public Toggle LifeToggle2;
	public Toggle LifeToggle3;
	public Toggle LifeToggle4;
	public Toggle LifeToggle5;
	public Toggle LifeToggle6;
	public Toggle LifeToggle7;
	public Toggle LifeToggle8;
	public Toggle LifeToggle9;
	public Toggle LifeToggle10;

	int lifesOn = 0;
	int initLevel = 1;


	void Awake() {
		lifeMngr = this;
	}

	// Use this for initialization
	void Start (){
		lifeList = new List<Toggle>();
		initLevel = WarcherGame.initLevel;
		fillLifeList();

		setLifeForHeroType();
		// Must come after setLifeForHeroType, because it trims to LIFE_MAX.
		setListMaxLife();
		turnOffLife();

		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero> ();
	}

	public void getReady(){		

		lifesOn = 0;
		
		setLifeForHeroType();


		// A revive restores the full character maximum even when setLifeForHeroType kept the
		// carried-over life.
		if(hero.isReviving == true){

			switch(WarcherGame.characterSelected){
			case 1:
				LIFE_MAX = life = archerLife;
				break;			
			case 2:
				LIFE_MAX = life =  mageLife;
				break;
			case 3:
				LIFE_MAX = life =  knightLife;
				break;

			}
		}

		InvokeRepeating ("fillLife", 0, 0.2f);
		Utils.DebugLog("Fill Life");


	}
	public void fillLife(){
		

		// Cancels on the call that lights the last icon. Example with life 3: calls one and two
		// light indices 0 and 1, and call three cancels and lights index 2. With life 0 it cancels
		// on the first call and lights nothing.
		if(lifesOn >= (life - 1)){			

			if(hero.isReviving == true){
				hero.dismissCoronyaAfterRevive();
			}

			CancelInvoke("fillLife");
		} 

		if(lifesOn < life){
			
			SoundEffects.Instance.playHeroLifeFill();
			lifeList [lifesOn].GetComponent<Toggle> ().isOn = true;
			lifesOn ++;
		}
	}

	public void fillLifeList(){
		lifeList.Add(LifeToggle1);
		lifeList.Add(LifeToggle2);
		lifeList.Add(LifeToggle3);
		lifeList.Add(LifeToggle4);
		lifeList.Add(LifeToggle5);
		lifeList.Add(LifeToggle6);
		lifeList.Add(LifeToggle7);
		lifeList.Add(LifeToggle8);
		lifeList.Add(LifeToggle9);
		lifeList.Add(LifeToggle10);

	}
	
	public void setListMaxLife(){
		

		
		
		// Walks down from the end and hides each extra icon by scaling it to zero. Example:
		// LIFE_MAX 4 removes indices 9 to 4 and keeps four.
		for (int i = (lifeList.Count -1); i >= LIFE_MAX; i-- ) {
			
			lifeList[i].GetComponent<RectTransform>().localScale = new Vector3(0,0,0);
			lifeList.RemoveAt(i);
			
			
		}
	}
	public void setLifeForHeroType() {
		switch (WarcherGame.characterSelected) {
		case 1:
			setForArcher ();
			break;			
		case 2:
			setForMague ();
			break;
		case 3:
			setForKnight ();
			break;

		}
	}

	public void setForArcher(){
		
		// Resets to the character maximum only in balloons or arcade mode, on the starting level,
		// or when life is 0. Otherwise the carried-over life is kept.
		if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE || WarcherGame.currentMode == WarcherGame.ARCADE_MODE || 
		   WarcherGame.currentLevel == initLevel || life == 0){			
			LIFE_MAX = life = archerLife;	
		}
	}
	public void setForMague(){
		
		if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE || WarcherGame.currentMode == WarcherGame.ARCADE_MODE || 
		   WarcherGame.currentLevel == initLevel || life == 0){		
			LIFE_MAX = life =  mageLife;
		}
		
	}
	public void setForKnight(){
		
		if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE || WarcherGame.currentMode == WarcherGame.ARCADE_MODE || 
		   WarcherGame.currentLevel == initLevel || life == 0){			
			LIFE_MAX = life = knightLife;
		}
	}

	public void decreaseLife(){

		if(Coronya.Instance.isPresentingBoss){
			return;
		}
		if (TestConfigLoader.testConf.heroImmortal) {
			return;
		}

		if (life <= 0) {
			return;
		}


		if (hero.isImmune == true) {
			return;
		}


		// Index life - 1 is the highest icon still lit.
		lifeList [life - 1].GetComponent<Toggle> ().isOn = false;
		life --;
	}
	
	public void increceLife(){	
		
		if(life >= LIFE_MAX){
			return;
		}
		
		// Index life is the first unlit icon.
		lifeList [life].GetComponent<Toggle> ().isOn = true;
		life ++;
		
	}
	
	public void giveFullLife(){
		if(life >= LIFE_MAX){
			return;
		}
		for (int i =0; i<LIFE_MAX;i++) {
			lifeList [i].GetComponent<Toggle> ().isOn = true;
		}
		life = LIFE_MAX;
	}

	public void turnOffLife () {
		for (int i =0; i<LIFE_MAX;i++) {
			lifeList [i].GetComponent<Toggle> ().isOn = false;		
		}
	}
}
