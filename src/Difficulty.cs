/*
 * Turns time since the level loaded into a 0 to 1 difficulty that reaches 1 after 70 seconds.
 */
using UnityEngine;

public class Difficulty {

	static float secondsToMaxDifficulty=70;

	public static float GetDifficultyPercent() {
		return Mathf.Clamp01 (Time.timeSinceLevelLoad / secondsToMaxDifficulty);
	}

}
