/*
 * Drives the outfit picker on the hero selection screen. For the hero in
 * WarcherGame.characterSelected, it fills seven buttons with outfit or lock sprites, moves a
 * cursor to the chosen one and plays that outfit's preview animation on it. Outfits are numbered 1
 * for the default and 2 to 7 for A to F. outfitSelNum holds the pending choice, which changeOutfit
 * copies into that hero's WarcherGame field. The three per-hero animation-name fields are written
 * by animOutfit and read by changeOutOutfitAnim, so the large portrait replays the last outfit
 * previewed for each hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharSelOutfit : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the instance that ran it; CharacterSelection calls changeOutOutfitAnim
	/// through it after every hero change.
	/// </summary>
	public static CharSelOutfit Instance;

	public GameObject cursorOutfit;

	[Header("Archer Outfits")]
	public Sprite archerOutfDefa;
	public Sprite archerOutfA;
	public Sprite archerOutfB;
	public Sprite archerOutfC;
	public Sprite archerOutfD;
	public Sprite archerOutfE;
	public Sprite archerOutfF;

	[Header("Archer Outfits Locked")]
	public Sprite archerOutfALock;
	public Sprite archerOutfBLock;
	public Sprite archerOutfCLock;
	public Sprite archerOutfDLock;
	public Sprite archerOutfELock;
	public Sprite archerOutfFLock;

	[Header("Wizard Outfits")]
	public Sprite wizardOutfDefa;
	public Sprite wizardOutfA;
	public Sprite wizardOutfB;
	public Sprite wizardOutfC;
	public Sprite wizardOutfD;
	public Sprite wizardOutfE;
	public Sprite wizardOutfF;

	[Header("Wizard Outfits Locked")]
	public Sprite wizardOutfALock;
	public Sprite wizardOutfBLock;
	public Sprite wizardOutfCLock;
	public Sprite wizardOutfDLock;
	public Sprite wizardOutfELock;
	public Sprite wizardOutfFLock;

	[Header("Kina Outfits")]
	public Sprite kinaOutfDefa;
	public Sprite kinaOutfA;
	public Sprite kinaOutfB;
	public Sprite kinaOutfC;
	public Sprite kinaOutfD;
	public Sprite kinaOutfE;
	public Sprite kinaOutfF;

	[Header("Kina Outfits Loked")]
	public Sprite kinaOutfALock;
	public Sprite kinaOutfBLock;
	public Sprite kinaOutfCLock;
	public Sprite kinaOutfDLock;
	public Sprite kinaOutfELock;
	public Sprite kinaOutfFLock;

	[Header("Outfit Buttons")]
	public Button outfitBttnDef;
	public Button outfitBttnA;
	public Button outfitBttnB;
	public Button outfitBttnC;
	public Button outfitBttnD;
	public Button outfitBttnE;
	public Button outfitBttnF;

	/// <summary>
	/// Pending outfit number, 1 to 7. It is set by selectOutfit and read by animOutfit and
	/// changeOutfit.
	/// </summary>
	private int outfitSelNum;
	/// <summary>
	/// Shown as a static sprite on the portrait, with its Animator disabled, while the wizard is
	/// locked; kinaLockSprt does the same for the knight.
	/// </summary>
	public Sprite wizardLockSprt;
	public Sprite kinaLockSprt;

	/// <summary>
	/// Animator state names last previewed per hero, built as prefix + outfit + "Prev"; each starts
	/// at that hero's default outfit until animOutfit changes it.
	/// </summary>
	private string currOutfitSelAnimNameArcher = "ArcherOutfitDefPrev";
	private string currOutfitSelAnimNameWizard = "WizardOutfitDefPrev";
	private string currOutfitSelAnimNameKnigt = "KinaOutfitDefPrev";

	/// <summary>
	/// Large portrait image; its Animator plays the state named by the current hero's field above.
	/// </summary>
	public Image currOutfitSelImg;

	void Awake () {
		Instance = this;        
    }

	/// <summary>
	/// Rebuilds the buttons for the current hero, then moves the cursor to that hero's stored
	/// outfit. If characterSelected matches no hero, no buttons are refreshed and level 1 is used.
	/// </summary>
	public void setHeroSelOutfit(){
		int currentOutfitLevel = 1;
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			setArcherOutfits();
			currentOutfitLevel = WarcherGame.currentOutfitArcher;
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			setWizardOutfits();
			currentOutfitLevel = WarcherGame.currentOutfitWizard;
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			setKnightOutfits();
			currentOutfitLevel = WarcherGame.currentOutfitKnight;
		}

		// Must come before selectButton, because animOutfit reads outfitSelNum to pick which
		// button to clear and which animation to play.
		selectOutfit(currentOutfitLevel);

		// 1 maps to the default button and 2 to 7 map to A to F; any other value moves no cursor
		// and plays nothing.
		if(currentOutfitLevel == 1){
			selectButton(outfitBttnDef.gameObject);
		}else if(currentOutfitLevel == 2){
			selectButton(outfitBttnA.gameObject);
		}else if(currentOutfitLevel == 3){
			selectButton(outfitBttnB.gameObject);
		}else if(currentOutfitLevel == 4){
			selectButton(outfitBttnC.gameObject);
		}else if(currentOutfitLevel == 5){
			selectButton(outfitBttnD.gameObject);
		}else if(currentOutfitLevel == 6){
			selectButton(outfitBttnE.gameObject);
		}else if(currentOutfitLevel == 7){
			selectButton(outfitBttnF.gameObject);
		}
    }

	/// <summary>
	/// The default button is not touched, so it keeps whatever interactable state it already has.
	/// </summary>
	public void setOutfitBttnsState(bool _sA, bool _sB, bool _sC, bool _sD, bool _sE, bool _sF){
		outfitBttnA.interactable = _sA;
		outfitBttnB.interactable = _sB;
		outfitBttnC.interactable = _sC;
		outfitBttnD.interactable = _sD;
		outfitBttnE.interactable = _sE;
		outfitBttnF.interactable = _sF;
    }

	/// <summary>
	/// A true checkLockStatus result makes the matching button clickable and gives it the outfit
	/// sprite; false disables it and shows the lock sprite. The default button gets its sprite
	/// without any lock check.
	/// </summary>
	public void setArcherOutfits(){
		outfitBttnDef.GetComponent<Image>().overrideSprite = archerOutfDefa;

		bool showA = Unlockables.Instance.checkLockStatus("ArcherOutfitA");
		bool showB = Unlockables.Instance.checkLockStatus("ArcherOutfitB");
		bool showC = Unlockables.Instance.checkLockStatus("ArcherOutfitC");
		bool showD = Unlockables.Instance.checkLockStatus("ArcherOutfitD");
		bool showE = Unlockables.Instance.checkLockStatus("ArcherOutfitE");
		bool showF = Unlockables.Instance.checkLockStatus("ArcherOutfitF");

		setOutfitBttnsState(showA, showB, showC, showD, showE, showF);

		if(showA){
			outfitBttnA.GetComponent<Image>().overrideSprite = archerOutfA;
		}else{
			outfitBttnA.GetComponent<Image>().overrideSprite = archerOutfALock;
		}

		if(showB){
			outfitBttnB.GetComponent<Image>().overrideSprite = archerOutfB;
		}else{
			outfitBttnB.GetComponent<Image>().overrideSprite = archerOutfBLock;
		}

		if(showC){
			outfitBttnC.GetComponent<Image>().overrideSprite = archerOutfC;
		}else{
			outfitBttnC.GetComponent<Image>().overrideSprite = archerOutfCLock;
		}

		if(showD){
			outfitBttnD.GetComponent<Image>().overrideSprite = archerOutfD;
		}else{
			outfitBttnD.GetComponent<Image>().overrideSprite = archerOutfDLock;
		}

		if(showE){
			outfitBttnE.GetComponent<Image>().overrideSprite = archerOutfE;
		}else{
			outfitBttnE.GetComponent<Image>().overrideSprite = archerOutfELock;
		}

		if(showF){
			outfitBttnF.GetComponent<Image>().overrideSprite = archerOutfF;
		}else{
			outfitBttnF.GetComponent<Image>().overrideSprite = archerOutfFLock;
		}
    }

	/// <summary>
	/// Same steps as setArcherOutfits, using the wizard sprites and the WizardOutfit keys.
	/// </summary>
	public void setWizardOutfits(){
		outfitBttnDef.GetComponent<Image>().overrideSprite = wizardOutfDefa;

		bool showA = Unlockables.Instance.checkLockStatus("WizardOutfitA");
		bool showB = Unlockables.Instance.checkLockStatus("WizardOutfitB");
		bool showC = Unlockables.Instance.checkLockStatus("WizardOutfitC");
		bool showD = Unlockables.Instance.checkLockStatus("WizardOutfitD");
		bool showE = Unlockables.Instance.checkLockStatus("WizardOutfitE");
		bool showF = Unlockables.Instance.checkLockStatus("WizardOutfitF");

		setOutfitBttnsState(showA, showB, showC, showD, showE, showF);

		if(showA){
			outfitBttnA.GetComponent<Image>().overrideSprite = wizardOutfA;
		}else{
			outfitBttnA.GetComponent<Image>().overrideSprite = wizardOutfALock;
		}

		if(showB){
			outfitBttnB.GetComponent<Image>().overrideSprite = wizardOutfB;
		}else{
			outfitBttnB.GetComponent<Image>().overrideSprite = wizardOutfBLock;
		}

		if(showC){
			outfitBttnC.GetComponent<Image>().overrideSprite = wizardOutfC;
		}else{
			outfitBttnC.GetComponent<Image>().overrideSprite = wizardOutfCLock;
		}

		if(showD){
			outfitBttnD.GetComponent<Image>().overrideSprite = wizardOutfD;
		}else{
			outfitBttnD.GetComponent<Image>().overrideSprite = wizardOutfDLock;
		}

		if(showE){
			outfitBttnE.GetComponent<Image>().overrideSprite = wizardOutfE;
		}else{
			outfitBttnE.GetComponent<Image>().overrideSprite = wizardOutfELock;
		}

		if(showF){
			outfitBttnF.GetComponent<Image>().overrideSprite = wizardOutfF;
		}else{
			outfitBttnF.GetComponent<Image>().overrideSprite = wizardOutfFLock;
		}
    }

	/// <summary>
	/// Same steps as setArcherOutfits, using the kina sprites and the KnightOutfit keys.
	/// </summary>
	public void setKnightOutfits(){
		outfitBttnDef.GetComponent<Image>().overrideSprite = kinaOutfDefa;

		bool showA = Unlockables.Instance.checkLockStatus("KnightOutfitA");
		bool showB = Unlockables.Instance.checkLockStatus("KnightOutfitB");
		bool showC = Unlockables.Instance.checkLockStatus("KnightOutfitC");
		bool showD = Unlockables.Instance.checkLockStatus("KnightOutfitD");
		bool showE = Unlockables.Instance.checkLockStatus("KnightOutfitE");
		bool showF = Unlockables.Instance.checkLockStatus("KnightOutfitF");

		setOutfitBttnsState(showA, showB, showC, showD, showE, showF);

		if(showA){			
			outfitBttnA.GetComponent<Image>().overrideSprite = kinaOutfA;
		}else{
			outfitBttnA.GetComponent<Image>().overrideSprite = kinaOutfALock;
		}

		if(showB){
			outfitBttnB.GetComponent<Image>().overrideSprite = kinaOutfB;
		}else{
			outfitBttnB.GetComponent<Image>().overrideSprite = kinaOutfBLock;
		}

		if(showC){
			outfitBttnC.GetComponent<Image>().overrideSprite = kinaOutfC;
		}else{
			outfitBttnC.GetComponent<Image>().overrideSprite = kinaOutfCLock;
		}

		if(showD){
			outfitBttnD.GetComponent<Image>().overrideSprite = kinaOutfD;
		}else{
			outfitBttnD.GetComponent<Image>().overrideSprite = kinaOutfDLock;
		}

		if(showE){
			outfitBttnE.GetComponent<Image>().overrideSprite = kinaOutfE;
		}else{
			outfitBttnE.GetComponent<Image>().overrideSprite = kinaOutfELock;
		}

		if(showF){
			outfitBttnF.GetComponent<Image>().overrideSprite = kinaOutfF;
		}else{
			outfitBttnF.GetComponent<Image>().overrideSprite = kinaOutfFLock;
		}
    }

	/// <summary>
	/// Only records the number. Sprites, cursor and animation change later, in selectButton and
	/// animOutfit.
	/// </summary>
	public void selectOutfit(int _num){
		outfitSelNum = _num;

		Utils.DebugLog("selectOutfit " + _num);
	}

	/// <summary>
	/// Copies the button's world position to the cursor, then refreshes sprites and plays the
	/// preview on that button.
	/// </summary>
	public void selectButton(GameObject _bttn){		
		cursorOutfit.transform.position = _bttn.transform.position;
		animOutfit(_bttn);
	}

	/// <summary>
	/// First resets every button's sprites for the current hero, then clears the override on the
	/// selected button so it no longer shows a static sprite while its Animator plays. Example:
	/// wizard with outfitSelNum 3 clears outfitBttnB and plays "WizardOutfitBPrev" on _bttn. An
	/// outfitSelNum outside 1 to 7 keeps "OutfitDef" and clears no override.
	/// </summary>
	public void animOutfit(GameObject _bttn){
		string heroNamePrefix = "Archer";
		string outfitNumName = "OutfitDef";
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			heroNamePrefix = "Archer";			
			setArcherOutfits();
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			heroNamePrefix = "Wizard";
			setWizardOutfits();
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			// The knight's animation names use the "Kina" prefix, not "Knight".
			heroNamePrefix = "Kina";
			setKnightOutfits();
		}

		switch (outfitSelNum) {
			case 1:
			    outfitNumName = "OutfitDef";
				outfitBttnDef.GetComponent<Image>().overrideSprite = null;
				break;
			case 2:
				outfitNumName = "OutfitA";
				outfitBttnA.GetComponent<Image>().overrideSprite = null;
				break;
			case 3:
				outfitNumName = "OutfitB";
				outfitBttnB.GetComponent<Image>().overrideSprite = null;
				break;
			case 4:
				outfitNumName = "OutfitC";
				outfitBttnC.GetComponent<Image>().overrideSprite = null;
				break;
			case 5:
				outfitNumName = "OutfitD";
				outfitBttnD.GetComponent<Image>().overrideSprite = null;
				break;
			case 6:
				outfitNumName = "OutfitE";
				outfitBttnE.GetComponent<Image>().overrideSprite = null;
				break;
			case 7:
				outfitNumName = "OutfitF";
				outfitBttnF.GetComponent<Image>().overrideSprite = null;
				break;
			}

		// Stored per hero so changeOutOutfitAnim can replay this preview on the portrait later,
		// including after switching to another hero and back.
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			currOutfitSelAnimNameArcher = heroNamePrefix + outfitNumName + "Prev";
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			currOutfitSelAnimNameWizard = heroNamePrefix + outfitNumName + "Prev";
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			currOutfitSelAnimNameKnigt = heroNamePrefix + outfitNumName + "Prev";
		}

		// _bttn must have an Animator with a state of exactly this name.
		_bttn.GetComponent<Animator>().Play(heroNamePrefix + outfitNumName + "Prev");

		Utils.DebugLog("animOutfit " + heroNamePrefix + outfitNumName);
	}

	/// <summary>
	/// Commits the pending choice to the current hero's WarcherGame field, then updates the
	/// portrait. With no matching hero nothing is stored, but the portrait still refreshes.
	/// </summary>
	public void changeOutfit(){
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			WarcherGame.currentOutfitArcher = outfitSelNum;
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			WarcherGame.currentOutfitWizard = outfitSelNum;
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			WarcherGame.currentOutfitKnight = outfitSelNum;
		}
		changeOutOutfitAnim();
    }

	/// <summary>
	/// The Animator is enabled and the override cleared first, so a lock sprite from an earlier
	/// hero doesn't stay on top of the animation. A locked wizard or knight then disables the
	/// Animator again so the static lock sprite holds. The archer has no lock check.
	/// </summary>
	public void changeOutOutfitAnim(){
		currOutfitSelImg.GetComponent<Animator>().enabled = true;
		currOutfitSelImg.overrideSprite = null;

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){            
            currOutfitSelImg.GetComponent<Animator>().Play(currOutfitSelAnimNameArcher);
        }else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			if(Unlockables.Instance.checkLockStatus("Wizard")){
				currOutfitSelImg.GetComponent<Animator>().Play(currOutfitSelAnimNameWizard);
			}else{
				currOutfitSelImg.GetComponent<Animator>().enabled = false;
				currOutfitSelImg.overrideSprite = wizardLockSprt;
            }
        }else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){			

			if(Unlockables.Instance.checkLockStatus("Knight")){
				currOutfitSelImg.GetComponent<Animator>().Play(currOutfitSelAnimNameKnigt);
			}else{
				currOutfitSelImg.GetComponent<Animator>().enabled = false;
				currOutfitSelImg.overrideSprite = kinaLockSprt;
            }
		}		
    }
}
