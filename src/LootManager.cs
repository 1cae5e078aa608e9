using UnityEngine;

// loot manager keeps track of different skills which an user can rquest. if we want to claim them, the skills must be activated
public class LootManager : MonoBehaviour {

	// static instance of the component
	public static LootManager Instance;
	// modifier that doubles score points
	public int modifierScore;
	// modifier that doubles the xp gains
	public int modifierXp;
	// modifier that doubles the score gained by using `comobos; a combo is how many successive bugs a player kills without missing a single bug
	public int modifierCombo;

	void Awake(){
			Instance = this;
	}

	void Update () {
	
	}
}
