/*
 * Singleton panel that can be shown, hidden, appended to or cleared as an on-screen debug text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugLogUI : MonoBehaviour {
	public static DebugLogUI Instance;
	public  Text textArea;
	public  GameObject panel;

	void Awake () {
		Instance = this;
	}

	void Start () {
	
	}

	void Update () {
	}

	public void showDebug(){
		panel.SetActive(true);
	}

	public void hideDebug(){
		panel.SetActive(false);
	}

	/// <summary>
	/// Each entry is preceded by a newline, so the text begins with an empty line.
	/// </summary>
	public void writeLog(string _text){
		if(!textArea)
			return;
		
		textArea.text += "\n";
		textArea.text += _text;
	}

	public void clearLog(){
		textArea.text = string.Empty;
	}
}
