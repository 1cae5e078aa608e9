using UnityEngine;

/// <summary>
/// Shows or hides the on-screen move and shoot buttons (the screen buttons setting). Hidden
/// buttons still answer touches where they stand. The pause and soul strike buttons stay as they
/// are: PauseBtn sets its own visibility every frame, and the soul strike button shows when a
/// strike is ready in either control type.
/// </summary>
public class ButtonControl : MonoBehaviour
{
	public static ButtonControl Instance;

	static string[] controlNames = {
		"guiCtrlArUp", "guiCtrlArDown",
		"guiBows", "guiBows1", "guiBows2", "guiBows3", "guiBows4", "guiBows5"
	};

	void Awake()
	{
		Instance = this;
	}

	public void activateButtonControl(bool _active)
	{
		foreach(string _name in controlNames)
		{
			GameObject _control = GameObject.Find(_name);
			if(_control)
			{
				_control.GetComponent<GUITexture>().enabled = _active;
			}
		}
	}
}
