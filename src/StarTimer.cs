/*
 * After reset, drains two star images over time, emptying the third star first and then the
 * second; updating stops once the second star is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarTimer : MonoBehaviour {

	public Image star2;
	public Image star3;

	public bool shouldStart;
	public float star2Time;
	public float star3Time;
	public bool isFirstStarCut;

	public void reset(float threeStarsTime, float twoStarsTime) {
		star3Time = threeStarsTime;
		star2Time = twoStarsTime;
		isFirstStarCut = false;
		star2.fillAmount = 1f;
		star3.fillAmount = 1f;
		shouldStart = true;
	}

	void Update () {
		if (shouldStart) {
			if (!isFirstStarCut) {
				isFirstStarCut = cutStar(star3, star3Time);
			} else {
				shouldStart = !cutStar(star2, star2Time);
			}
		}
	}

	bool cutStar(Image star, float waitTime) {
		// Drains 1/(waitTime+1) of the fill per second, so a waitTime of 9 empties a full star in
		// about 10 seconds.
		star.fillAmount -= (1f / (waitTime + 1f)) * Time.deltaTime;

		return star.fillAmount == 0f;
	}
}
