using UnityEngine;

/// <summary>
/// Cipfried. continueWaveAfterRevice marks that the wave goes on after the hero's revive;
/// PauseManager.resetLevel clears it.
/// </summary>
public class Cipfried : MonoBehaviour
{
	public static Cipfried cipfried;

	public bool continueWaveAfterRevice;

	void Awake()
	{
		cipfried = this;
	}
}
