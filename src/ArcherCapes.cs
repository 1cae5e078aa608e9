using UnityEngine;

/// <summary>
/// The archer's capes, one child each: cape id n is child n-1, and id 0 wears none. The worn cape
/// is drawn in front of the archer, or behind him during the soul strike, and follows his
/// getting-ready and game-over looks.
/// </summary>
public class ArcherCapes : MonoBehaviour
{
	public static ArcherCapes archerCapes;

	[Header("Sorting")]
	public int frontOrder = 1;
	public int backOrder = -1;

	int activeCape;

	void Awake()
	{
		archerCapes = this;
	}

	public void setActiveCape(int _id)
	{
		activeCape = _id;

		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(i + 1 == _id);
		}
	}

	public void sendToBack()
	{
		setSortingOrder(backOrder);
	}

	public void sendToFront()
	{
		setSortingOrder(frontOrder);
	}

	public void setCapeGameOver(int _type)
	{
		playCape("capeGameOver" + _type);
	}

	public void setCapeGettingReady(int _type)
	{
		playCape("capeGettingReady" + _type);
	}

	void setSortingOrder(int _order)
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = _order;
		}
	}

	/// <summary>
	/// Plays the look on the worn cape; with no cape there is nothing to play.
	/// </summary>
	void playCape(string _state)
	{
		if(activeCape <= 0 || activeCape > transform.childCount)
		{
			return;
		}

		transform.GetChild(activeCape - 1).GetComponent<Animator>().Play(_state);
	}
}
