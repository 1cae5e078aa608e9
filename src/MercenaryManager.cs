using UnityEngine;

/// <summary>
/// The mercenary popup. While it is up the pause button is hidden; back closes it and the back
/// system pops its MERCENARYS entry.
/// </summary>
public class MercenaryManager : MonoBehaviour
{
	public static MercenaryManager Instance;

	public bool isPopupActive;

	public Canvas popupCanvas;

	void Awake()
	{
		Instance = this;
	}

	public void closePopup()
	{
		popupCanvas.enabled = false;
		isPopupActive = false;
	}
}
