using UnityEngine;

/// <summary>
/// Spawns the player's chosen rocket; models[0] is model 1.
/// </summary>
public class modelselection : MonoBehaviour {

	public GameObject[] models;
	void Start () {
		
        // Relies on Model being 1 to 7.
        Instantiate(models[PlayerPrefs.GetInt("Model") - 1]);
        
	}
}
