/*
 * Places the pause button at the top center of the screen, hides it whenever pausing isn't
 * allowed, and opens the pause menu when a press is released over it. It also pushes PAUSE onto
 * IngameBackSys so the Escape key can close that menu.
 */
using UnityEngine;

public class PauseBtn : MonoBehaviour 
{
	GUITexture pause; 
	
	Color curCol;
	Color markedC;

	GameObject ingameShop;

	public bool btnEnabled;
	
	// Use this for initialization
	void Start () 
	{
		pause = GameObject.Find("guiPause").GetComponent<GUITexture>();

		Utils.ResizeGUITexturesInGroup(gameObject, WarcherGame.scrHeight);
				
		float wd, ht, x, y;

		wd = pause.pixelInset.width;
		ht = pause.pixelInset.height;

		// Leaves 1.2 button heights above the button: with a 720 pixel screen and ht 50, y is 610
		// and the top edge is 660.
		y = Screen.height - ht * 2.2f;
		x = Screen.width/2 - wd/2;

		pause.pixelInset = new Rect(x, y, wd, ht);

		ingameShop = GameObject.FindWithTag("IngameShop");
		//Color
		markedC  = Color.white;
		curCol   = pause.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This is read before this frame's visibility change, so IngameBackSys sees the previous
		// frame's state.
		btnEnabled = pause.enabled;

		if(PauseManager.isGamePaused || PauseManager.IsGameOver || LevelManager.Instance.isLevelEnd || LevelManager.Instance.isDialogOn || LevelManager.Instance.isGameCompleted || MercenaryManager.Instance.isPopupActive || PauseManager.pauseMngr.isBalloonsEnd)
		{
			pause.enabled = false;
			return;
		}

		pause.enabled = !Tutorial.tut.isTutoActive && !ingameShop.GetComponent<IngameShop>().isShopOpen;

		bool touchBegan;
		bool left = Input.GetButton ("Fire1");
		left |= Input.GetButton ("Fire2");
		left |= Input.GetButton ("Jump");

		touchBegan = Input.GetButtonUp("Fire1");
		touchBegan |= Input.GetButtonUp("Fire2");
		touchBegan |= Input.GetButtonUp("Jump");



		if(pause.HitTest(Input.mousePosition))
		{
			if (left) 
			{
				pause.color = markedC;
			}
			
			if (touchBegan) 
			{
				SoundEffects.Instance.PlayCoin();

				PauseManager.pauseMngr.showPauseMnu();
				IngameBackSys.Instance.addMenu(IngameBackSys.PAUSE);
				
				pause.color = curCol;
				pause.color = curCol;
			}
		}
	}
}
