/*
 * Moves a spawned block straight down at a speed scaled by Difficulty, and destroys it once it has
 * fully dropped out of the camera view.
 */
using UnityEngine;

public class FallingBlock : MonoBehaviour {

	public Vector2 speedMinMax;
	float speed=7;
	float visibleHeightTreshold;

	void Start () {

		speed = Mathf.Lerp (speedMinMax.x,speedMinMax.y, Difficulty.GetDifficultyPercent ()); 
		// The bottom screen edge minus one block height, so the block is out of sight before it is
		// destroyed.
		visibleHeightTreshold = -Camera.main.orthographicSize - transform.localScale.y;

	}
	void Update () {
		transform.Translate (Vector3.down * speed * Time.deltaTime, Space.World);
		if (transform.position.y < visibleHeightTreshold) {
			Destroy (gameObject);
		}
	}
}
