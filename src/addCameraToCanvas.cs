/*
 * While enabled, it assigns the object named "Main Camera" as this canvas's world camera whenever
 * the scene at build index 0 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class addCameraToCanvas : MonoBehaviour {
	void Start () {
		// Applies the same rule to the scene that is already active, without waiting for a later
		// load event.
		OnLevelFinishedLoading(SceneManager.GetActiveScene(), LoadSceneMode.Single);
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}
	
	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}
	
	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		if (scene.buildIndex == 0)
		{
			GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		}
	}
}
