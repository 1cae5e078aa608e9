/*
 * Flashes a sprite for 0.12 seconds on each activate call; Start hides it.
 */
using UnityEngine;
using System.Collections;

public class LevelUpBackground : MonoBehaviour 
{
	public static LevelUpBackground lvlUpBack;

	void Awake()
	{
		lvlUpBack = this;
	}

	// Use this for initialization
	void Start () 
	{
		GetComponent<SpriteRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void activate()
	{
		GetComponent<SpriteRenderer>().enabled = true;
		// Started by name; overlapping calls each hide the sprite after their own delay.
		StartCoroutine("hide");
	}

	public IEnumerator hide()
	{
		yield return new WaitForSeconds(0.12f);
		GetComponent<SpriteRenderer>().enabled = false;
	}
}
