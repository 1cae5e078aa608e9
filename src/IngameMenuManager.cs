using UnityEngine;
using UnityEngine.UI;

// controls the menus that come from the Bookmark Button
// when bookmark is pressed, they are different scenarios in which we want to show a different menu.
// example, if we are playing, the Bookmark will enable the pause menu. if we want to see the tutorial, enable the tutorial menu
public class IngameMenuManager : MonoBehaviour {
	// static instance of the component
	public static IngameMenuManager Instance;
	// menus that can be displayed in the menu section; different Bookmark buttons can call this component and display them.
	[Header("Menus")]
	public GameObject pauseMenu; // pause game menu
	public GameObject settingsMenu; // settings menu. play a non-disturbing effect on the scene. 
	public GameObject tutoMenu; // tutorial menu. offers different panels which explain the game without disturb the first level. pause the game
	public GameObject marketMenu; // guide to connect to the market
	// component in charge of UI; not entirely sure if its actually useful
	[Header("Event System")]
	public GameObject eventSystem;

	void Awake () {
		Instance = this;
	}

	void Start () {
		// Runs after all Awake calls, so other scripts can use Instance before Start.
		activateEventSystem (false);
	}

	/// <summary>
	/// Has no body, so the flag passed in changes nothing.
	/// </summary>
	public void activateEventSystem( bool _activate ){
	}
	// make dialog market active
	public void showMarket(){
		// Only toggles the GameObject; pausing is left to whatever the menu itself does.
		marketMenu.SetActive (true);
	}
	// make dialog market inactive
	public void hideMarket(){
		marketMenu.SetActive (false);
	}
	// nake dialog pause menu active
	public void showPauseMenu(){
		pauseMenu.SetActive (true);
	}
	// make dialog pause menu inactive
	public void hidePauseMenu(){
		pauseMenu.SetActive (false);
	}
	// make dialog settings menu active
	public void showSettingsMenu(){
		settingsMenu.SetActive (true);
	}
	// make dialog settings menu inactive
	public void hideSettingsMenu(){
		settingsMenu.SetActive (false);
	}
}
