/*
 * Waits one second of scaled time after this scene starts, then loads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class scenemanager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (loadMenu ());
	}
	IEnumerator loadMenu() {
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene (1);
	}
}
