/*
 * Makes a score drop pop out and pay once. Each time the object is switched on, OnEnable hides the
 * value label, picks one of ten random sprite/value pairs, resizes the box collider to suit the
 * sprite, and pushes the body up and to a random side. The first collision adds the value to the
 * score, shows a matching label sprite, and switches the object off half a second later, so it can
 * be switched on and randomized again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropScore : MonoBehaviour
{
	public Sprite donnaSprt;
	public Sprite iceSprt;
	public Sprite cookieSprt;
	public Sprite cakeSprt;
	public Sprite uvaSprt;
	public Sprite bananaSprt;
	public Sprite pinaSprt;
	public Sprite appleSprt;
	public Sprite sandiaSprt;
	public Sprite orangeSprt;
	public int donnaValue;
	public int iceValue;
	public int cookieValue;
	public int uvaValue;
	public int bananaValue;
	public int pinaValue;
	public int appleValue;
	public int sandiaValue;
	public int orangeValue;
	public int cakeValue;

	/// <summary>
	/// Set by setSprite from the inspector value that belongs to the chosen sprite. It is read by
	/// the collision handler.
	/// </summary>
	private int dropValue;

	private SpriteRenderer sprFace;
        
        public Sprite label100;
        public Sprite label50;
        public Sprite label2000;
        public GameObject valueLabel;
        /// <summary>
        /// Reset in OnEnable so that a drop switched on again can score once more.
        /// </summary>
        private bool scoreGiven;


	private float xForce;
    /// <summary>
    /// Used together with xForce as a one-off AddForce impulse, so the drop hops up and to one
    /// side.
    /// </summary>
    private float yForce = 100f;

	void OnEnable()
	{ 
        scoreGiven = false;
        // The label is hidden on every enable so a reused drop does not show the previous value.
        valueLabel.GetComponent<SpriteRenderer>().enabled = false;
		// Fetched before setSprite, which writes to it.
		sprFace = GetComponent<SpriteRenderer>();
		setSprite();

		// The integer Random.Range(1,101) returns 1 to 100, so 50 or below gives a 50% chance of
		// pushing left.
		if(Random.Range(1,101)<= 50)
			{
	        xForce = -40;
			}
			else
			{
			xForce = +40;
			}
        Vector2 jumpVelocity = new Vector2(xForce,yForce);
         GetComponent<Rigidbody2D>().AddForce(jumpVelocity);

	}

    IEnumerator KillOnAnimationEnd()
    {
         // Gives the value label half a second on screen before the drop is switched off.
         yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);

        }
        
	public void setSprite()
	{

		// The integer Random.Range excludes its upper bound, so r is 1 to 10 and every value has a
		// case.
		int r = Random.Range (1, 11);

		switch(r)
		{
		case 1:
			sprFace.sprite = donnaSprt;
			dropValue = donnaValue;
			setCollider(false);
			break;
		case 2:
			sprFace.sprite = iceSprt;
			dropValue = iceValue;
			setCollider(true);
			break;
		case 3:
			sprFace.sprite = cookieSprt;
			dropValue = cookieValue;
			setCollider(false);
			break;
		case 4:
			sprFace.sprite = cakeSprt;
			dropValue = cakeValue;
			setCollider(true);
			break;
		case 5:
			sprFace.sprite = uvaSprt;
			dropValue = uvaValue;
			setCollider(true);
			break;
		
		case 6:
			sprFace.sprite = bananaSprt;
			dropValue = bananaValue;
			setCollider(true);
			break;
		case 7:
			sprFace.sprite = pinaSprt;
			dropValue = pinaValue;
			setCollider(true);
			break;
		case 8:
			sprFace.sprite = appleSprt;
			dropValue = appleValue;
			setCollider(false);
			break;
		case 9:
			sprFace.sprite = sandiaSprt;
			dropValue = sandiaValue;
			setCollider(true);
			break;
		case 10:
			sprFace.sprite = orangeSprt;
			dropValue = orangeValue;
			setCollider(false);
			break;
		}
	}

	/// <summary>
	/// True keeps a full 0.6875 square box. False shortens the box and shifts it up by about 0.03.
	/// </summary>
	public void setCollider(bool _normal)
	{
		if(_normal)
		{
			GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
			GetComponent<BoxCollider2D>().size = new Vector2(0.6875f , .6875f);
		}
		else
		{
			GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.03187513f);
			GetComponent<BoxCollider2D>().size = new Vector2(.6875f , 0.6237508f);
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
        // The guard ensures only the first collision pays out, even though the drop can keep
        // touching things during the half-second delay.
        if (!scoreGiven)
        {
            scoreGiven = true;
            ScoreManager.Instance.increaseScore(dropValue);
            SoundEffects.Instance.playScoreDrop();
            
            valueLabel.GetComponent<SpriteRenderer>().enabled = true;
            
            // Only values 50, 100 and 2000 have label sprites. Any other value leaves the label
            // with whatever sprite it already has.
            switch (dropValue)
		    {
    		case 50:
    			valueLabel.GetComponent<SpriteRenderer>().sprite = label50;
    			break;
    		case 100:
    			valueLabel.GetComponent<SpriteRenderer>().sprite = label100;
    			break;
    		case 2000:
    			valueLabel.GetComponent<SpriteRenderer>().sprite = label2000;
    			break;
		    }
            StartCoroutine(KillOnAnimationEnd());
       }
	}

}
