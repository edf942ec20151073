// A stand-in for the Unity engine, not the engine: objects, components, transforms and the
// values they hold.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Keeps objects, components and transforms as plain lists and fields; position is a field
	/// apart from the parent, so moving a parent leaves its children in place, unlike Unity.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }

		/// <summary>Clones a GameObject: copies of its components, fields copied, its own Transform.</summary>
		public static Object Instantiate (Object original) {
			// Only a GameObject can be cloned here, and its children are not, unlike Unity, which
			// clones the whole hierarchy.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip (1)) {
				Component clone = component.Copy ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			copy.SetActive (source.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform => (Transform)components [0];

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			// Awake waits for the next Engine.Frame here, while Unity calls it during AddComponent
			// on an active object.
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>The first active object of that name, or null.</summary>
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name {
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Translate (float x, float y, float z) {
			position = new Vector3 (position.x + x, position.y + y, position.z + z);
		}
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Material {
		public Color color = new Color (1, 1, 1, 1);
	}

	/// <summary>Hit-tested as a circle of radius round its transform.</summary>
	public class Collider2D : Component {
		public float radius = 0.5f;
	}

	public struct Vector2 {
		public float x;
		public float y;

		public static Vector2 zero => new Vector2 (0, 0);

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (float)System.Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static int Abs (int value) {
			return System.Math.Abs (value);
		}
	}

	[System.AttributeUsage (System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute {
	}
}
