using UnityEngine;

/// <summary>
/// The wizard's casting: each spell leaves the wizard's magic source, flies on through
/// MagicAttack.move and lights the spark of the current spell. A short delay follows each cast.
/// </summary>
public class SpellsShooter : MonoBehaviour
{
	public static SpellsShooter shtr;

	// Needs MagicAttack and a Rigidbody2D.
	public GameObject spellPrefab;

	public float delayTime = 0.4f;
	public float spellLifeTime = 4f;

	public bool isDelay;

	void Awake()
	{
		shtr = this;
	}

	/// <summary>
	/// Starts the wait after a cast; isDelay blocks the wizard's next attack until it ends.
	/// </summary>
	public void afterShoot()
	{
		isDelay = true;
		Invoke("endDelay", delayTime);
	}

	public void endDelay()
	{
		isDelay = false;
	}

	public void shoot()
	{
		GameObject _spell = Instantiate(spellPrefab);
		_spell.tag = "Spell";
		_spell.transform.position = Wizard.wiz.getMagicSourcePos();
		_spell.GetComponent<MagicAttack>().move();

		Wizard.wiz.playMagicSpark();

		Destroy(_spell, spellLifeTime);
	}
}
