/*
 * Handles the Escape key in the main menu with a stack of screen ids whose bottom entry is
 * MAIN_MENU. At the root, a press opens the leave prompt and pushes LEAVE instead of popping.
 * Anywhere else it closes the top screen through its owner and then pops it. For example,
 * [MAIN_MENU, GAME_MODE] returns to the start buttons and becomes [MAIN_MENU]. The next press
 * gives [MAIN_MENU, LEAVE], and another closes the prompt again.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class MainMenuBackSys : MonoBehaviour {

	public static MainMenuBackSys Instance;

	public const int MAIN_MENU   = 0;
	public const int GAME_MODE   = 1;
	public const int VAULT   	 = 2;
	public const int STORIES     = 3;
	public const int SOUND_TEST  = 4;
	public const int SETTINGS    = 5;
	public const int LEAVE       = 6;
	public const int PROMO       = 7;
	public const int GOOGLE_LOGIN= 8;
	public const int RATE        = 9;

	public 		    int currentMenu;
	public List<int> menuStack;

	
	void  Awake()
	{	
		Instance   = this;
		menuStack = new List<int>();
		addMenu(MAIN_MENU);
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
			onBackPressed();
	}

	public void addMenu(int _menu)
	{
		menuStack.Add(_menu);
		Debug.Log("Menu Stack " + menuStack);
	}

	public void popMenu()
	{
		menuStack.PopLast();	
		Debug.Log("Menu Stack " + menuStack);
	}

	public int getCurrentMenu()
	{
		Debug.Log("getCurrentMenu " + menuStack.Last());
		return menuStack.Last();
	}

	public void onBackPressed()
	{
		currentMenu = getCurrentMenu();
		switch(currentMenu)
		{
		case MAIN_MENU:
			// Presses are ignored until the entrance animation has finished.
			if(!UIManagerScript.Instance.entranceAnimationDone)
				return;
			UIManagerScript.Instance.LeaveMenu.enabled=true;
			addMenu(LEAVE);
			currentMenu = getCurrentMenu();
			return;
		case GAME_MODE:
			UIManagerScript.Instance.ShowStartButtons();
			break;
		case VAULT:
			UIManagerScript.Instance.ShowStartButtons();
			break;
		case STORIES:
			StoriesMenu.Instance.hideStoriesPopup();
			break;
		case SOUND_TEST:
			SoundTest.Instance.hideSndTestCanvas();
			break;
		case SETTINGS:
			UIManagerScript.Instance.CloseSettings();
			break;
		case LEAVE:
			UIManagerScript.Instance.LeaveMenu.enabled=false;
			break;
		case PROMO:
			PromotionManager.Instance.exit();
			break;
		case GOOGLE_LOGIN:
			GameCenter.Instance.noLoginToGoogle();
			break;
		case RATE:
			RateThisGame.Instance.rateGameLater();
			break;
		}
		// Every case except MAIN_MENU reaches this pop, since MAIN_MENU returned above, so the
		// root entry stays.
		popMenu();
		currentMenu = getCurrentMenu();
	}
}
