using UnityEngine;
using System.Collections;

/// <summary>
/// Common part of the enemy types (Enemy, EnemyBitRunner, Digger, Jumper). Advance looks each type
/// up separately, so they only share this base. An enemy dies when an attack touches it, the same
/// tags BalloonDrop counts as hits, and it is grounded while it touches an object tagged Ground.
/// A kill by an attack feeds the combo, the hero's XP and the gold, and may drop loot. An enemy
/// that reaches the tower damages it and leaves; one that touches the hero takes a life. A boss
/// (isBoss) takes several hits, and its death ends the level.
/// </summary>
public class EnemyBase : MonoBehaviour
{
	protected bool isDead;
	protected bool isGrounded;

	// Seconds the body stays after death before the object is deactivated.
	public float deathTime = 1.5f;

	public int comboValue;
	public int xpValue;
	public int goldValue;

	public bool isBoss;
	// Attacks it takes before it dies.
	public int hits = 1;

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
		else if((tag == "Spell" || tag == "Arrow" || tag == "ArrowRain" || tag == "Weapon") && --hits <= 0)
		{
			isDead = true;
			EnemyCreator.EnemiesKilled++;
			ComboManager.Instance.increseCombo(comboValue);
			LvLManager.Instance.increaseXp(xpValue);
			GoldManager.Instance.addGold(goldValue);
			// Luck is the chance, in percent, that the bug leaves loot.
			if(Random.Range(0, 100) < LuckManager.Instance.getLuck())
			{
				DropPool.Instance.dropLoot(transform.position);
			}
		}
		else if(tag == "Tower")
		{
			ResistManager.Instance.damageTower(1);
			// The boss stays until it is beaten.
			if(!isBoss)
			{
				EnemyCreator.EnemiesEscaped++;
				gameObject.SetActive(false);
			}
		}
		else if(tag == "Hero")
		{
			LifeManager.lifeMngr.decreaseLife();
		}

		if(isDead)
		{
			if(isBoss)
			{
				bossDefeated();
			}
			StartCoroutine(KillAfterDeath());
		}
	}

	/// <summary>
	/// The enemies left run away, "Tower protected!" shows and the level ends; beating the last
	/// level's boss completes the game.
	/// </summary>
	void bossDefeated()
	{
		LevelManager.Instance.isBossDefeated = true;
		if(WarcherGame.currentLevel >= WarcherGame.currentMaxLevel)
		{
			LevelManager.Instance.isSaghotDefeated = true;
		}
		LevelManager.Instance.showDropChest();
		LevelManager.Instance.showTowerDefendedTx();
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
