// A stand-in for the Unity engine, not the engine: scripts, coroutines, input, 2D hit tests,
// level loading and the frame loop that the host runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;

		/// <summary>Finds the IEnumerator method by name and runs it at once up to its first yield.</summary>
		public void StartCoroutine (string methodName) {
			if (!gameObject.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return;
			}
			Engine.Step (new Engine.Coroutine { owner = this, routine = (IEnumerator)Send (methodName) });
		}

		/// <summary>Calls a message, the script's method of that name, when it has one.</summary>
		internal object Send (string message) {
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke (this, null);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform => collider.transform;

		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		/// <summary>Only a zero direction is modelled: the active collider that contains origin.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
				Collider2D collider = o.GetComponent<Collider2D> ();
				if (collider != null && Vector2.Distance (origin, collider.transform.position) <= collider.radius) {
					return new RaycastHit2D { collider = collider };
				}
			}
			return new RaycastHit2D ();
		}
	}

	public class Camera {
		public static Camera main { get; } = new Camera ();

		/// <summary>Screen and world are one to one.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return position;
		}
	}

	public static class Input {
		internal static int buttonDown = -1;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown (int button) {
			return buttonDown == button;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine (message);
		}
	}

	public static class Application {
		internal static int levelToLoad = -1;
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (int index) {
			levelToLoad = index;
		}
	}

	/// <summary>The engine's frame loop, run by the host.</summary>
	public static class Engine {
		internal class Coroutine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int frame;
			public float wakeTime;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static int frame;
		static float time;
		static int buttonPressed = -1;
		static Vector3 pressPosition;

		/// <summary>Presses a mouse button at a screen position for the next frame.</summary>
		public static void Press (int button, Vector3 position) {
			buttonPressed = button;
			pressPosition = position;
		}

		/// <summary>Destroys every object of the current level and makes level the loaded one, for the host to build.</summary>
		public static void Clear (int level) {
			objects.Clear ();
			coroutines.Clear ();
			Application.loadedLevel = level;
		}

		public static void Run (float seconds) {
			for (int i = 0; i < System.Math.Round (seconds * 60); i++) {
				Frame ();
			}
		}

		public static void Frame () {
			frame++;
			time = frame / 60f;
			Input.buttonDown = buttonPressed;
			Input.mousePosition = pressPosition;
			buttonPressed = -1;

			foreach (MonoBehaviour script in Scripts ().Where (s => !s.awoken)) {
				script.awoken = true;
				script.Send ("Awake");
			}
			foreach (MonoBehaviour script in Scripts ().Where (s => s.awoken && !s.started)) {
				script.started = true;
				script.Send ("Start");
			}
			if (Input.GetMouseButtonDown (0)) {
				RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
				if (hit) {
					foreach (MonoBehaviour script in hit.collider.gameObject.components.OfType<MonoBehaviour> ().ToArray ()) {
						script.Send ("OnMouseDown");
					}
				}
			}
			foreach (MonoBehaviour script in Scripts ().Where (s => s.started)) {
				script.Send ("Update");
			}
			foreach (Coroutine coroutine in coroutines.ToArray ()) {
				object waiting = coroutine.routine.Current;
				if (!coroutine.owner.gameObject.activeInHierarchy) {
					coroutines.Remove (coroutine);
				} else if (waiting is WaitForSeconds ? time >= coroutine.wakeTime : waiting is WaitForEndOfFrame || coroutine.frame < frame) {
					coroutines.Remove (coroutine);
					Step (coroutine);
				}
			}

			if (Application.levelToLoad >= 0) {
				Clear (Application.levelToLoad);
				Application.levelToLoad = -1;
			}
		}

		/// <summary>Runs a coroutine to its next yield and keeps it while it has more to run.</summary>
		internal static void Step (Coroutine coroutine) {
			if (coroutine.routine.MoveNext ()) {
				coroutine.frame = frame;
				coroutine.wakeTime = time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
				coroutines.Add (coroutine);
			}
		}

		/// <summary>The scripts of active objects in the order the objects were created, checked as they come.</summary>
		static IEnumerable<MonoBehaviour> Scripts () {
			return objects.ToArray ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ().ToArray ());
		}
	}
}
