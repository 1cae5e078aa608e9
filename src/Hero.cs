using UnityEngine;

/// <summary>
/// The hero on the tower (object tagged "Hero"), sitting beside the Archer or the Wizard
/// component. Moves, level-ups and the revive are handled here; combo, attack pose, death and
/// defeat go to whichever hero type is on the same object.
/// </summary>
public class Hero : MonoBehaviour
{
	public bool isReviving;
	public bool isImmune;
	public bool isDead;
	public bool isDefeated;

	/// <summary>
	/// Force of one up or down move. The wizard swaps it for its combo value while the combo is
	/// full.
	/// </summary>
	public float jumpForce = 1050f;

	[Header("Level Up")]
	public GameObject lvlUpParticles;

	Archer archer;
	Wizard wizard;
	Rigidbody2D body;

	void Awake()
	{
		archer = GetComponent<Archer>();
		wizard = GetComponent<Wizard>();
		body = GetComponent<Rigidbody2D>();
	}

	void Update()
	{
		// The hero falls when his life runs out and is defeated when the tower falls. Each look
		// is given once; setDead(false) lifts both.
		if(!isDead && !isReviving && LifeManager.life <= 0)
		{
			setDead(true);
		}
		else if(!isDead && !isDefeated && ResistManager.res <= 0)
		{
			setDefeated();
		}
	}

	/// <summary>
	/// Puts the hero in his attack pose.
	/// </summary>
	public void setAtkPos()
	{
		if(archer)
		{
			archer.anim.enabled = true;
			archer.anim.Play("archerAttack1");
		}
		else if(wizard)
		{
			wizard.anim.Play("wizardAttack1");
		}
	}

	public void fullCombo()
	{
		if(archer)
		{
			archer.fullCombo();
		}
		else if(wizard)
		{
			wizard.fullCombo();
		}
	}

	public void stopFullCombo()
	{
		if(archer)
		{
			archer.stopFullCombo();
		}
		else if(wizard)
		{
			wizard.stopFullCombo();
		}
	}

	/// <summary>
	/// The vertical speed is cleared first, so every move gives the same jump whatever the hero
	/// was doing.
	/// </summary>
	public void moveUp()
	{
		body.velocity = new Vector2(body.velocity.x, 0);
		body.AddForce(new Vector2(0, jumpForce));
	}

	public void moveDown()
	{
		body.velocity = new Vector2(body.velocity.x, 0);
		body.AddForce(new Vector2(0, -jumpForce));
	}

	/// <summary>
	/// Flashes the level-up background and sends particles that follow the hero.
	/// </summary>
	public void LvLUp()
	{
		LevelUpBackground.lvlUpBack.activate();

		GameObject _particles = Instantiate(lvlUpParticles);
		_particles.transform.position = transform.position;
	}

	/// <summary>
	/// Called by LifeManager once the revived hero's life is full: the revive ends, the hero is
	/// back on his feet and Coronya leaves.
	/// </summary>
	public void dismissCoronyaAfterRevive()
	{
		isReviving = false;
		setDead(false);
		Coronya.Instance.dismiss();
	}

	public void setDead(bool _dead)
	{
		isDead = _dead;

		if(_dead)
		{
			if(archer)
			{
				archer.hasDied();
			}
			else if(wizard)
			{
				wizard.hasDied();
			}
		}
		else
		{
			isDefeated = false;

			if(archer)
			{
				archer.anim.enabled = true;
				archer.anim.Play("archerIdle1");
			}
			else if(wizard)
			{
				wizard.anim.Play("wizardIdle1");
			}
		}
	}

	void setDefeated()
	{
		isDefeated = true;

		if(archer)
		{
			archer.ArcherDefeated();
		}
		else if(wizard)
		{
			wizard.WizardDefeated();
		}
	}
}
