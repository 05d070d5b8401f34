using UnityEngine;

/// <summary>
/// The root of a shape prefab; its dots and lines are its children.
/// </summary>
public class Shape : MonoBehaviour {
	public bool useNumbers = true;//show the counter on the dots, or "S"
	public int counter;//the counter shown on the last connected dot
	public float threeStarsTimePeriod;//seconds, three stars at or under it
	public float twoStarsTimePeriod;//seconds, two stars at or under it
	public Color initialLineColor;//color of a line that is not connected
	public Color[] connectLineColors;//color of a line after each connection
}
