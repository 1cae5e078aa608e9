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
		// Translate moves the camera in its own local space, by one unit on each axis per call.
		Camera.main.transform.Translate(1,1,1);
	}
}
