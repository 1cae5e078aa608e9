/*
 * Moves the hero up or down from the arrow keys or from touches on two on-screen arrow buttons. It
 * lays the buttons out in Start and tints them white while pressed. Input is ignored while
 * controls are blocked, the game is paused or the game is over.
 */
using UnityEngine;

public class MoveButtons : MonoBehaviour {

	Hero hero;

	GUITexture ctrlUp;
	GUITexture ctrlDown;

	Color curCol;
	Color markedC;
	
	void Start () 
	{
		//Buttons
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();
		
		ctrlUp    = GameObject.Find("guiCtrlArUp").GetComponent<GUITexture>();
		ctrlDown  = GameObject.Find("guiCtrlArDown").GetComponent<GUITexture>();
		
		Utils.ResizeGUITexturesInGroup(gameObject, WarcherGame.scrHeight);
			
		float wd, ht, x, yStep;

		wd = ctrlUp.pixelInset.width;
		ht = ctrlUp.pixelInset.height;

		// Down sits a quarter height above the bottom edge and Up directly above it: with ht 80,
		// Down spans y 20 to 100 and Up spans 100 to 180.
		yStep  = ht/4;
		x	   = 0;
		//	Buttons
		//Down
		ctrlDown.pixelInset = new Rect(x,yStep,wd,ht);
		rectDown = new Rect(x,yStep,wd,ht);
		//Up
		yStep += ht;
		ctrlUp.pixelInset   = new Rect(x,yStep,wd,ht);
		rectUp = new Rect(x,yStep,wd,ht);

		//Colors
		markedC = Color.white;
		curCol = ctrlUp.color;


	}
	
	Rect rectUp,rectDown;

	void Update () 
	{
		if(LevelManager.Instance.isControlBlocked)
			return;

		if(PauseManager.isGamePaused || PauseManager.IsGameOver)
			return;

		if(Input.GetKeyDown("up"))
		{
			hero.moveUp();
			ctrlUp.color = markedC;
		}

		if(Input.GetKeyDown("down"))
		{
			hero.moveDown();
			ctrlDown.color = markedC;
		}
		if(Input.GetKeyUp("up"))
			ctrlUp.color = curCol;
		if(Input.GetKeyUp("down"))
			ctrlDown.color = curCol;

		foreach (Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began && rectUp.Contains(touch.position))
			{
				hero.moveUp();
				ctrlUp.color  = markedC;
				ctrlDown.color = curCol;
			}
			else if(touch.phase == TouchPhase.Began && rectDown.Contains(touch.position))
			{
				hero.moveDown();
				ctrlDown.color = markedC;
				ctrlUp.color   = curCol;
			}
			else
			{
				// A touch that doesn't begin on either button clears both tints, so with several
				// touches the last one decides.
				ctrlUp.color   = curCol;
				ctrlDown.color = curCol;
			}
			
		}
		
	}
}
