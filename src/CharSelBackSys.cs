/*
 * Maps the Escape key on the character selection scene to closing whichever screen is on top of a
 * stack of menu ids. The stack starts with NO_MENU, screens are registered through addMenu, and
 * each back press handles only the top id.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class CharSelBackSys : MonoBehaviour
{
	public static CharSelBackSys Instance;

	public const      int NO_MENU      = 0;
	public const      int OUTFIT       = 1;
	public const      int MARKET_HEROES= 2;
	public const      int IAP_MENU     = 3;

	public 			 int currentMenu;
	public List<int> menuStack;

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
		// NO_MENU pops itself after leaving, so a second back press before the scene changes finds
		// an empty stack and does nothing.
		menuStack.PopLast();	
	}

	public int getCurrentMenu()
	{
		return menuStack.Last();
	}

	public void onBackPressed()
	{
		// LINQ's Last() throws on an empty list, so this guard covers presses that come after
		// NO_MENU has been popped.
		if(menuStack.Count == 0)
			return;
		currentMenu = getCurrentMenu();
		switch(currentMenu)
		{
		case NO_MENU:
			CharacterSelection.Instance.back();
			popMenu();
			return;
		case OUTFIT:
			CharacterSelection.Instance.hideOutfits();
			popMenu();
			break;
		case MARKET_HEROES:
			Market.Instance.closeMarketPopup();
			break;
		case IAP_MENU:
			Market.Instance.closeMarketPopup();
			break;
		}

		currentMenu = getCurrentMenu();
	}
}
