using UnityEngine;

/// <summary>
/// A level of the levels table. IDs start at 1.
/// </summary>
public class TableLevel : MonoBehaviour {
	public static TableLevel selectedLevel;//the level that the player selected
	public int ID;

	public enum StarsNumber {
		ONE,
		TWO,
		THREE
	}
}
