using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The market: its buying popup (in the Market scene, on the hero selection or in a level) and the
/// way back to the main menu. The back systems leave the popup's MARKET/IAP_MENU entries for
/// closeMarketPopup to pop.
/// </summary>
public class Market : MonoBehaviour {
	public static Market Instance;

	public GameObject marketPopup;
	public Canvas loadingCanvas;

	void Awake()
	{
		Instance = this;
	}

	public void closeMarketPopup()
	{
		marketPopup.SetActive(false);

		// Only the back system of the current scene exists.
		if(MarketBackSys.Instance)
		{
			while(MarketBackSys.Instance.getCurrentMenu() == MarketBackSys.MARKET
				|| MarketBackSys.Instance.getCurrentMenu() == MarketBackSys.IAP_MENU)
			{
				MarketBackSys.Instance.popMenu();
			}
		}
		if(CharSelBackSys.Instance)
		{
			while(CharSelBackSys.Instance.getCurrentMenu() == CharSelBackSys.MARKET_HEROES
				|| CharSelBackSys.Instance.getCurrentMenu() == CharSelBackSys.IAP_MENU)
			{
				CharSelBackSys.Instance.popMenu();
			}
		}
		if(IngameBackSys.Instance)
		{
			while(IngameBackSys.Instance.getCurrentMenu() == IngameBackSys.MARKET
				|| IngameBackSys.Instance.getCurrentMenu() == IngameBackSys.IAP_MENU)
			{
				IngameBackSys.Instance.popMenu();
			}
		}
	}

	/// <summary>
	/// Back to the main menu without its entrance animation.
	/// </summary>
	public void loadMainMenu()
	{
		WarcherGame.showAnimIntro = false;
		loadingCanvas.enabled = true;
		SceneManager.LoadSceneAsync(GameScenes.MAIN_MENU_S);
	}
}
