using UnityEngine;

/// <summary>
/// Counts the time used to complete the level.
/// </summary>
public class Timer : MonoBehaviour {
	public float timeInSeconds;//the time counted
	bool isRunning;

	void Update () {
		if (isRunning)
			timeInSeconds += Time.deltaTime;
	}

	//start counting from 0
	public void Reset () {
		timeInSeconds = 0;
		isRunning = true;
	}

	public void Stop () {
		isRunning = false;
	}
}
