using UnityEngine;

/// <summary>
/// The line from the last connected dot to the pointer. After a release it goes back to the dot.
/// </summary>
public class DraggingLine : MonoBehaviour {
	public bool isLerping;//true while the second point goes back to the first
	public float lerpSpeed = 5f;
	public Vector3 firstPoint;
	public Vector3 secondPoint;

	public void SetFirstPoint (Vector3 point) {
		firstPoint = point;
	}

	public void SetSecondPoint (Vector3 point) {
		secondPoint = point;
	}

	//move the second point towards the first one
	public void LerpToFirstPoint () {
		if (isLerping)
			secondPoint = Vector3.Lerp(secondPoint, firstPoint, lerpSpeed * Time.deltaTime);
	}

	//collapse the line
	public void Reset () {
		isLerping = false;
		firstPoint = secondPoint = Vector3.zero;
	}
}
