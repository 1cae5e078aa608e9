using UnityEngine;
using System.Collections;

/// <summary>
/// Common part of the enemy types (Enemy, EnemyBitRunner, Digger, Jumper). Advance looks each type
/// up separately, so they only share this base. An enemy dies when an attack touches it, the same
/// tags BalloonDrop counts as hits, and it is grounded while it touches an object tagged Ground.
/// </summary>
public class EnemyBase : MonoBehaviour
{
	protected bool isDead;
	protected bool isGrounded;

	// Seconds the body stays after death before the object is deactivated.
	public float deathTime = 1.5f;

	// Protected, not private, so the messages are found on the derived enemy types.
	protected void OnTriggerEnter2D(Collider2D _col)
	{
		// A dead enemy is counted once, however many attacks still touch it.
		if(isDead)
		{
			return;
		}

		string tag = _col.gameObject.tag;

		if(tag == "SoulCatcherOrb")
		{
			// An orb catches the enemy's soul: it counts as destroyed, not as killed by a shot.
			isDead = true;
			EnemyCreator.EnemiesDestroyed++;
			SoulCatcherManager.Instance.catchSoul();
		}
		else if(tag == "Spell" || tag == "Arrow" || tag == "ArrowRain" || tag == "Weapon")
		{
			isDead = true;
			EnemyCreator.EnemiesKilled++;
		}

		if(isDead)
		{
			StartCoroutine(KillAfterDeath());
		}
	}

	protected void OnCollisionEnter2D(Collision2D _coll)
	{
		if(_coll.gameObject.tag == "Ground")
		{
			isGrounded = true;
		}
	}

	protected void OnCollisionExit2D(Collision2D _coll)
	{
		if(_coll.gameObject.tag == "Ground")
		{
			isGrounded = false;
		}
	}

	IEnumerator KillAfterDeath()
	{
		yield return new WaitForSeconds(deathTime);
		gameObject.SetActive(false);
	}

	public bool getDeadStatus()
	{
		return isDead;
	}

	public bool getGrounded()
	{
		return isGrounded;
	}
}
