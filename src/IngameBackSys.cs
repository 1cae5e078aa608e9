/*
 * Routes the Escape key during a level to whichever in-game screen is on top of a stack of menu
 * ids, starting from NO_MENU, which Awake pushes. Screens register with addMenu. onBackPressed
 * first gives way to the tutorial and the closing dialogue. It then closes the top screen and
 * usually pops it, or opens the pause menu when nothing is open. PauseBtn pushes PAUSE through the
 * same stack, so Escape and the on-screen button agree.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class IngameBackSys : MonoBehaviour
{
	public static IngameBackSys Instance;
	public PauseBtn btnPause;
	
	public const int NO_MENU       = 0;
	public const int PAUSE         = 1;
	public const int SETTINGS      = 2;
	public const int LEAVE_GAME    = 3;
	public const int RESULT_SCREEN = 4;
	public const int RETRY_MENU    = 5;
	public const int MERCENARYS    = 6;
	public const int REVIVE        = 7;
	public const int MARKET 	   = 8;
	public const int IAP_MENU   	 = 9;
	public const int SHOP      	 = 10;
	public const int TUTO 		 = 11;
	public const int TUTO_SS 	 = 12;

	GameObject ingameShop;

	public int currentMenu;
	public List<int> menuStack;

	void  Awake()
	{	
		Instance = this;
		menuStack = new List<int>();
		addMenu(NO_MENU);
	}

	void Start()
	{
		// Looked up by tag once in Start; the SHOP case relies on it.
		ingameShop = GameObject.FindWithTag("IngameShop");
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
			onBackPressed();
	}

	public void addMenu(int _menu)
	{
		menuStack.Add(_menu);
	}

	public void popMenu()
	{
		menuStack.PopLast();
	}

	public int getCurrentMenu()
	{
		return menuStack.Last();
	}

	public void onBackPressed()
	{
		currentMenu = getCurrentMenu();

		// While a tutorial runs, Escape only skips it and leaves the stack untouched.
		if(Tutorial.tut.isTutoActive)
		{
			Tutorial.tut.skip();
			return;
		}

		if(WarcherGame.isLastTalkActive)
			return;

		switch(currentMenu)
		{
		case NO_MENU:
			// btnEnabled mirrors the pause button's visibility from its last Update, so Escape
			// can't pause while that button is hidden.
			if(!btnPause.btnEnabled)
				return;
			PauseManager.pauseMngr.showPauseMnu();
			addMenu(PAUSE);
			currentMenu = getCurrentMenu();
			return;
		case PAUSE:
			PauseManager.pauseMngr.ClosePauseMenu();
			popMenu();
			break;
		case SETTINGS:
			PauseManager.pauseMngr.CloseSettings();
			popMenu();
			break;
		case LEAVE_GAME:
			PauseManager.pauseMngr.hideLeavePopup();
			popMenu();
			break;
		case RESULT_SCREEN:
			if(PauseManager.pauseMngr.canSkipResultScr == false)
				return;
			PauseManager.pauseMngr.skipResultScreen();
			popMenu();
			break;
		case RETRY_MENU:
			break;
		case MERCENARYS:
			MercenaryManager.Instance.closePopup();
			popMenu();
			break;
		case REVIVE:
			AdvertisementManager.Instance.dialogResponce(false);
			AdvertisementManager.Instance.stopRequestingVideo = true;
			popMenu();
			break;
		case MARKET:
			Market.Instance.closeMarketPopup();
			break;
		case IAP_MENU:
			Market.Instance.closeMarketPopup();
			break;
		case SHOP:
			ingameShop.GetComponent<IngameShop>().CloseIngameShop();
			popMenu();
			break;
		case TUTO:
			break;
		case TUTO_SS:
			break;
		}

		currentMenu = getCurrentMenu();
	}
}
