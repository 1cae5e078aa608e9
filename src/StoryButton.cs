/*
 * Enables or disables a story button according to Unlockables, checking once after that singleton
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class StoryButton : MonoBehaviour {

	[Header("Properties")]
	public string identifier;

	[Header("Lock")]
	public Sprite unlockImg;
	public bool   unlocked;
	bool 		  itemChecked;

	void Start()
	{
		GetComponent<Image>().overrideSprite = unlockImg;
	}

	void Update()
	{
		// Unity's object test stays false until Unlockables.Instance is assigned, so the check
		// waits for it.
		if(!itemChecked && Unlockables.Instance)
		{
			checkStatus();
			itemChecked = true;
		}
	}

	public void checkStatus()
	{
		if(Unlockables.Instance.checkLockStatus(identifier))
		{
			unlocked = true;
			GetComponent<Button>().interactable = true;
			GetComponent<Image>().overrideSprite = unlockImg;
		}
		else
		{
			unlocked = false;
			GetComponent<Button>().interactable = false;
			// Null drops the override, so the Image shows its own sprite for locked stories.
			GetComponent<Image>().overrideSprite = null;
		}
	}
}
