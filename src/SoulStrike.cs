using UnityEngine;

/// <summary>
/// Soul strike state of the run. The statics last across levels; ssUsedTotal is shown on the
/// result screen and weighs in the soul points.
/// </summary>
public class SoulStrike : MonoBehaviour
{
	public static SoulStrike soulStrk;

	public static bool haveSoulStrike;
	public static int ssUsedTotal;
	public static bool ssTutoUsed;

	void Awake()
	{
		soulStrk = this;
	}

	/// <summary>
	/// Clears the run's count of soul strikes used.
	/// </summary>
	public void resetCount()
	{
		ssUsedTotal = 0;
	}
}
