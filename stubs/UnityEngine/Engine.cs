// Stand-in for the Unity engine: the part a host drives, frames and contacts, and the scene's
// requests, UI and events. Collision detection is not rebuilt: the host says what touched what.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Call(MonoBehaviour b, string method, params object[] args) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

		// One frame: Awake for all, then Start, then Update, then each Rigidbody2D moves.
		public static void Frame(float seconds, bool tap = false) {
			Time.deltaTime = seconds;
			Input.tapped = tap;
			foreach (var b in Behaviours().Where(awoken.Add)) Call(b, "Awake");
			foreach (var b in Behaviours().Where(b => awoken.Contains(b) && started.Add(b))) Call(b, "Start");
			foreach (var b in Behaviours().Where(started.Contains)) Call(b, "Update");
			foreach (var body in objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
				body.transform.position += (Vector3)(body.velocity * seconds);
			Input.tapped = false;
		}

		// A trigger or a collision between two objects, delivered to the behaviours of both.
		public static void Contact(GameObject a, GameObject b, bool trigger) {
			if (!a.activeSelf || !b.activeSelf) return;
			Deliver(a, b, trigger);
			Deliver(b, a, trigger);
		}

		static void Deliver(GameObject to, GameObject other, bool trigger) {
			object arg = trigger ? other.GetComponent<Collider2D>() : new Collision2D { gameObject = other };
			foreach (var b in to.components.OfType<MonoBehaviour>().ToList())
				Call(b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", arg);
		}

		// Destroys every object of the scene, as the engine does before it loads another.
		public static void Unload() => objects.ToList().ForEach(Object.Destroy);
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {

		// The host loads the scene asked for after the frame.
		public static string sceneAsked;

		public static void LoadScene(string sceneName) => sceneAsked = sceneName;
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {

		UnityAction actions;

		public void AddListener(UnityAction call) => actions += call;
		public void Invoke() => actions?.Invoke();
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour { public string text; }

	public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}
