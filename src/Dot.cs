using UnityEngine;

/// <summary>
/// A dot of a shape. Its object is tagged "Dot", has a circle collider, an animator and a child
/// named "title" that shows the counter.
/// </summary>
public class Dot : MonoBehaviour {
	public int ID;//the id used by the lines

	//the shape that holds this dot (its parent)
	public Shape shape {
		get { return transform.parent.GetComponent<Shape>(); }
	}

	/// <summary>
	/// True when a line of the shape joins this dot and the given one.
	/// </summary>
	public bool AdjacentOf(Dot dot) {
		return Line.FindLine(ID, dot.ID, shape.GetComponentsInChildren<Line>()) != null;
	}
}
