using UnityEngine;

/// <summary>
/// A world of levels: level n plays the shape prefab shapes[n - 1].
/// </summary>
public class World : MonoBehaviour {
	public static World selectedWorld;//the world that the player selected
	public int ID;
	public string title;
	public GameObject[] shapes;//the shape prefabs of the levels
}
