using UnityEngine;

/// <summary>
/// The seller's shop inside a level (the object tagged IngameShop). The upgrade tiers and levels
/// are static and last the whole run; PauseManager.resetLevel sets them back.
/// </summary>
public class IngameShop : MonoBehaviour
{
	public static bool tier1Max = false;
	public static bool tier2Max = false;
	public static bool tier3Max = false;
	public static bool tier4Max = false;

	public static int currentUpgradeLevel_1 = 1;
	public static int currentUpgradeLevel_2 = 1;
	public static int currentUpgradeLevel_3 = 1;
	public static int currentUpgradeLevel_4 = 1;

	// Read by Advance, ComboManager and PauseBtn: enemies, combo drain and pause wait while open.
	public bool isShopOpen;

	public Canvas shopCanvas;

	void Start()
	{
		shopCanvas.enabled = false;
	}

	/// <summary>
	/// Opened by the seller when he arrives. Pushes SHOP so the back key closes it.
	/// </summary>
	public void OpenIngameShop()
	{
		isShopOpen = true;
		shopCanvas.enabled = true;
		LevelManager.Instance.setCurrentMenu(LevelManager.SHOP_MENU);
		IngameBackSys.Instance.addMenu(IngameBackSys.SHOP);
	}

	/// <summary>
	/// The back system pops its SHOP entry itself after this call. The seller flies off.
	/// </summary>
	public void CloseIngameShop()
	{
		isShopOpen = false;
		shopCanvas.enabled = false;
		LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);
		Seller.seller.flyAway();
	}
}
