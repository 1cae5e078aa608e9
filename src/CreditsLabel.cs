/*
 * On the first LateUpdate, replaces this Text with the string Credits returns for identifier,
 * unless identifier or that result is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsLabel : MonoBehaviour {
	public string identifier;
	private bool setted = false;

	void LateUpdate(){
		if(!setted){
			setText();			
			setted = true;
		}
	}

	public void setText(){		
		if(identifier == null)
			return;

		string newText = Credits.Instance.setLabelText(identifier);
		if(newText != null){
			GetComponent<Text>().text = newText;
		}
	}
}
