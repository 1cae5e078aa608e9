using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that opens once its identifier is unlocked (Unlockables), as StoryButton does; a locked
/// one is not interactable and shows the Image's own sprite.
/// </summary>
public class LockedItem : MonoBehaviour {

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
		// Checked once, as soon as Unlockables exists; later unlocks call checkStatus.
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
			GetComponent<Image>().overrideSprite = null;
		}
	}
}
