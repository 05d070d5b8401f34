using UnityEngine;

/// <summary>
/// Base of a component that has one live object in the loaded scenes: instance gives it, found in
/// the scenes on first use.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T liveInstance;//the object found, until it is destroyed

	public static T instance {
		get {
			//find it on first use, or again once it was destroyed
			if (liveInstance == null) {
				T[] found = FindObjectsOfType(typeof(T)) as T[];
				if (found.Length > 0)
					liveInstance = found[0];
			}
			return liveInstance;
		}
	}
}
