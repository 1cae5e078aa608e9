/*
 * Sets a sprite's opacity from the per-frame values of the iTween fades that IntroManager.fadeImg
 * starts on this object.
 */
using UnityEngine;

public class IntroImage : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

	}

	public void OnColorUpdated(float _val)
	{
		this.GetComponent<SpriteRenderer>().color = new Color(1,1,1,_val);
	}
}
