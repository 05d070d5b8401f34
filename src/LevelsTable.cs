using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels scene's table: one level for each shape of the selected world, in order.
/// </summary>
public class LevelsTable : MonoBehaviour {
	public static List<TableLevel> tableLevels;//tableLevels[0] is level 1

	void Awake () {
		tableLevels = new List<TableLevel>();
		for (int i = 1; i <= World.selectedWorld.shapes.Length; i++) {
			TableLevel tableLevel = new GameObject("Level " + i).AddComponent<TableLevel>();
			tableLevel.transform.parent = transform;
			tableLevel.ID = i;
			tableLevels.Add(tableLevel);
		}
	}
}
