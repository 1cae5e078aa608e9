/*
 * Shows a full-screen fade by enabling its canvas and playing an Animator state. It also loads the
 * Level scene asynchronously after preparing the next level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ScreenFade : MonoBehaviour {
	public static ScreenFade screenFade;
	public Canvas                   screenFadeCanvas;
	public Canvas                   loadingCanvas;

	void Awake()
	{
		screenFade = this;
	}

	void Start () {
		screenFadeCanvas.enabled = false;
		loadingCanvas.enabled    = false;
	}

	public void playFadeIn()
	{
		screenFadeCanvas.enabled = true;
		GetComponent<Animator>().Play("ScreenFade");
	}

	public void playFadeOut()
	{
		screenFadeCanvas.enabled = true;
		GetComponent<Animator>().Play("ScreenFadeOut");
	}

	public void fadeEnd()
	{
		TestConfigLoader.isLoadingNextLevel = true;
		PauseManager.pauseMngr.prepareNextLevel();
	}
	
	public IEnumerator loadNextLevel()
	{
		// Runs before the load starts, so the next level is prepared first.
		fadeEnd();

		AsyncOperation async = SceneManager.LoadSceneAsync("Level");
		
		while (!async.isDone)
		{
			// Yields one frame per check until the Level scene finishes loading.
			yield return 0;
		}
	}

}
