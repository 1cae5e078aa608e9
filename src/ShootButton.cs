/*
 * Lays out a large shoot button at the right edge with five aiming strips stacked over it. Holding
 * a press over any strip calls Shooter.toShooting with the pointer's height each frame. Releasing
 * over the main button resets the tints and, if aiming started, calls afterShoot and then shoot.
 * Controls are ignored while blocked, paused or after game over.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour {
	
	GUITexture btnBows;
	GUITexture btnBows1;
	GUITexture btnBows2;
	GUITexture btnBows3;
	GUITexture btnBows4;
	GUITexture btnBows5;

	Color curCol;
	Color markedC;

	bool shotV = false;

	// Use this for initialization
	void Start () 
	{
		btnBows  = GameObject.Find("guiBows").GetComponent<GUITexture>();
		btnBows1 = GameObject.Find("guiBows1").GetComponent<GUITexture>();
		btnBows2 = GameObject.Find("guiBows2").GetComponent<GUITexture>();
		btnBows3 = GameObject.Find("guiBows3").GetComponent<GUITexture>();
		btnBows4 = GameObject.Find("guiBows4").GetComponent<GUITexture>();
		btnBows5 = GameObject.Find("guiBows5").GetComponent<GUITexture>();

		float wd, ht, x, y;
		float widthBtnBows1;
		float yBtnBows5;
		float differenceWdWd1;
		float secHeight;

		// This is the width before resizing; wd divided by it gives the resize scale, used as the
		// overlap between strips.
		widthBtnBows1 = btnBows.pixelInset.width;

		Utils.ResizeGUITexturesInGroup(gameObject, WarcherGame.scrHeight);
		
		wd   = btnBows.pixelInset.width;
		ht   = btnBows.pixelInset.height;

		y  = Screen.height/2 - ht/2;

		// Centers the button vertically and then lowers it by a seventh: with a 720 pixel screen
		// and ht 300, y goes from 210 to 180.
		secHeight = -y/7;
		y += secHeight;

		x  = Screen.width - wd;

		differenceWdWd1 = wd/widthBtnBows1; 

		WarcherGame.dirCtrlHeight = ht;
		WarcherGame.dirCtrlYOff   = secHeight;

		//Position
		btnBows.pixelInset = new Rect(x,y,wd,ht);

		float offFromWd = btnBows.pixelInset.width;
		float yPos;
		float wdth;
		float xPos;

		//Position Specific
		yPos = btnBows5.pixelInset.height;
		wdth = offFromWd;
		xPos = x;
		yBtnBows5 = y;
		btnBows5.pixelInset = new Rect(xPos,yBtnBows5,wdth,yPos);

		// Each strip goes on top of the previous one, overlapped by the scale factor: with 60
		// pixel strips and scale 1.5, strips 5 to 1 start at 180, 238.5, 297, 355.5 and 414.
		yBtnBows5 = yBtnBows5 + yPos - differenceWdWd1;
		yPos = btnBows4.pixelInset.height;
		btnBows4.pixelInset = new Rect(xPos,yBtnBows5,wdth,yPos);

		yBtnBows5 = yBtnBows5 + yPos - differenceWdWd1;
		yPos = btnBows3.pixelInset.height;
		btnBows3.pixelInset = new Rect(xPos,yBtnBows5,wdth,yPos);

		yBtnBows5 = yBtnBows5 + yPos - differenceWdWd1;
		yPos = btnBows2.pixelInset.height;
		btnBows2.pixelInset = new Rect(xPos,yBtnBows5,wdth,yPos);

		yBtnBows5 = yBtnBows5 + yPos - differenceWdWd1;
		yPos = btnBows1.pixelInset.height;
		btnBows1.pixelInset = new Rect(xPos,yBtnBows5,wdth,yPos);

		//Color
		markedC = Color.white;
		curCol  = btnBows1.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(LevelManager.Instance.isControlBlocked)
			return;

		if(PauseManager.isGamePaused || PauseManager.IsGameOver)
			return;


		bool left = Input.GetButton ("Fire1");
		left |= Input.GetButton ("Fire2");
		left |= Input.GetButton ("Jump");

		bool touchBegan;

		touchBegan = Input.GetButtonUp("Fire1");
		touchBegan |= Input.GetButtonUp("Fire2");
		touchBegan |= Input.GetButtonUp("Jump");

		float mousePosition = Input.mousePosition.y;

		if(left)
		{
			// Strip 1 wins where strips overlap, and a press on no strip does nothing.
			if (btnBows1.HitTest(Input.mousePosition)) 
			{
				btnBows1.color = markedC;
			}
			else if (btnBows2.HitTest(Input.mousePosition)) 
			{
				btnBows2.color = markedC;
			} 
			else if (btnBows3.HitTest(Input.mousePosition)) 
			{
				btnBows3.color = markedC;
			} 
			else if (btnBows4.HitTest(Input.mousePosition)) 
			{
				btnBows4.color = markedC;
			} 
			else if (btnBows5.HitTest(Input.mousePosition)) 
			{
				btnBows5.color = markedC;
			}
			else
			{
				return;
			}


			if(Shooter.shtr.isDelay)
				return;

			Shooter.shtr.toShooting(mousePosition);
			shotV = true;
		}
		else if(touchBegan)
		{
			// A release away from the main button keeps the tints and shotV, so a later release
			// over it still fires.
			if(!btnBows.HitTest(Input.mousePosition))
				return;

			btnBows1.color = curCol;
			btnBows2.color = curCol;
			btnBows3.color = curCol;
			btnBows4.color = curCol;
			btnBows5.color = curCol;
			if(shotV)
			{
				Shooter.shtr.afterShoot();
				Shooter.shtr.shoot(mousePosition);
				shotV = false;
			}
		}
	}
}
