using UnityEngine;

/// <summary>
/// The arrow drawn on the archer's bow: shown while aiming, hidden once the arrow leaves or the
/// archer falls.
/// </summary>
public class ArrowsPos : MonoBehaviour
{
	public static ArrowsPos arPos;

	SpriteRenderer arrow;

	void Awake()
	{
		arPos = this;
		arrow = GetComponent<SpriteRenderer>();
	}

	void Start()
	{
		hideArrow();
	}

	public void hideArrow()
	{
		arrow.enabled = false;
	}

	public void setAtkPos()
	{
		arrow.enabled = true;
	}
}
