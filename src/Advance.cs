/*
 * Drives an enemy's horizontal walk by setting its Rigidbody2D x velocity every frame while
 * keeping the current y velocity, so gravity still acts. Awake caches whichever enemy-type
 * components sit on the same object. Update checks each of them for death, then the shop and ad
 * states, and calls advance only when none of these stops it. After the boss is defeated, advance
 * reverses and speeds up the walk once, so the enemy runs the other way.
 */
using UnityEngine;

public class Advance : MonoBehaviour
{

    /// <summary>
    /// A positive speed moves the body left, because advance uses -speed as the x velocity.
    /// changeDirection and the boss run-away both change its sign.
    /// </summary>
    public float speed =3;
    
    /// <summary>
    /// Set on the first frame after the boss dies, so the 1.4 multiplier and the sprite flip are
    /// applied only once.
    /// </summary>
    private bool isRunningAway;
    
    private GameObject ingameShop;
    
    private Vector2 movement;
    
    private Rigidbody2D myRigidBody;
    
    private EnemyBitRunner enBitRunner;
    
    private Digger enDigger;
    
    private Jumper enJumper;
    
    private Enemy enEnemy;
    
    private IngameShop ingShop;
    
    void Awake()
    {
        myRigidBody = GetComponent<Rigidbody2D>();   
         
         if(GetComponent<EnemyBitRunner>() != null)
         {
          enBitRunner = GetComponent<EnemyBitRunner>();
         }
         if(GetComponent<Digger>() != null)
         {
          enDigger = GetComponent<Digger>();
         }
          if(GetComponent<Jumper>() != null)
         {
          enJumper = GetComponent<Jumper>();
         }
          if(GetComponent<Enemy>() != null)
         {
	          enEnemy = GetComponent<Enemy>();
         }
    }

    // Use this for initialization
    void Start()
    {
        ingameShop = GameObject.FindWithTag("IngameShop");
        ingShop = ingameShop.GetComponent<IngameShop>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // The death checks run in this order, and the first match returns. For these three types
        // the velocity is zeroed only once they are grounded, so a dead one still falls to the
        // floor first.
        if(enBitRunner != null && enBitRunner.getDeadStatus())
        {
            if(enBitRunner.getGrounded())
            {
              myRigidBody.velocity = Vector2.zero;
            }
            return;
        }
        
        if(enDigger != null && enDigger.getDeadStatus())
        {
             if(enDigger.getGrounded())
            {
              myRigidBody.velocity = Vector2.zero;
            }
           return;
        }
        
          if(enJumper != null && enJumper.getDeadStatus())
        {
            if(enJumper.getGrounded())
            {
              myRigidBody.velocity = Vector2.zero;
            }
           return;
        }
        
             // Unlike the checks above, this one stops the body at once, even in mid-air.
             if(enEnemy != null && enEnemy.getDeadStatus())
        {
              myRigidBody.velocity = Vector2.zero;
            
           return;
        }
        
        // While the shop or the ad option is open, enemies are held still and advance is skipped.
        if (ingShop.isShopOpen || AdvertisementManager.Instance.isAdOptionActive)
        {
            myRigidBody.velocity = Vector2.zero;
            return;
        }
	    
	     advance();
	
	}

    private void advance()
    {
        if (!enabled)
        {
            return;
        }
		//if boss died make it run away
		 if(LevelManager.Instance.isBossDefeated && !isRunningAway)
		 {
		 // Example: speed 3 becomes -4.2, so the x velocity turns from -3 to +4.2.
		 speed*= -1.4f;
		 FlipSprite();
		 isRunningAway = true;
		 }
		 movement = new Vector2(-speed, myRigidBody.velocity.y);
	     myRigidBody.velocity = movement;
    }
    
    public void changeDirection()
    {
        speed *= -1;
    }
    
    public void FlipSprite()
	{
		// Negating localScale.x mirrors the sprite and any child objects horizontally.
		Vector3 temp = transform.localScale;
		//for a single sprite you need only to rotate on X
		temp.x *= -1;
		transform.localScale = temp;

	
	}
}
