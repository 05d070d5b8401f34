using UnityEngine;

/// <summary>
/// The dialog that shows when the level is complete, with its stars.
/// </summary>
public class WinDialog : MonoBehaviour {
	public TableLevel.StarsNumber starsNumber;//the stars to show
	public GameObject[] stars;//the three stars of the dialog

	public void Show () {
		gameObject.SetActive(true);
		for (int i = 0; i < stars.Length; i++)
			stars[i].SetActive(i <= (int)starsNumber);
	}
}
