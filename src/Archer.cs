/*
 * Drives the player archer's animations and attack sequence, passing aiming and firing to the
 * Shooter and ArrowsPos singletons and cape display to ArcherCapes. Awake publishes the instance
 * in the static arch and caches the Animator and Hero, so other scripts should call into it only
 * after Awake. An attack takes two steps: prepareAttack aims and sets shotV, and attack fires only
 * while shotV is set, then clears it.
 */
using UnityEngine;

public class Archer : MonoBehaviour {

	public static Archer arch;
    public string activeSkin = "archerSpr2";
    Hero hero;
    public Animator anim;

    bool shotV = false;
	void Awake (){
		arch = this;

		anim = gameObject.GetComponent<Animator>();
		hero = GetComponent<Hero>();
	}

	void Start(){
        ArcherCapes.archerCapes.setActiveCape(WarcherGame.currentCapeId);
	}

    public void changeSkin()
    {
        // Each SpriteRenderer's sprite is rebuilt from the loaded texture, keeping that renderer's
        // existing rect with a centered pivot; a failure on one renderer is logged and the loop
        // goes on with the next.
        SpriteRenderer[] skins = GetComponents<SpriteRenderer>();
        Texture2D t = Resources.Load("archerSpr2", typeof(Texture2D)) as Texture2D;

        for (int i = 0; i < skins.Length; i++)
        {
            try { 
            skins[i].sprite = Sprite.Create(t, skins[i].sprite.rect, new Vector2(0.5f, 0.5f));
            skins[i].sprite.name = skins[i].name + "_sprite";
            skins[i].material.mainTexture = t;
            skins[i].material.shader = Shader.Find("Sprites/Default");
        }
    catch (System.Exception e)
    {
        Utils.DebugLog("Skin error: " + e.Message);
    }
    }
}
	
	void Update()
    {

    }
	
	public void attack(){
		// Without a preceding successful prepareAttack this call does nothing, so a release
		// without an aim never fires.
		if (!shotV) {
			return;
		}

		hero.setAtkPos ();
		Shooter.shtr.afterShoot ();
		ArrowsPos.arPos.hideArrow ();
		Shooter.shtr.shoot (Screen.height / 2);
		shotV = false;
    }

	public void prepareAttack(){
		// Aiming is refused while the Shooter reports a delay, which also leaves shotV unset so
		// the following attack is ignored.
		if (Shooter.shtr.isDelay) {
			return;
		}
		
		hero.setAtkPos ();
		ArrowsPos.arPos.setAtkPos ();
		Shooter.shtr.toShooting (Screen.height / 2);
		shotV = true;

    }

	public void hasDied(){
		anim.enabled = true;
		anim.Play ("archerDeath1");
		ArrowsPos.arPos.hideArrow ();
    }

    public void ArcherDefeated()
    {
        anim.enabled = true;
        anim.Play("archerDefeated");
        ArrowsPos.arPos.hideArrow();
    }

    public void fullCombo(){
		Shooter.shtr.applyComboForce ();
    }

	public void stopFullCombo(){
		Shooter.shtr.defaultForce ();
    }

	public void activateSoulStrike(){
		anim.Play ("archerSoulStrike");
        ArcherCapes.archerCapes.sendToBack();
        LevelManager.Instance.isControlBlocked = true;
	}

	public void deactivateSoulStrike(){
		anim.Play ("archerIdle1");
        ArcherCapes.archerCapes.sendToFront();
        LevelManager.Instance.isControlBlocked = false;
    }

    public void setCapeGameOver(int _type)
    {
        ArcherCapes.archerCapes.setCapeGameOver(_type);
    }

    public void setCapeGettingReady(int _type)
    {
        ArcherCapes.archerCapes.setCapeGettingReady(_type);
    }
}
