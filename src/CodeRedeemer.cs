/*
 * Keeps the redeem canvas hidden from the scene's start, and hides it again when hideMenu is
 * called.
 */
using UnityEngine;

/// <summary>
/// The market's redeem-code menu.
/// </summary>
public class CodeRedeemer : MonoBehaviour {
	public static CodeRedeemer Instance;

	public Canvas redeemCanvas;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		redeemCanvas.enabled = false;
	}

	/// <summary>
	/// This class only disables the canvas, so showing the menu again must happen elsewhere.
	/// </summary>
	public void hideMenu()
	{
		redeemCanvas.enabled = false;
	}
}
