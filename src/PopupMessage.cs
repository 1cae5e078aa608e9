using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game popups: the combo level-up popups, and the tower destroyed and hero defeated popups
/// that PauseManager takes down before the revive offer and the result screen.
/// </summary>
public class PopupMessage : MonoBehaviour
{
	public static PopupMessage popupMsg;

	public Image comboLvl2;
	public Image comboLvl3;
	public Image towerDestroyed;
	public Image heroDefeated;

	// Seconds a combo level-up popup stays up.
	public float popupTime = 1.5f;

	void Awake()
	{
		popupMsg = this;
	}

	void Start()
	{
		hideComboPopups();
	}

	/// <summary>
	/// Shows the popup of combo level 2 or 3 for popupTime seconds.
	/// </summary>
	public void showPopup(int _level)
	{
		hideComboPopups();
		if(_level == 2)
		{
			comboLvl2.gameObject.SetActive(true);
		}
		else if(_level == 3)
		{
			comboLvl3.gameObject.SetActive(true);
		}
		CancelInvoke("endPopup");
		Invoke("endPopup", popupTime);
	}

	/// <summary>
	/// Once the popup is down, the combo bar may level up again (ComboManager.showingFCmbText).
	/// </summary>
	void endPopup()
	{
		hideComboPopups();
		ComboManager.Instance.showingFCmbText = false;
	}

	void hideComboPopups()
	{
		comboLvl2.gameObject.SetActive(false);
		comboLvl3.gameObject.SetActive(false);
	}

	/// <summary>
	/// Takes down the "Protected" banner that LevelManager.showTowerProtText put up.
	/// </summary>
	public void hideTowerProtected()
	{
		LevelManager.Instance.bossEndTx.enabled = false;
	}
}
