/*
 * Moves the player sideways by device tilt and wraps it across the screen edges. Touching a
 * falling block ends the run: the script fires OnPlayerdeath and destroys itself. Each frame it
 * also gives 2 stars for every 10 seconds survived. Once per run it plays a record effect when the
 * elapsed time passes the stored high score divided by Count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PlayerController : MonoBehaviour {

	float screenhalfWidthInWorldUnits;
	public event System.Action OnPlayerdeath;
	public AudioClip boom;
    public AudioClip record;
	public GameObject partical;
	public GameObject text;
    public GameObject plus2;
    AudioSource ss;
	int star;
	float speed;
	float volum;
	int seconds;
	int counter = 1;
	bool recordPending = true;
	bool rewardArmed = true;

	// Use this for initialization
	void Start () {
		// Count restarts at 1 each run and rises with each 10-second reward; it is the divisor in
		// the record check.
		PlayerPrefs.SetInt ("Count",1);
        star = PlayerPrefs.GetInt("star");
        speed = PlayerPrefs.GetFloat("sp");
        volum= PlayerPrefs.GetFloat("vol");
		float halfPlayerWidth = transform.localScale.x / 2;
		// Half the player's width is added so wrapping happens only after the player has
		// completely left the view.
		screenhalfWidthInWorldUnits = Camera.main.aspect * Camera.main.orthographicSize+halfPlayerWidth;
		}

	void Update() {

		seconds = Convert.ToInt32 (Mathf.Round (Time.timeSinceLevelLoad));
		HighScoreAnimation ();
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene (1);
		}
		float inputX = Input.acceleration.x;
		// Tilt is scaled by the stored sensitivity sp; if sp was never saved it reads 0 and the
		// player stays still.
		float vell = inputX * speed;
		transform.Translate (Vector2.right*vell* Time.deltaTime);
		if (transform.position.x < -screenhalfWidthInWorldUnits)
			transform.position = new Vector2 (screenhalfWidthInWorldUnits , transform.position.y);

		if (transform.position.x > screenhalfWidthInWorldUnits)
			transform.position = new Vector2 (-screenhalfWidthInWorldUnits, transform.position.y);
	
	}

	void OnTriggerEnter2D(Collider2D triggerCollider) {
		if (triggerCollider.tag == "Falling Block") {
            if (PlayerPrefs.GetInt("vib") == 1)
            {
                Handheld.Vibrate();
            }
            if (PlayerPrefs.GetInt("vib") == 0) {
                print("Phussss");
            }
			if (PlayerPrefs.GetInt ("boom") == 1) {
				AudioSource.PlayClipAtPoint (boom, transform.position);
			}
			if (OnPlayerdeath != null) {
				OnPlayerdeath();
			}
			Destroy (gameObject);
		}
	}

	void HighScoreAnimation() {
		// rewardArmed lets the reward fire once per tenth second: at 10, 20, ... seconds the player
		// gets 2 stars, and rewardArmed is set again on the next non-multiple.
		if (seconds % 10 ==0   && seconds>0 && rewardArmed) {
            counter++;
            Instantiate (plus2);
			rewardArmed = false;
            star += 2;
            PlayerPrefs.SetInt("star", star);
            PlayerPrefs.SetInt ("Count", counter);
		}
		if (seconds % 10 != 0) {
            rewardArmed = true;
		}
		// Worked case with High 300: at 50 s Count becomes 6, so the bar is 300 / 6 = 50 and the
		// effect fires at 51 s. The bar must also be above 10, and recordPending allows only one
		// play per run.
		if (recordPending && Mathf.RoundToInt(Time.timeSinceLevelLoad) > (PlayerPrefs.GetInt ("High") /PlayerPrefs.GetInt ("Count")) && (PlayerPrefs.GetInt ("High")/ PlayerPrefs.GetInt ("Count")) > 10) { 
			if (PlayerPrefs.GetInt ("boom") == 1) {
                AudioSource.PlayClipAtPoint(record, text.transform.position);
            }
				
			Instantiate (partical);
			Instantiate (text);
			recordPending = false;
		}
        

	}
}
