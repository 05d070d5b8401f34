// Stand-in for the Unity engine's player loop and scene loading, for the host that runs the game
// (example/, tests/): it registers scene builders, loads scenes and runs frames. No rendering.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();//scene builders by name
		public static string scene;//name of the loaded scene
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string sceneToLoad;
		static List<MonoBehaviour> waking;//components added while a scene is built, woken once it is complete
		static readonly List<KeyValuePair<Object, float>> destroying = new List<KeyValuePair<Object, float>>();
		static float time;

		/// <summary>
		/// Shape prefabs are assets: outside every scene, never found, started or unloaded.
		/// </summary>
		public static GameObject MakeAsset(GameObject prefab) {
			prefab.asset = true;
			return prefab;
		}

		/// <summary>
		/// One frame: a pending scene load, Start before a component's first Update, Update on
		/// active objects, then the destroys that are due. Pointer buttons last one frame.
		/// </summary>
		public static void Frame() {
			if (sceneToLoad != null) Load();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.inScene && go.activeInHierarchy) behaviours.AddRange(go.GetComponents<MonoBehaviour>());
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy) Call(b, "Update");
			time += Time.deltaTime;
			Input.mouseButtonDown = Input.mouseButtonUp = false;
			DestroyDue();
		}

		static void Load() {
			string name = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && !go.root.kept) go.Destroyed();
			scene = name;
			waking = new List<MonoBehaviour>();
			scenes[name]();
			List<MonoBehaviour> woken = waking;
			waking = null;
			foreach (MonoBehaviour b in woken) Call(b, "Awake");
			DestroyDue();
			Debug.Log("scene loaded: " + name);
		}

		internal static void Awaken(Component component) {
			MonoBehaviour b = component as MonoBehaviour;
			if (b == null) return;
			if (waking != null) waking.Add(b);
			else Call(b, "Awake");
		}

		internal static void Destroy(Object obj, float delay) {
			destroying.Add(new KeyValuePair<Object, float>(obj, time + delay));
		}

		static void DestroyDue() {
			foreach (KeyValuePair<Object, float> d in destroying.ToArray())
				if (d.Value <= time) { destroying.Remove(d); d.Key.Destroyed(); }
		}

		internal static void Quit() {
			foreach (GameObject go in objects.ToArray()) go.Destroyed();
			destroying.Clear();
			sceneToLoad = null;
		}

		//messages are found by name, private or public, as Unity does; an exception is logged
		static void Call(MonoBehaviour b, string message) {
			MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (method != null) method.Invoke(b, null);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}
}
