using UnityEngine;
using UnityEngine.UI;

// component added to the Daily Pack Button.
public class DailyButtonTimer : MonoBehaviour {

	/// <summary>
	/// Label on the Daily Pack Button.
	/// </summary>
	public Text buttonText;
	/// <summary>
	/// Public, so the value can be set in the Inspector.
	/// </summary>
	public float timer;
	private int minutes;
	private int seconds;
	private int hundredths;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
