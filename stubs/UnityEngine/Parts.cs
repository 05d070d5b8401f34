// Stand-in for the Unity engine's parts that the game uses: input, camera, 2D picking, time,
// application, sprites, text, audio, canvas, saved prefs and logging. Nothing is drawn; what
// stands for a device (a sound played, a vibration) prints one line through Debug.Log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	//the pointer, fed by the host; the buttons last one frame
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButtonDown, mouseButtonUp;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseButtonDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseButtonUp;
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return ((Camera[])Object.FindObjectsOfType(typeof(Camera))).FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		//screen units are world units here
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		//with a zero direction only colliders under the point are hit
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			foreach (CircleCollider2D circle in Object.FindObjectsOfType(typeof(CircleCollider2D))) {
				Vector2 centre = circle.transform.position;
				float dx = origin.x - centre.x, dy = origin.y - centre.y;
				if (circle.enabled && dx * dx + dy * dy <= circle.radius * circle.radius)
					return new RaycastHit2D { collider = circle };
			}
			return new RaycastHit2D();
		}
	}

	//the host runs frames of a fixed length
	public static class Time {
		public static readonly float deltaTime = 0.125f;
	}

	public static class Application {
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d-standin");

		//settable here so that a test can point it elsewhere
		public static string persistentDataPath {
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; }
		}

		//loaded between frames, by the builder that the host registered under that name
		public static void LoadLevel(string name) {
			Engine.sceneToLoad = name;
		}

		//every object goes
		public static void Quit() {
			Engine.Quit();
		}
	}

	public class SpriteRenderer : Behaviour {
		public Color color;
	}

	public class TextMesh : Component {
		public string text;
	}

	//nothing is animated here
	public class Animator : Behaviour {
		public void SetTrigger(string name) {
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;

		public void Play() {
			Debug.Log("sound: " + clip.name);
		}
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
	}

	//saved as key=value lines in persistentDataPath
	public static class PlayerPrefs {
		static string FilePath() {
			return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		}

		static Dictionary<string, int> Read() {
			if (!File.Exists(FilePath())) return new Dictionary<string, int>();
			return File.ReadAllLines(FilePath()).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath(), prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Handheld {
		public static void Vibrate() {
			Debug.Log("vibrate");
		}
	}

	public sealed class DisallowMultipleComponent : Attribute {
	}

	public sealed class HideInInspector : Attribute {
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		float fill = 1f;

		//clamped to 0..1, as in Unity
		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}
}

namespace UnityEngine.EventSystems {
}

namespace UnityEngine.SceneManagement {
}
