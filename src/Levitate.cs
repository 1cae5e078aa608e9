using UnityEngine;

public class Levitate : MonoBehaviour 
{
	public float speedY;
	public float levitateSpeed;

	Vector2 movement;

	// Use this for initialization
	void Start () 
	{
		// Flips the vertical direction every levitateSpeed seconds, starting at once, so the
		// object bobs up and down.
		InvokeRepeating("changeDirection", 0, levitateSpeed);
	}
	
	// Update is called once per frame
	void Update () 
	{
		levitate();
	}

	public void levitate()
	{
		movement = new Vector2(0, speedY);
		// Reapplied every frame, so this velocity overrides gravity and other forces on the body.
		GetComponent<Rigidbody2D>().velocity = movement;
	}

	public void changeDirection()
	{
		speedY = speedY * -1;
	}



}
