using UnityEngine;
using UnityEngine.UI;

// Controls the ammount of coins. Keeps track of the how many coins are in the game, ik coins are added or removed.  CURRENCY in game.
public class GoldManager : MonoBehaviour {
	
	// static instance of the class
	public static GoldManager Instance = null;
	// coins in the game. the most important variable. keeps track of how many coins the player has and allows to update and save the value.
	public static int Gold;
	// how many gold did the player earn. only counts when new gold is added; its used in the achievements to track how many coins a player has earn in his career - era
	public static int goldEarnedTotal;
	// how many gold did the player spend. only when the player uses the shop and spends coins
	public int goldSpent;
	// text field that displays the amount of coins. 
	private Text text;

	void Start () {
		goldSpent = 0;
		// Pads to four digits, e.g. 42 shows as 0042.
		text.text = Utils.fillZerosLabel (Gold, 4) + Gold;	
	}

	void Awake(){
			Instance = this;
			// The Text must sit on the same GameObject; Start writes to it right away.
			text = GetComponent <Text> ();
	}

	void Update () {
	}
	// when call it will add gold and save it on the text
	public void addGold( int _amount ){
		// Earned total only grows here; removeGold leaves it unchanged.
		Gold += _amount;
		goldEarnedTotal += _amount;
		text.text = Utils.fillZerosLabel( Gold, 4 ) + Gold;
	}
	// when call it will remove gold and save it on the text
	public void removeGold( int _amount ){
		// No lower bound is checked, so Gold can go negative.
		Gold -= _amount;
		text.text = Utils.fillZerosLabel (Gold, 4) + Gold;
	}
	// cal toreturn the value of gold
	public int getGold(){
		return Gold;
	}
}
