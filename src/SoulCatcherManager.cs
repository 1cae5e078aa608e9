using UnityEngine;

/// <summary>
/// Soul catcher orbs around the hero and the souls they caught. Both are static, so they carry
/// over into the next level until PauseManager.resetLevel clears them.
/// </summary>
public class SoulCatcherManager : MonoBehaviour
{
	public static SoulCatcherManager Instance;

	public GameObject[] orbs;

	static int soulsCatched;
	static int activeOrbs;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		setActiveOrbs(activeOrbs);
	}

	/// <summary>
	/// Shows the first _num orbs and hides the rest.
	/// </summary>
	public void setActiveOrbs(int _num)
	{
		activeOrbs = _num;
		for(int i = 0; i < orbs.Length; i++)
		{
			orbs[i].SetActive(i < _num);
		}
	}

	/// <summary>
	/// An enemy touched by an orb gives up its soul.
	/// </summary>
	public void catchSoul()
	{
		soulsCatched++;
	}

	public int getSoulCatched()
	{
		return soulsCatched;
	}

	public void resetCount()
	{
		soulsCatched = 0;
	}
}
