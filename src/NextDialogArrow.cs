/*
 * Blinks the attached Image by toggling its visibility every 0.6 seconds from start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextDialogArrow : MonoBehaviour {

	bool active;

	void Start () 
	{
		InvokeRepeating("blink", 0, 0.6f);
		active = false;
	}

	public void blink()
	{
		GetComponent<Image>().enabled = active;
		active = !active;
	}
}
