using UnityEngine;
using UnityEngine.UI;

// Custom timer, tracks run time and records best time
public class BossRushTime : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last instance to wake wins; other scripts reach the timer through this.
	/// </summary>
	public static BossRushTime Instance;
	[Header("Labels")]
	public Text timeLabel;
	public Text bestTimeLabel;
	
	private Text text;
	private Text textBest;
	
	/// <summary>
	/// Run time in seconds; carried across levels through WarcherGame.bossRushTime.
	/// </summary>
	private float timer;
	private bool isActive;
	private int minutes;
	private int seconds;
	private int hundredths;
	private int bestMin;
	private int bestSec;
	private int bestHun;
	
	/// <summary>
	/// Tracks whether the best-time label is currently visible during the blink effect.
	/// </summary>
	private bool bestLabelOn = true;
	private int numOfBlinks;

	void Awake () {
		Instance = this;
		text = timeLabel.GetComponent<Text> ();
		textBest = bestTimeLabel.GetComponent<Text> ();
	}

	void Start () {
		// functionalities only enabled if we are in Boss Rush Mode
		if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
			isActive = true;
			// best time is loaded
			setBestLabel();
			// if we are in the second or third levels, we reload the time from the first Level
			if( WarcherGame.currentLevel > 1 ){
				// Later levels continue from the time saved by saveTimeNextLevel instead of
				// restarting at zero.
				timer = WarcherGame.bossRushTime;
			}
			// initialize the timer
			else{
				timer = 0;
			}
		} 
		// disabled UI elements of the timer
		else {
			text.text = string.Empty;
			textBest.text = string.Empty;
			// The parent Text holds the caption next to each value, so it is cleared too when the
			// mode is off.
			text.transform.parent.GetComponent<Text>().text = string.Empty;
			textBest.transform.parent.GetComponent<Text>().text = string.Empty;
			isActive = false;
		}
	}
	// increase the timer, parse it into mintues:seconds:hundredths and format a string to display in the text label
	void FixedUpdate () {
		if (!isActive) {
			return;
		}
		// Time.deltaTime inside FixedUpdate returns the fixed timestep, so the run advances by
		// that step per physics tick.
		timer += Time.deltaTime;
		
		minutes = Mathf.FloorToInt(timer / 60F); 
		// Example: timer 125.37 gives minutes 2 and seconds 5.
		seconds = Mathf.FloorToInt(timer - minutes * 60);
		// Example: 125.37 * 100 floors to 12537, and % 100 leaves 37 hundredths.
		hundredths = Mathf.FloorToInt(timer * 100F) % 100;
		
		string textTimer = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);
		
		text.text = textTimer;
	}
	
	public void initRecord(){
	}
	
	// stop the timer
	public void stopTime(){
		isActive = false;
	}
	// save time so we can reload it in the next level
	public void saveTimeNextLevel(){
		stopTime ();
		// convertTime gives hundredths; integer division by 100 drops them, so only whole seconds
		// carry into the next level.
		WarcherGame.bossRushTime = convertTime (minutes, seconds, hundredths) / 100;
	}
	// parse time values and save them in DataManager
	public void saveTime(){
		DataManager.Instance.setData (DataManager.BOSH_RUSH_MIN, minutes);
		DataManager.Instance.setData (DataManager.BOSH_RUSH_SEC, seconds);
		DataManager.Instance.setData (DataManager.BOSH_RUSH_HUN, hundredths);
	}
	// parse each time value into best times and set them as string in the UI element
	public void setBestLabel(){
		bestMin = DataManager.Instance.getData (DataManager.BOSH_RUSH_MIN);
		bestSec = DataManager.Instance.getData (DataManager.BOSH_RUSH_SEC);
		bestHun = DataManager.Instance.getData (DataManager.BOSH_RUSH_HUN);
		
		// A stored best of all zeros is treated as no record yet.
		if (bestMin <= 0 && bestSec <= 0 && bestHun <= 0) {
			textBest.text = "--:--:--";
		} 
		else {
			string textTimer = string.Format("{0:00}:{1:00}:{2:00}", bestMin, bestSec, bestHun);
			textBest.text = textTimer;	
		}		
	}
	// chech if current time is better than the best time.
	// if its better, save the time
	public void checkBestTime(){
		stopTime ();
		// Both times become total hundredths so one integer compare decides the record, e.g.
		// 2:05:37 is 12537.
		int currentTime = convertTime (minutes, seconds, hundredths);
		int bestTime = convertTime (bestMin, bestSec, bestHun);
		
		// A best time of zero or less means none is stored, so any finished run becomes the
		// record.
		if (currentTime < bestTime || bestTime <= 0) {
			Utils.DebugLog("CheckBestTime -- Time Record Saved");
			// The record goes to the leaderboard as total hundredths.
			GameCenter.Instance.reportLeaderScore(currentTime, GameCenter.Instance.android_leaderBossRushId);
			// Save before setBestLabel, which reloads the best time from DataManager.
			saveTime ();
			setBestLabel ();
			numOfBlinks = 0;
			// Calls every 0.5 s, starting now, until blinkBestTime cancels itself.
			InvokeRepeating("blinkBestTime", 0, 0.5f);

		}
	}
	// returns the total time converted to ints
	public int convertTime( int _min, int _sec, int hun ){
		// Total in hundredths of a second: minutes * 6000 + seconds * 100 + hundredths.
		return (_min*60*100) + (_sec *100) + hun;
	}
	// effect to call by invokeRepeating. change the lebels alpha so its easier to notitce new records 
	public void blinkBestTime(){
		// Counts 0 to 8 make nine toggles, then the tenth call cancels and leaves the label
		// visible.
		if (numOfBlinks <= 8) {
			if(!bestLabelOn){
				// Color takes values from 0 to 1, so 255 clamps to full white and full alpha.
				bestTimeLabel.color = new Color(255,255,255,255);
				textBest.color = new Color(255,255,255,255);
				bestLabelOn = true;			
			}
			else{
				// Alpha 0 hides the label for this half of the blink.
				bestTimeLabel.color = new Color(255,255,255,0);
				textBest.color = new Color(255,255,255,0);
				bestLabelOn = false;
			}
		}
		else{
			CancelInvoke("blinkBestTime");
			bestTimeLabel.color = new Color(255,255,255,255);
			textBest.color = new Color(255,255,255,255);
			bestLabelOn = true;
		}
		numOfBlinks++;
	}

	// call to otylea so she can wake up from her asleep state
	public void otyleaWakeUp(){
		BossOtylea.Instance.wakeUp ();
	}

}
