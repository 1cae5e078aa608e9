/*
 * Treasure counterpart of the score drop. Each time the object is switched on, it hides its value
 * label, picks one of eighteen random treasure or gem sprites with its value and collider shape,
 * and hops up and to a random side. The first collision adds the value to the score, plays the
 * gold sound, shows the label for 200, 300, 500 or 1000, and switches the object off after half a
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropTreasure : MonoBehaviour
{

    public Sprite crossSpr;
    public Sprite chaliceSpr;
	public Sprite mirrowSpr;
	public Sprite crownSpr;
	public Sprite swordSpr;
	public Sprite ringSpr;
	public Sprite gemRaSpr;
	public Sprite gemRbSpr;
	public Sprite gemRcSpr;
	public Sprite gemGaSpr;
	public Sprite gemGbSpr;
	public Sprite gemGcSpr;
	public Sprite gemPaSpr;
	public Sprite gemPbSpr;
	public Sprite gemPcSpr;
	public Sprite gemBaSpr;
	public Sprite gemBbSpr;
	public Sprite gemBcSpr;
	
	public int crossValue;
	public int chaliceValue;
	public int mirrowValue;
	public int crownValue;
	public int swordValue;
	public int ringValue;
	public int gemRaValue;
	public int gemRbValue;
	public int gemRcValue;
	public int gemGaValue;
	public int gemGbValue;
	public int gemGcValue;
	public int gemPaValue;
	public int gemPbValue;
	public int gemPcValue;
	public int gemBaValue;
	public int gemBbValue;
	public int gemBcValue;
	/// <summary>
	/// Holds the value of the sprite picked by setSprite, which the collision handler adds to the
	/// score and uses to choose a label.
	/// </summary>
	private int dropValue;
        
        public Sprite label200;
        public Sprite label300;
        public Sprite label500;
        public Sprite label1000;
        public GameObject valueLabel;
        
	private SpriteRenderer sprFace;
        /// <summary>
        /// Cleared in OnEnable so that each activation pays out at most once.
        /// </summary>
        private bool treasureGiven;
        
	private float xForce;
    private float yForce = 100f;

	void OnEnable()
	{ 
        treasureGiven = false;
		sprFace = GetComponent<SpriteRenderer>();
		
		// Hiding the label on enable stops a reused drop from showing the previous value before it
		// lands.
		valueLabel.GetComponent<SpriteRenderer>().enabled = false;
		setSprite();

		// Values 1 to 50 out of 1 to 100 push left and the rest push right, so each side has an
		// even chance.
		if(Random.Range(1,101)<= 50)
			{
	        xForce = -40;
			}
			else
			{
			xForce = +40;
			}
        Vector2 jumpVelocity = new Vector2(xForce,yForce);
       // With x at ±40 and y at 100, the impulse sends the drop mostly upward with a small
       // sideways drift.
       GetComponent<Rigidbody2D>().AddForce(jumpVelocity);

	}
	

    IEnumerator KillOnAnimationEnd()
    {
        // Leaves the value label visible for half a second before the object is switched off.
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);

        }
        
	public void setSprite()
	{

		// Random.Range(1,19) on integers gives 1 to 18, matching the eighteen cases below one to
		// one, so each sprite has a 1 in 18 chance.
		int r = Random.Range (1, 19);

		switch(r)
		{
		case 1:
			sprFace.sprite = crossSpr;
			dropValue = crossValue;
			setCollider(1);
			break;
		case 2:
			sprFace.sprite = chaliceSpr;
			dropValue = chaliceValue;
			setCollider(3);
			break;
		case 3:
			sprFace.sprite = mirrowSpr;
			dropValue = mirrowValue;
			setCollider(1);
			break;
		case 4:
			sprFace.sprite = crownSpr;
			dropValue = crownValue;
			setCollider(2);
			break;
		case 5:
			sprFace.sprite = swordSpr;
			dropValue = swordValue;
			setCollider(1);
			break;
		
		case 6:
			sprFace.sprite = ringSpr;
			dropValue = ringValue;
			setCollider(3);
			break;
		case 7:
			// The gem cases map r to sprites in blue, green, purple, red order, not in the order
			// the fields are declared.
			sprFace.sprite = gemBaSpr;
			dropValue = gemBaValue;
			setCollider(2);
			break;
		case 8:
			sprFace.sprite = gemBbSpr;
			dropValue = gemBbValue;
			setCollider(3);
			break;
		case 9:
			sprFace.sprite = gemBcSpr;
			dropValue = gemBcValue;
			setCollider(3);
			break;
		case 10:
			sprFace.sprite = gemGaSpr;
			dropValue = gemGaValue;
			setCollider(2);
			break;
		
		case 11:
			sprFace.sprite = gemGbSpr;
			dropValue = gemGbValue;
			setCollider(3);
			break;
		case 12:
			sprFace.sprite = gemGcSpr;
			dropValue = gemGcValue;
			setCollider(3);
			break;
		case 13:
			sprFace.sprite = gemPaSpr;
			dropValue = gemPaValue;
			setCollider(2);
			break;
		case 14:
			sprFace.sprite = gemPbSpr;
			dropValue = gemPbValue;
			setCollider(3);
			break;
		case 15:
			sprFace.sprite = gemPcSpr;
			dropValue = gemPcValue;
			setCollider(3);
			break;
		case 16:
			sprFace.sprite = gemRaSpr;
			dropValue = gemRaValue;
			setCollider(2);
			break;
		case 17:
			sprFace.sprite = gemRbSpr;
			dropValue = gemRbValue;
			setCollider(3);
			break;
		case 18:
			sprFace.sprite = gemRcSpr;
			dropValue = gemRcValue;
			setCollider(3);
			break;
		}
	}

	/// <summary>
	/// Type 1 is a full 0.6875 square. Type 2 is the shortest box, about 0.55 tall and raised about
	/// 0.067. Type 3 is about 0.61 tall and raised about 0.037. Any other number leaves the
	/// collider unchanged.
	/// </summary>
	public void setCollider(int _type)
	{
		if(_type == 1)
		{
			GetComponent<BoxCollider2D>().offset = new Vector2(0 , 0);
		 	GetComponent<BoxCollider2D>().size = new Vector2(0.6875f , .6875f);
		}
		else if(_type == 2)
		{
		GetComponent<BoxCollider2D>().offset = new Vector2(0 ,0.06657082f);
		GetComponent<BoxCollider2D>().size = new Vector2(0.6875f , 0.5543584f);
		}
		else if(_type == 3)
		{
			GetComponent<BoxCollider2D>().offset = new Vector2(0 , 0.03727967f);
		 	GetComponent<BoxCollider2D>().size = new Vector2(0.6875f , 0.6129407f);
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
        // Only the first contact scores. Later collisions during the half-second delay do nothing.
        if (!treasureGiven)
        {
            treasureGiven = true;
             ScoreManager.Instance.increaseScore(dropValue);
            SoundEffects.Instance.playGoldDrop();
            
             valueLabel.GetComponent<SpriteRenderer>().enabled = true;
             
             // Values other than 200, 300, 500 and 1000 keep the label's current sprite.
             switch (dropValue)
		{
		case 200:
			valueLabel.GetComponent<SpriteRenderer>().sprite = label200;
			break;
		case 300:
			valueLabel.GetComponent<SpriteRenderer>().sprite = label300;
			break;
		case 500:
			valueLabel.GetComponent<SpriteRenderer>().sprite = label500;
			break;
		case 1000:
			valueLabel.GetComponent<SpriteRenderer>().sprite = label1000;
			break;
		}
             // Runs on this object, so deactivating the object before the half second ends would
             // also stop the coroutine.
             StartCoroutine(KillOnAnimationEnd());
        }
        
		
	}

}
