/*
 * Stores when balloons mode last ended as a string in PlayerPrefs and measures the time since
 * then, so the mode can be limited to one run per day.
 */
using UnityEngine;
using System;

public class DailyTimer : MonoBehaviour {



	static string lastDateKey	= "LastDate";
	public static DateTime time;
	public static DateTime timeR;
	
	
	public static void saveDate(){
		
		if(WarcherGame.currentMode != WarcherGame.BALLOONS_MODE){
			return;
		}
		if(hasPassedOneDay() == false){
			return;
		}
		
		// Written with DateTime.ToString in the current culture and read back by
		// Convert.ToDateTime.
		PlayerPrefs.SetString(lastDateKey, System.DateTime.Now.ToString());
		
	}
	
	public static int getTimeRaw(){
		
		if(PlayerPrefs.HasKey(lastDateKey) == false){
			return -1;
		}
		
		timeR = Convert.ToDateTime(PlayerPrefs.GetString(lastDateKey));
		TimeSpan ts = System.DateTime.Now - timeR;

		
		
		// The Days part is dropped. Example: 1 day and 2 hours elapsed returns 7200.
		return  ts.Seconds + (ts.Minutes * 60) + ((ts.Hours * 60) * 60);
	}
	
	
	public static int getTimeDifference(){
		
		if(PlayerPrefs.HasKey(lastDateKey) == false){
			return -1;
		}
		
		
		time = Convert.ToDateTime(PlayerPrefs.GetString(lastDateKey));
		
		System.TimeSpan tS = System.DateTime.Now - time;
		
		return tS.Days;
		
	}
	
	public static bool hasPassedOneDay(){
		
		if(PlayerPrefs.HasKey(lastDateKey) == false){
			return true;
		}
		
		// A stored date in the future gives negative days, which counts as not passed.
		if(getTimeDifference() < 0){
			return false;
		}
		
		if(getTimeDifference() >= 1){
			return true;
		}else{
			
			return false;
		}
	}

	
}
