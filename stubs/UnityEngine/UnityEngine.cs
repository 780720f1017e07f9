// A plain stand-in for the Unity engine, not the engine: objects, components, maths and the few
// services that the game's scripts call, with only the members that they call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		/// <summary>The new object belongs to the active scene, as in Unity.</summary>
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			SceneManagement.SceneManager.GetActiveScene().objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			if (component is Transform newTransform) {
				// A RectTransform takes the Transform's place, as in Unity; add it before any child.
				if (transform != null) {
					components.Remove(transform);
					newTransform.parent = transform.parent;
					transform.parent = null;
				}
				transform = newTransform;
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Finds components on inactive objects too, unlike Unity, whose GetComponentInChildren
		/// without includeInactive skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		/// <summary>The object's own components first, then each child's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
		public Vector3 localEulerAngles;

		public Transform parent {
			get => parentTransform;
			// The child keeps its localPosition, so its world position moves with the new parent;
			// Unity's parent setter keeps the world position instead.
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			// Adds only the parent's position and ignores its rotation and scale, which Unity's
			// position applies.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
	}

	public struct Rect {
		public float width;
		public float height;
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {
	}

	/// <summary>Holds no pixels: a blank texture known by its name.</summary>
	public class Texture2D : Texture {
	}

	public static class Mathf {
		public static int Min(int a, int b) => Math.Min(a, b);
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BaseballCardGame")).FullName;
	}

	/// <summary>Integer preferences, kept in a file in Application.persistentDataPath by Save.</summary>
	public static class PlayerPrefs {
		static readonly string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static readonly Dictionary<string, int> values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		/// <summary>
		/// Takes effect at once and ignores fullscreen; Unity applies a new resolution when the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}
}
