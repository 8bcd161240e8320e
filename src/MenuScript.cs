/*
 * Drives the main menu. It shows the stored stars and high score, and keeps the sound, vibration,
 * volume and sensitivity controls in step with PlayerPrefs. It also opens and closes the settings
 * and store panels and loads the game scene. Settings live only in PlayerPrefs, which
 * PlayerController reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;

public class MenuScript : MonoBehaviour {

	public Text score;
	public Text Star;
	public Slider volume;
	public Slider sensitivity;
	public Toggle sound;
	public Toggle vbibration;
	public GameObject settingsScreen;
	public GameObject marketscreen;
	public AudioSource audio;

	float sp;
	float vol;
	// Use this for initialization
	void Start () {
		volume.value = PlayerPrefs.GetFloat ("vol");
		// Only stored values 1 and 0 change a toggle; any other value leaves it as set in the
		// scene.
		if (PlayerPrefs.GetInt ("boom") == 1) {
			sound.isOn = true;
		}
		if (PlayerPrefs.GetInt ("boom") == 0) {
			sound.isOn = false;
		}
		if (PlayerPrefs.GetInt ("vib") == 1) {
			vbibration.isOn = true;
		}
		if (PlayerPrefs.GetInt ("vib") == 0) {
			vbibration.isOn = false;
		}


	}
	
	// Update is called once per frame
	void Update () {
		// The stored value is copied back every frame, so a moved slider keeps its value only
		// after submitsound or submitsenc has saved it.
		volume.value = PlayerPrefs.GetFloat ("vol");
		audio.volume = volume.value;

		sensitivity.value = PlayerPrefs.GetFloat ("sp");
		Star.text = (PlayerPrefs.GetInt("star")).ToString();
		score.text = (PlayerPrefs.GetInt("High")).ToString();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	public void tooglesound() {
		if (sound.isOn) {
			PlayerPrefs.SetInt ("boom", 1);
		}
		if (sound.isOn == false){
			PlayerPrefs.SetInt ("boom", 0);
		}
	}
	public void tooglevibration() {
		if (vbibration.isOn) {
			PlayerPrefs.SetInt ("vib",1);
		}
		if (vbibration.isOn == false) {
			PlayerPrefs.SetInt ("vib",0);
		}
	}

		public void submitsound() {
		PlayerPrefs.SetFloat ("vol",volume.value);
return;
	}
	public void submitsenc() {
		PlayerPrefs.SetFloat ("sp", sensitivity.value);
	}
	public void loadGame() {
		// Build index 2; Escape in PlayerController returns to index 1.
		SceneManager.LoadScene (2);
	}
	public void settings() {
		settingsScreen.SetActive (true);
	}

	public void market() {
		marketscreen.SetActive (true);
	}
	public void back() {
		settingsScreen.SetActive (false);
	}
	public void mback() {
		marketscreen.SetActive (false);
	}

	public void fb() {
		Application.OpenURL ("fb://page/000000000000000");
	}
	public void KT_apps() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=BRADATIA&hl=en");
	}
}
