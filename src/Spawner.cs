/*
 * Shows a random tip and keeps the game paused until the first tap. After that it keeps spawning
 * falling blocks just above the screen at random x, size and tilt, and spawns them faster as
 * Difficulty rises.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spawner : MonoBehaviour {

	public GameObject FallingBlockPrefab;
	public Vector2 secondbetweenspawnMInMax;
	float nextSpawnTime;
	public float SpawnAngleMax;
	public Vector2 spawnSizeMinMax;
	public Text tips;
	public GameObject tap;
	Vector2 screenHalfSizeWorldUnit;
	string tip1 = "Change player sensitivity through settings.";
	string tip2 = "To avoid ads buy pro version through store.";
	string tip3= "Unlock rocket models to earn achivement";

    void Start () {
		// Time stays frozen until a press of mouse button 0 in Update sets timeScale back to 1.
		Time.timeScale = 0;
		screenHalfSizeWorldUnit = new Vector2 (Camera.main.aspect * Camera.main.orthographicSize, Camera.main.orthographicSize);
		int tip = UnityEngine.Random.Range (1, 4);

		switch (tip) {
		case 1:
			tips.text = tip1;
			break;
		case 2:
			tips.text = tip2;
			break;
		case 3:
			tips.text = tip3;
			break;
		}
	
	}


	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Time.timeScale = 1;
			tap.SetActive (false);
		}
		if (Time.time > nextSpawnTime) {
			// The delay goes from the y value at the start to the x value at full difficulty; with
			// (0.3, 1) at 35 s (difficulty 0.5) it is 0.65 s.
			float spawnDelay = Mathf.Lerp (secondbetweenspawnMInMax.y, secondbetweenspawnMInMax.x, Difficulty.GetDifficultyPercent ());
			nextSpawnTime = Time.time + spawnDelay;

			float SpawnAngle=UnityEngine.Random.Range(-SpawnAngleMax,SpawnAngleMax);
			float SpawnSize=UnityEngine.Random.Range(spawnSizeMinMax.x,spawnSizeMinMax.y);
			// Adding the block size to the top edge places each block just out of view above the
			// screen.
			Vector2 spawnPosition = new Vector2 (UnityEngine.Random.Range(-screenHalfSizeWorldUnit.x,screenHalfSizeWorldUnit.x),screenHalfSizeWorldUnit.y+SpawnSize);

			GameObject spawnedgameobject=Instantiate (FallingBlockPrefab, spawnPosition, Quaternion.Euler (Vector3.forward * SpawnAngle));
			spawnedgameobject.transform.localScale = Vector2.one * SpawnSize;
		}


	}
}
