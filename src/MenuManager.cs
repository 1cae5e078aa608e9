using UnityEngine;

public class MenuManager : MonoBehaviour {
	/// <summary>
	/// Shared across scenes because it is static; nothing shown reads or writes it.
	/// </summary>
	public static string CurrentMenu = "MainMenu";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onBackPressed()
	{
		
	}

}
