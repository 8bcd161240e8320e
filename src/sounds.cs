using UnityEngine.UI;
using UnityEngine;


public class sounds : MonoBehaviour {

	public AudioSource source;
	float volume;
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		// Volume is read once; changes saved while this object lives do not take effect until it
		// is recreated.
		volume=PlayerPrefs.GetFloat ("vol");

    }
	
	// Update is called once per frame
	void Update () {
		source.volume = volume;
	}
}
