// Stand-in for the Unity engine's objects: GameObject, its components and their hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual void Destroyed() {
			destroyed = true;
		}

		/// <summary>
		/// A copy of a GameObject with its children and components, in the loaded scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// In this stub, only a GameObject can be copied and the rotation is ignored. Unity
			// also clones a component and applies the rotation.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			return copy;
		}

		//destroyed at the end of the frame
		public static void Destroy(Object obj) {
			Engine.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			Engine.Destroy(obj, t);
		}

		/// <summary>
		/// In this stub, only a GameObject is accepted. Unity also takes a component and keeps its
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).root.kept = true;
		}

		/// <summary>
		/// The components of that type on active objects of the loaded scenes, in an array of that type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Component> found = new List<Component>();
			foreach (GameObject go in Engine.objects)
				if (go.inScene && go.activeInHierarchy) found.AddRange(go.GetComponents<Component>().Where(type.IsInstanceOfType));
			Object[] array = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < array.Length; i++) array[i] = found[i];
			return array;
		}

		static bool IsNull(Object obj) {
			return (object)obj == null || obj.destroyed;
		}

		//a destroyed object compares equal to null, as in Unity
		public static bool operator ==(Object x, Object y) {
			return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool asset, kept;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal GameObject root {
			get { return transform.parent == null ? this : transform.parent.gameObject.root; }
		}

		internal bool inScene {
			get { return !destroyed && !root.asset; }
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			return component;
		}

		void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			Engine.Awaken(component);
		}

		public T GetComponent<T>() {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// In this stub, only the flag is set: no OnEnable or OnDisable message is sent, unlike
		/// Unity.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		//active objects of the loaded scenes only
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(go => go.inScene && go.activeInHierarchy && go.name == name);
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			foreach (Component component in components)
				if (!(component is Transform)) copy.Attach(component.Clone());
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal override void Destroyed() {
			base.Destroyed();
			foreach (Component component in components) component.Destroyed();
			foreach (Transform child in transform.children) child.gameObject.Destroyed();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		//this object first, then its children
		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// In this stub, inactive children are searched too. Unity's GetComponentsInChildren skips
		/// them unless asked to include them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Transform : Component {
		internal Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		//the world position stays when the parent changes
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
			}
		}

		public Transform Find(string childName) {
			return children.FirstOrDefault(child => child.gameObject.name == childName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}
	}
}
