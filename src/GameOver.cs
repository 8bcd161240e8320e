using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Game over: keeps the best score under "High", shows the score and calls for an ad when the
/// rocket dies.
/// </summary>
public class GameOver : MonoBehaviour {

	public GameObject gameOverScreen;
	public Text score;
	bool gameOver;

	void Start () {
		// modelselection spawns the rocket in its own Start, which runs before this one.
		FindObjectOfType<PlayerController> ().OnPlayerdeath += OnGameOver;
	}

	void Update () {
		// The rocket that handled Escape is gone once the game is over.
		if (gameOver && Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene (1);
		}
	}

	void OnGameOver () {
		// Whole seconds times Count: the score that HighScoreAnimation measures against High.
		int points = Mathf.RoundToInt (Time.timeSinceLevelLoad) * PlayerPrefs.GetInt ("Count");
		if (points > PlayerPrefs.GetInt ("High")) {
			PlayerPrefs.SetInt ("High", points);
		}
		gameOverScreen.SetActive (true);
		score.text = points.ToString ();
		gameOver = true;
		Admanager.Instance.AdCallingFuntion ();
	}
}
