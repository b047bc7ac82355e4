using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;//Must be added to load scenes with a loading bar
using UnityEngine.UI;

public class LoadRestartLevelAsync : MonoBehaviour {

	public GameObject loading;
	public Slider loadingBar;

	private AsyncOperation async;

	//Load next level
	public void LoadLevelsAsync(string level){
		//Show a loading panel just to let user know loading is in progress
		loading.SetActive(true); 
		StartCoroutine(LoadLevelWithBar (level));
	}

	//Load next level with a loading bar
	IEnumerator LoadLevelWithBar(string level){
		async = SceneManager.LoadSceneAsync (level);
		// progress tops out near 0.9 before activation, so the bar rarely shows full before the
		// scene changes.
		while(!async.isDone){
			loadingBar.value = async.progress;
			yield return null;
		}
	}

	//Restart same level
	public void RestartLevel(){
		loading.SetActive(true); 
		StartCoroutine(RestartLevelWithBar());
		// A missing key reads as 0, so the first restart stores 1.
		PlayerPrefs.SetInt ("NumberOfRestarts",(PlayerPrefs.GetInt ("NumberOfRestarts")+1));//Add 1 to number of restarts
	}

	//Restart same level with a loading bar
	IEnumerator RestartLevelWithBar(){
		async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
		while(!async.isDone){
			loadingBar.value = async.progress;
			yield return null;
		}
	}
}
