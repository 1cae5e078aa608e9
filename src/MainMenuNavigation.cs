/*
 * Holds Inspector references to the overlay, main and game-mode buttons, grouped by headers; Start
 * and Update have no body.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuNavigation : MonoBehaviour {

	[Header("Overlay Buttons")]
	public Button backBtn;
	public Button settingsBtn;
	public Button googleLogBtn;
	public Button facebookBtn;
	public Button twitterBtn;

	[Header("Main Buttons")]
	public Button startBtn;

	[Header("Game Mode Buttons")]
	public Button storyBtn;

	void Start () 
	{

	}

	void Update ()
	{

	}

}
