using UnityEngine;

public class GameScenes : MonoBehaviour {

	// storage of strings Main Menu, Ingame and Character Selection. they are used as reference in various situations.
	public static string MAIN_MENU_S = "MenuScene"; // if its not this name, change it to the correct name
	public static string INGAME_S = "Level";
	public static string CHAR_SEL_S = "CharacterSelection";
	public static string MARKET_S = "Market";
}
