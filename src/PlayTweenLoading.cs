using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;
using UnityEngine.UI;

/// <summary>
/// Loads the MainMenu scene in the background and sets the loading bar from its progress.
/// </summary>
public class PlayTweenLoading : MonoBehaviour {



	public Slider loadingBar;
	// Use this for initialization
	void Start () {
		StartLoading ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void StartLoading() {
		
		StartCoroutine(Loading());
	}

	IEnumerator Loading () {
		var asyncOp = Application.LoadLevelAsync("MainMenu");//get it to load a new scene in the background 
		
		loadingBar.value = asyncOp.progress;
		while (!asyncOp.isDone) {
			yield return null;
			loadingBar.value = asyncOp.progress;
		}
		Debug.Log("Loading complete");
	}
}
