using UnityEngine;

/// <summary>
/// Asks for a rating once the player has started enough games (PLAY_TIMES, counted by
/// CharacterSelection), unless they chose never to be asked (DONT_SHOW_RATE).
/// </summary>
public class RateThisGame : MonoBehaviour {
	public static RateThisGame Instance;

	public Canvas rateCanvas;
	public int playsToAsk = 5;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		rateCanvas.enabled = false;
	}

	public void checkPopup()
	{
		if(DataManager.Instance.getData(DataManager.DONT_SHOW_RATE) == 1)
			return;

		if(DataManager.Instance.getData(DataManager.PLAY_TIMES) < playsToAsk)
			return;

		rateCanvas.enabled = true;
		// Back answers "later" through MainMenuBackSys.
		MainMenuBackSys.Instance.addMenu(MainMenuBackSys.RATE);
	}

	/// <summary>
	/// Closes the popup and starts the count again, so it asks after another playsToAsk games.
	/// </summary>
	public void rateGameLater()
	{
		rateCanvas.enabled = false;
		DataManager.Instance.setData(DataManager.PLAY_TIMES, 0);
	}
}
