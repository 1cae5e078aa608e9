/*
 * Handles the Escape key in the market scene with a stack of screen ids starting at NO_MENU. At
 * the root a press loads the main menu. REDEEM hides the code redeemer and pops. MARKET and
 * IAP_MENU ask Market to close its popup without popping here.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class MarketBackSys : MonoBehaviour {
	public static MarketBackSys Instance;
	
	public const      int NO_MENU = 0;
	public const      int REDEEM  = 1;
	public const      int MARKET  = 2;
	public const      int IAP_MENU= 3;

	public 			 int currentMenu;
	public List<int> menuStack;

	/// <summary>
	/// Clear this to make Escape ignore the MARKET screen; the other cases don't read it.
	/// </summary>
	public bool canPressBackKey = true;

	void  Awake()
	{	
		Instance = this;
		menuStack = new List<int>();
		addMenu(NO_MENU);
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
		if(menuStack.Count == 0)
			return;
		currentMenu = getCurrentMenu();
		switch(currentMenu)
		{
		case NO_MENU:
			Market.Instance.loadMainMenu();
			// Leaving pops the last entry; a stray back press before the scene changes finds an
			// empty stack and does nothing.
			popMenu();
			return;
		case REDEEM:
			CodeRedeemer.Instance.hideMenu();
			popMenu();
			break;
		case MARKET:
			if(canPressBackKey == false)
				return;
			Market.Instance.closeMarketPopup();
			break;
		case IAP_MENU:
			Market.Instance.closeMarketPopup();
			break;
		}

		currentMenu = getCurrentMenu();
	}
}
