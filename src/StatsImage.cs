/*
 * Sets one shared stats image to the selected hero's sprite; CharacterSelection calls changeStats
 * after each hero selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsImage : MonoBehaviour {

	public static StatsImage Instance;

	public Image currentStatsImg;

	public Sprite archerStatsImg;
	public Sprite wizardStatsImg;
	public Sprite kinaStatsImg;

	void Awake () {
		Instance = this;      
    }

	/// <summary>
	/// If characterSelected matches none of the three heroes, the previous sprite stays in place.
	/// </summary>
	public void changeStats(){
		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			currentStatsImg.overrideSprite = archerStatsImg;
        }else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			currentStatsImg.overrideSprite = wizardStatsImg;
        }else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			currentStatsImg.overrideSprite = kinaStatsImg;
		}
    }
}
