using UnityEngine;

/// <summary>
/// The black input blocker of the game scene, hidden until it is shown.
/// </summary>
public class BlackArea : MonoBehaviour {
	static GameObject blackArea;//the one of the loaded game scene

	void Awake () {
		blackArea = gameObject;
		blackArea.SetActive(false);
	}

	public static void Show () {
		blackArea.SetActive(true);
	}
}
