/*
 * Runs a countdown for balloons mode. Start shows the starting time, and FixedUpdate counts down
 * only after startCounter has been called. When time runs out it ends the level, records the date
 * and blocks controls. In any other mode the timer is hidden and FixedUpdate does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DailyManager : MonoBehaviour {

	public static DailyManager Instance;
	// The total time in seconds
	[Header("Time in seconds")]
	public float timer;

	[Header("Labels")]
	public GameObject timeObj;
	public Text timeLabel;
	public GameObject countDownLabel;
	bool isActive = false;
	int minutes;
	int seconds;
	int hundredths;


	public void startCounter(){		
		isActive = true;				
	}
	
	void Awake () {
		Instance = this;
	}
	// Use this for initialization 
	void Start (){
		if(WarcherGame.currentMode != WarcherGame.BALLOONS_MODE){
			isActive = false;
			timeObj.SetActive(false);
		}else{
			// Example: timer 75.5 gives minutes 1, seconds 15 and hundredths 50, shown as
			// "01:15:50".
			minutes = Mathf.FloorToInt(timer / 60);   
			seconds = Mathf.FloorToInt(timer - minutes * 60);
			hundredths = Mathf.FloorToInt(timer * 100) % 100;            
			string timeT = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);   
			                                  
		   timeLabel.text = timeT;
		   timeObj.SetActive(true);
		}
		
	}
	
	// Update is called once per frame
	void FixedUpdate (){
		if(WarcherGame.currentMode != WarcherGame.BALLOONS_MODE){
			return;
		}
		// Until startCounter is called, player control is kept blocked on every physics step.
		if(isActive == false){
			if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE){				
				LevelManager.Instance.isControlBlocked = true;
			}
			
			return;
		}

		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
		timer -= Time.deltaTime;	  
		// This runs once, because clearing isActive stops later steps before they reach it.
		// saveDate only writes if a day has passed since the stored date.
		if (timer < 0) {
			minutes = 0;
			seconds = 0;
			hundredths = 0;
			isActive = false;
			PauseManager.pauseMngr.levelEnd();
			DailyTimer.saveDate();
			LevelManager.Instance.isControlBlocked = true;
		}else{
	    	minutes = Mathf.FloorToInt(timer / 60);   
			seconds = Mathf.FloorToInt(timer - minutes * 60);
			hundredths = Mathf.FloorToInt(timer * 100) % 100;

			// The label shows whole seconds 5 down to 1 of the last minute and is hidden at 0.
			if(minutes == 0 && seconds <= 5 && seconds > 0){
				countDownLabel.SetActive(true);
				countDownLabel.GetComponent<Animator>().Play("LevelNameIntro");
				countDownLabel.GetComponent<Text>().text = seconds.ToString();
			}else{
				countDownLabel.SetActive(false);
			}

			
		}
       
		 string timeT = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);   
		                                  
		   timeLabel.text = timeT;

		
        
	}
	
	public void checkDate(){		
	}
	
	public void stopTime(){
		isActive = false;
	}

	public void playCowntDownSnd(){	
		SoundEffects.Instance.PlayStatsValue();
	}

}
