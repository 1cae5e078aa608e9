using UnityEngine;

/// <summary>
/// The seller visits every few hero levels: he flies in, opens the in-game shop and flies off
/// once it is closed. isFlying covers the whole visit, so LvLManager holds the boss warning
/// until he has gone.
/// </summary>
public class Seller : MonoBehaviour
{
	public static Seller seller;

	public bool isFlying;

	public int levelsBetweenVisits = 3;
	public float flyTime = 1.5f;

	int levelToShow;
	IngameShop ingShop;

	void Awake()
	{
		seller = this;
	}

	void Start()
	{
		ingShop = GameObject.FindWithTag("IngameShop").GetComponent<IngameShop>();
		resetLevelToShow();
	}

	/// <summary>
	/// Called on each hero level up.
	/// </summary>
	public void checkLevelToShow()
	{
		if(isFlying || LvLManager.currentLvL < levelToShow)
		{
			return;
		}
		levelToShow = LvLManager.currentLvL + levelsBetweenVisits;
		isFlying = true;
		Invoke("arrive", flyTime);
	}

	void arrive()
	{
		ingShop.OpenIngameShop();
	}

	public void flyAway()
	{
		Invoke("endFlight", flyTime);
	}

	void endFlight()
	{
		isFlying = false;
	}

	/// <summary>
	/// The next visit comes levelsBetweenVisits hero levels after the current one.
	/// </summary>
	public void resetLevelToShow()
	{
		levelToShow = LvLManager.currentLvL + levelsBetweenVisits;
	}
}
