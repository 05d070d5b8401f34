using UnityEngine;

/// <summary>
/// A line of a shape between two dots, that takes numberOfConnections connections.
/// </summary>
public class Line : MonoBehaviour {
	public int firstDotID;//id of the dot at one end
	public int secondDotID;//id of the dot at the other end
	public int numberOfConnections = 1;//how many times the line has to be connected
	[HideInInspector]
	public int currentConnection;//how many times it is connected now
	[HideInInspector]
	public bool reachedLimit;//true when it is connected numberOfConnections times

	/// <summary>
	/// The line that joins the two dots, in either order, or null.
	/// </summary>
	public static Line FindLine(int dot1ID, int dot2ID, Line[] lines) {
		foreach (Line line in lines) {
			if ((line.firstDotID == dot1ID && line.secondDotID == dot2ID) || (line.firstDotID == dot2ID && line.secondDotID == dot1ID))
				return line;
		}
		return null;
	}

	//the color of a line that is not connected yet, from the shape info
	public void SetInitialColor() {
		GetComponent<SpriteRenderer>().color = transform.parent.GetComponent<Shape>().initialLineColor;
	}

	//the color of the connection at that index, from the shape info
	public void SetConnectColor(int index) {
		GetComponent<SpriteRenderer>().color = transform.parent.GetComponent<Shape>().connectLineColors[index];
	}
}
