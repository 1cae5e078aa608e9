/*
 * Drives the wizard hero's attack, magic-spark animation, combo jump tuning and soul-strike
 * control lock. prepareAttack and attack work as a pair: preparing sets the hero's attack pose and
 * arms a flag, and attack fires through SpellsShooter only while the flag is armed, then disarms
 * it. Awake finds the child transforms MagicSource, MagicAtkSpark and MiniSummonPos, which supply
 * the positions used here.
 */
using UnityEngine;

public class Wizard : MonoBehaviour 
{
	public static Wizard wiz;

	Hero hero;

	Transform groundDetector;

	public Animator anim;

	public float gravScale = 2.5f;
	public float jmpForce = 1050f;
	public float comboGravScale = 3.5f;
	public float comboJmpForce = 1230f;

	/// <summary>
	/// Armed by prepareAttack and cleared by attack, so each preparation allows one shot.
	/// </summary>
	bool shotV;

	Transform magicSource;
	Transform magicSpark;
	Transform miniSumP;

	public int currentSummonId;

	void Awake()
	{
		wiz = this;
		anim = gameObject.GetComponent<Animator>();

		// Children are found here in Awake, so Start can already place the spark.
		magicSource = transform.Find("MagicSource");
		magicSpark = transform.Find("MagicAtkSpark");
		miniSumP = transform.Find("MiniSummonPos");

		hero = GetComponent<Hero>();
	}

	// Use this for initialization
	void Start () 
	{
		Vector3 _magicPos = magicSource.transform.position;
		// The spark keeps the source's x and y but sits at z -10.
		_magicPos.z = -10;

		magicSpark.transform.position = _magicPos;
	}

	public Vector3 getMagicSourcePos()
	{
		return magicSource.transform.position;
	}

	public void playMagicSpark()
	{
		// Picks the spark animation from the current spell id; SPELL_WAVE and SPELL_ENERGY share
		// one clip, and an id that matches none plays nothing.
		if(WarcherGame.currentSpellId == WarcherGame.SPELL_DEFA){
			magicSpark.GetComponent<Animator>().Play("MagicAttackSpark");
		}else if(WarcherGame.currentSpellId == WarcherGame.SPELL_DOUBLE){
			magicSpark.GetComponent<Animator>().Play("MagicAttackDouble");
		}else if(WarcherGame.currentSpellId == WarcherGame.SPELL_TORNADO){
			magicSpark.GetComponent<Animator>().Play("MagicAttackTornado");
		}else if(WarcherGame.currentSpellId == WarcherGame.SPELL_BUBBLE){
			magicSpark.GetComponent<Animator>().Play("MagicAttackBubble");
		}else if(WarcherGame.currentSpellId == WarcherGame.SPELL_BLACK_HOLE){
			magicSpark.GetComponent<Animator>().Play("MagicAttackBlackHole");
		}else if(WarcherGame.currentSpellId == WarcherGame.SPELL_CROSS){
			magicSpark.GetComponent<Animator>().Play("MagicAttackCross");
		}else if(WarcherGame.currentSpellId == WarcherGame.SPELL_WAVE){
			magicSpark.GetComponent<Animator>().Play("MagicAttackWaveSpark");
		}
		else if(WarcherGame.currentSpellId == WarcherGame.SPELL_ENERGY){
			magicSpark.GetComponent<Animator>().Play("MagicAttackWaveSpark");
		}
	}

	public void attack()
	{
		if(!shotV)
			return;

		// afterShoot runs before shoot on SpellsShooter.
		SpellsShooter.shtr.afterShoot();
		SpellsShooter.shtr.shoot();

		shotV = false;
	}

	public void prepareAttack()
	{
		// While the shooter is in its delay, no pose is set and the shot stays unarmed.
		if(SpellsShooter.shtr.isDelay)
			return;
		
		hero.setAtkPos();
		shotV = true;
	}

	public void hasDied()
	{
		anim.Play("wizardDead1");
	}

	public void WizardDefeated()
	{
		anim.Play("wizardDefeated1");
	}

	/// <summary>
	/// Field defaults give a combo gravity of 3.5 and jump force of 1230; stopFullCombo restores
	/// 2.5 and 1050.
	/// </summary>
	public void fullCombo()
	{
		GetComponent<Rigidbody2D>().gravityScale = comboGravScale;
		hero.jumpForce = comboJmpForce;
	}

	public void stopFullCombo()
	{
		GetComponent<Rigidbody2D>().gravityScale = gravScale;
		hero.jumpForce = jmpForce;
	}

	public void activateSoulStrike()
	{
		anim.Play ("wizardSoulStrike1");
		// Blocks player control until deactivateSoulStrike clears the flag.
		LevelManager.Instance.isControlBlocked = true;
	}

	public void deactivateSoulStrike()
	{
		anim.Play("wizardIdle1");
		LevelManager.Instance.isControlBlocked = false;
	}

	public void dismissMiniSummon(int _type)
	{
		if(_type == 1)
		{
		}
	}

	public Vector3 getMiniSumPos()
	{
		return miniSumP.transform.position;
	}

}
