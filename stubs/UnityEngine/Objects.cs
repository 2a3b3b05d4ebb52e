// Stand-in for the Unity engine: objects, components and the scene they live in.
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine {

	public class Object {

		public string name;
		bool destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			if (a is null || a.destroyed) return b is null || b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.components.Clear();
			foreach (var c in source.components) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Unlike Unity, which destroys at the end of the current frame, this stub marks the object
		/// destroyed and takes it out of the scene at once.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject go) {
				go.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(go);
			}
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {

		Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// This stub only adds the parent's position, unlike Unity, which also applies the parent's
		/// rotation and scale.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		/// <summary>
		/// This stub keeps localPosition, so the world position shifts; Unity's SetParent keeps the
		/// world position by default.
		/// </summary>
		public void SetParent(Transform p) => parent = p;
	}

	public class Camera : Behaviour { public Color backgroundColor; }

	public class Canvas : Behaviour { }

	public class Rigidbody2D : Component { public Vector2 velocity; }

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { public Vector2 size; }

	public class Collision2D { public GameObject gameObject; }

	public class AudioClip : Object { }

	// There is no sound here: each call prints what it would play.
	public class AudioSource : Behaviour {

		public void Play() => System.Console.WriteLine("sound: the music of " + gameObject.name + " plays");

		public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("sound: " + clip.name);

		public void Stop() => System.Console.WriteLine("sound: the music of " + gameObject.name + " stops");
	}
}
