/*
 * Switches a balloon to its hit animation and raises a public flag when it touches one of several
 * attack tags. It also offers calls to play the explosion and to switch the object off.
 */
using UnityEngine;

public class BalloonDrop : MonoBehaviour
{

    public float speed =1.5f;
    
    private Animator anim;
    
    public bool ballonsHit;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D _col) 
	{
		 
		string tag = _col.gameObject.tag;
		
		if(tag == "Spell" || tag == "SoulCatcherOrb" || tag == "Arrow" || tag == "ArrowRain" ||tag == "Weapon")
		 {
		    anim.Play("balloonH");
		    // This flag stays true once set, because nothing in this class clears it.
		    ballonsHit = true;
		 }
		
	}
	
	public void playAnim()
	{
	    anim.Play("balloonexp");
	}
	
			public void Destroy()
			{
				// Deactivates the object instead of destroying it, so the instance stays in the
				// scene.
				gameObject.SetActive(false);
			}
}
