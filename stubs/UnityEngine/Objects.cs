// A plain stand-in for the Unity engine: objects, components, the frame, time and input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Takes effect at the end of the frame; until then the object is still found.
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) {
				Engine.destroyed.Add(gameObject);
			}
		}

		// Copies the original's object with its children and components, as the last child of parent.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Component {
			GameObject copy = original.gameObject.Copy(parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)copy.components[original.gameObject.components.IndexOf(original)];
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// Deactivating stops the sounds on the object and under it, as Unity does.
		public void SetActive(bool value) {
			if (!value) {
				foreach (AudioSource source in GetComponentsInChildren<AudioSource>()) {
					source.Stop();
				}
			}
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default;
		}

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		// The object itself first, then its children depth-first in the order they were added; active objects only.
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				Collect(found);
			}
			return found.ToArray();
		}

		private void Collect<T>(List<T> found) {
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children.Where(child => child.gameObject.active)) {
				child.gameObject.Collect(found);
			}
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(component => component.Copy(copy)).ToList();
			copy.transform.SetParent(parent);
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		internal virtual Component Copy(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	// Positions and rotations are kept as world values: nothing in the game moves a parent.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		internal override Component Copy(GameObject owner) {
			Transform copy = (Transform)base.Copy(owner);
			copy.parent = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public static class Time {
		// The frame's length, set by the host.
		public static float deltaTime;
	}

	public enum KeyCode { P, Space, UpArrow, LeftArrow, RightArrow, LeftShift, RightShift }

	public static class Input {
		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		// For the host: the keys held in the coming frame, and whether they went down in it.
		public static void SetKeys(bool pressed, params KeyCode[] keys) {
			held = new HashSet<KeyCode>(keys);
			down = pressed ? held : new HashSet<KeyCode>();
		}
	}

	// For the host: runs one frame of the scene under root as Unity's player does.
	public static class Engine {
		internal static readonly List<GameObject> destroyed = new List<GameObject>();

		// input runs after the frame's Start calls and before its Update calls, as UI events do.
		public static void RunFrame(GameObject root, Action input = null) {
			MonoBehaviour[] scripts = root.GetComponentsInChildren<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts.Where(script => !script.started)) {
				script.started = true;
				Call(script, "Start");
			}
			input?.Invoke();
			foreach (MonoBehaviour script in scripts.Where(script => script.gameObject.activeInHierarchy)) {
				Call(script, "Update");
			}
			foreach (GameObject gameObject in destroyed) {
				gameObject.transform.SetParent(null);
			}
			destroyed.Clear();
		}

		private static void Call(MonoBehaviour script, string method) {
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
		}
	}
}
