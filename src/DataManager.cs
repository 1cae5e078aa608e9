/*
 * Wraps PlayerPrefs integer storage behind a scene-wide static Instance, and holds the key strings
 * other scripts use. Start writes defaults for notifications, scanlines and haptics only when
 * those keys are absent, so saved choices survive between runs. The init methods follow the same
 * write-only-if-missing pattern for music, SFX, tutorial, language and screen buttons. The get/set
 * pairs read and write fixed keys, and settings are stored as 1 for on and 0 for off.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager Instance;

    /// <summary>
    /// ON and OFF match the 1 and 0 values that the on/off setters store.
    /// </summary>
    public static int ON = 1;
    public static int OFF = 0;
	
	public static string SOUL_POINTS = "Soul Points";
	public static string BOSH_RUSH_MIN = "Boss Rush Min";
	public static string BOSH_RUSH_SEC = "Boss Rush Sec";
	public static string BOSH_RUSH_HUN = "Boss Rush Hun";
	public static string MUSIC = "Soul Points";

	public static string ScrBttnOn = "ScreenButtonsOn";
	public static string Notifications = "Notifications";
	public static string Scanlines = "Scanlines";
	public static string Haptic = "Haptic";
	public static string MAX_WAVE = "Max Wave";
	public static string PLAY_TIMES = "Play Times";
	public static string DONT_SHOW_RATE = "Dont Show Rate";
	public static string PLAYER_FIRST_TIME = "Player Fist Time";
	public static string DONT_SHOW_PROMO = "Dont Show Promotion new new";
	public static string SHOW_PROMO_TIMES = "Promotion Times new new";
	public static string DONT_SHOW_LOGIN_POPUP = "No Show Google Login";
	public static string IS_LOGGED_TO_GOOGLE = "loggedToGoogle";

    void Awake()
    {
        // Assigned in Awake so that other scripts can reach the instance from their own Start.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
		// A default is written only when the key is missing, so a value the player saved earlier
		// is kept.
		if(!PlayerPrefs.HasKey(DataManager.Notifications))
		{
			PlayerPrefs.SetInt(DataManager.Notifications,1);
		}
		if(!PlayerPrefs.HasKey(DataManager.Scanlines))
		{
			PlayerPrefs.SetInt(DataManager.Scanlines,0);
		}
		if(!PlayerPrefs.HasKey(DataManager.Haptic))
		{
			PlayerPrefs.SetInt(DataManager.Haptic,1);
		}
    }
    
    /*------------- DATA -------------*/
    
    public void initMusicData()
    {
       if(!PlayerPrefs.HasKey("Music"))
        {
         PlayerPrefs.SetInt("Music", 1);
        }
    }

    public void initSFXData()
    {
        if (!PlayerPrefs.HasKey("SFX"))
        {
            PlayerPrefs.SetInt("SFX", 1);
        }
    }

    public void initTutoData()
    {
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetInt("Tutorial", 1);
        }
    }
    
       public void initTutorialData()
    {
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
           PlayerPrefs.SetInt("Tutorial", 1);
        }
    }

    public void initLanguageData()
    {
       // The language is chosen from the system language only on the first run. After that, the
       // stored code is used even if the device language changes.
       if (!PlayerPrefs.HasKey("Language"))
        {
            // English
            if (Application.systemLanguage == SystemLanguage.English)
            {
                PlayerPrefs.SetInt("Language", 1);
            }
			// Spanish
			else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                PlayerPrefs.SetInt("Language", 2);
            }
			// Portuguese
			else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                PlayerPrefs.SetInt("Language", 3);
            }  

			// French
			else if (Application.systemLanguage == SystemLanguage.French)
            {
                PlayerPrefs.SetInt("Language", 4);
            }          

			// German
			else if (Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetInt("Language", 5);
            }            

			// Simplified Chinese
			else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                PlayerPrefs.SetInt("Language", 6);
            }
			// Traditional Chinese
			else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				PlayerPrefs.SetInt("Language", 7);
			}

			else 
            {
                // Any system language not listed above falls back to code 1, the same code English
                // gets.
                PlayerPrefs.SetInt("Language", 1);
            }

        }
    }

	public void initScrBttnData()
	{    
		if(!PlayerPrefs.HasKey(DataManager.ScrBttnOn))
		{
			PlayerPrefs.SetInt(DataManager.ScrBttnOn,0);
		}
	}

	public void initNotificationsBttnData()
	{    
		// This writes 0 only if the key is still missing. If Start has already run, the key holds
		// 1 and is left alone.
		if(!PlayerPrefs.HasKey(DataManager.Notifications))
		{
			PlayerPrefs.SetInt(DataManager.Notifications,0);
		}
	}

	public void setData(string _name, int _value)
	{
		// A generic setter for any key, such as the static key strings above.
		PlayerPrefs.SetInt(_name, _value);
	}

	public int getData(string _name)
	{
		// PlayerPrefs.GetInt returns 0 when the key does not exist, so a missing key reads as off
		// or zero.
		return PlayerPrefs.GetInt(_name);
	}

     public bool isMusicSaved()
     {
        return PlayerPrefs.HasKey("Music");
     }

    public void setMusicOn()
    {
       PlayerPrefs.SetInt("Music", 1);
    }
     
    public void setMusicOff()
    {
       PlayerPrefs.SetInt("Music", 0);
    }

    public int getMusicState()
    {
        return PlayerPrefs.GetInt("Music");
    }

    public void setSFXOn()
    {
        PlayerPrefs.SetInt("SFX", 1);
    }
    
    public void setSFXOff()
    {
        PlayerPrefs.SetInt("SFX", 0);
    }
    
    public int getSFXState()
    {
        return PlayerPrefs.GetInt("SFX");
    }

    public void setNotificationsOn()
    {
        PlayerPrefs.SetInt("Notifications", 1);
    }
    
    public void setNotificationsOff()
    {
        PlayerPrefs.SetInt("Notifications", 0);
    }

   public int getNotificationsState()
    {
        return PlayerPrefs.GetInt("Notifications");
    }

    public void setTutorialOn()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
    }
    
    public void setTutorialOff()
    {
        PlayerPrefs.SetInt("Tutorial", 0);
    }
    
    public int getTutorialState()
    {
        return PlayerPrefs.GetInt("Tutorial");
    }
    
    public void setTutorialSSViewedOn()
    {
        PlayerPrefs.SetInt("TutorialSSViewed", 1);
    }
    
    public void setTutorialSSViewedOff()
    {
        PlayerPrefs.SetInt("TutorialSSViewed", 0);
    }
    
    public int getTutorialSSState()
    {
        return PlayerPrefs.GetInt("TutorialSSViewed");
    }

    public void setBestScore(int _value)
    {
        PlayerPrefs.SetInt("BestScore", _value);
    }
    
    public int getBestScore()
    {
        // Writing 0 on the first read makes the key exist, so later HasKey checks on "BestScore"
        // return true.
        if (!PlayerPrefs.HasKey("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", 0);
        }
        return PlayerPrefs.GetInt("BestScore");
    }
    
    public int getLanguage()
    {
        // Returns a code from 1 to 7 as written by initLanguageData, or 0 if that method has not
        // run yet.
        return PlayerPrefs.GetInt("Language");
    }
    
    public void setLanguage(int _value)
    {
        PlayerPrefs.SetInt("Language", _value);
    }
	
}
