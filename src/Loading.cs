/*
 * Exposes the scene's loading canvas through a static Instance; showLoading needs Start to have
 * cached the canvas first.
 */
using UnityEngine;

public class Loading : MonoBehaviour 
{
	public static Loading Instance;
	Canvas loadingCanvas;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		loadingCanvas = this.GetComponent<Canvas>();
	}

	public void showLoading()
	{
		loadingCanvas.enabled = true;
	}
}
