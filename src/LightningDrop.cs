/*
 * Snaps the object to height 4.3 on enable; KillOnAnimationEnd deactivates it.
 */
using UnityEngine;

public class LightningDrop : MonoBehaviour 
{
	void KillOnAnimationEnd()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		Vector2 _lightPos = ((Vector2)transform.position);
		_lightPos.y = 4.3f;
		transform.position = _lightPos;
	}
}
