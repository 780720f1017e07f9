// A plain stand-in for the Unity engine, not the engine: MonoBehaviour, coroutines, the frame
// loop, scenes, UI text and analytics, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(routine);
			coroutine.Step();
			if (!coroutine.done) {
				Engine.coroutines.Add(coroutine);
			}
			return coroutine;
		}

		internal void SendMessage(string methodName) {
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
		}
	}

	public class Coroutine {
		readonly IEnumerator routine;
		Coroutine waitingFor;
		internal bool done;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
		}

		/// <summary>Resumes the routine unless it waits for a coroutine that has not ended.</summary>
		internal void Step() {
			if (waitingFor != null && !waitingFor.done) {
				return;
			}
			done = !routine.MoveNext();
			waitingFor = done ? null : routine.Current as Coroutine;
		}
	}

	/// <summary>The engine's frame loop, which Unity runs by itself.</summary>
	public static class Engine {
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// One frame: Awake once, then Start once, then Update for the enabled behaviours of every
		/// active object, then the coroutines that were running when the frame began.
		/// </summary>
		public static void RunFrame() {
			List<Coroutine> running = new List<Coroutine>(coroutines);
			List<MonoBehaviour> behaviours = SceneManagement.SceneManager.GetActiveScene().objects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).Where(behaviour => behaviour.enabled).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.awoken)) {
				behaviour.awoken = true;
				behaviour.SendMessage("Awake");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started)) {
				behaviour.started = true;
				behaviour.SendMessage("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				behaviour.SendMessage("Update");
			}
			foreach (Coroutine coroutine in running) {
				coroutine.Step();
				if (coroutine.done) {
					coroutines.Remove(coroutine);
				}
			}
		}

		/// <summary>Runs frames until the condition holds; fails after a thousand frames.</summary>
		public static void RunUntil(Func<bool> condition) {
			for (int frame = 0; !condition(); ++frame) {
				if (frame == 1000) {
					throw new TimeoutException("The condition did not hold after 1000 frames.");
				}
				RunFrame();
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public class Scene {
		public string name;
		internal readonly List<GameObject> objects = new List<GameObject>();
	}

	public static class SceneManager {
		static Scene activeScene = new Scene { name = string.Empty };

		public static Scene GetActiveScene() => activeScene;

		/// <summary>Makes a new, empty scene of that name active; the old scene's objects are dropped.</summary>
		public static void LoadScene(string sceneName) {
			activeScene = new Scene { name = sceneName };
			Engine.coroutines.Clear();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = string.Empty;
		public bool resizeTextForBestFit;
	}
}

namespace UnityEngine.Analytics {
	public enum AnalyticsResult {
		Ok
	}

	public static class Analytics {
		/// <summary>Writes the event and its parameters to the console.</summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
			return AnalyticsResult.Ok;
		}
	}
}
