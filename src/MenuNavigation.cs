/*
 * Gives the current EventSystem its starting selection, defaultButton, when the object starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuNavigation : MonoBehaviour {

	public GameObject defaultButton;

	void Start () 
	{
		EventSystem.current.SetSelectedGameObject(defaultButton);
	}

	void Update () 
	{

	}
}
