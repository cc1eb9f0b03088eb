// A plain stand-in for the Unity engine, not Unity: a scene of live objects, components and
// coroutines, with only the members that src/ and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		static readonly List<Object> scene = new List<Object>();

		public string name { get; set; }

		/// <summary>
		/// A new GameObject named after the original with "(Clone)", at the original's position.
		/// </summary>
		public static Object Instantiate(Object original) {
			return Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);
		}

		/// <summary>
		/// The stand-in keeps no rotation, so rotation is not applied.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			return clone;
		}

		/// <summary>
		/// Takes the GameObject, its components and every object whose parent chain leads to it out
		/// of the scene at once.
		/// </summary>
		public static void Destroy(Object obj) {
			Transform root = ((GameObject)obj).transform;
			scene.RemoveAll(delegate (Object live) {
				GameObject owner = live as GameObject ?? ((Component)live).gameObject;
				for (Transform transform = owner.transform; transform != null; transform = transform.parent) {
					if (transform == root) {
						return true;
					}
				}
				return false;
			});
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return scene.OfType<T>().ToArray();
		}

		protected static void AddToScene(Object obj) {
			scene.Add(obj);
		}
	}

	public class GameObject : Object {
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			AddToScene(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			AddToScene(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	/// <summary>
	/// Position is the world position; moving a parent does not move its children.
	/// </summary>
	public class Transform : Component {
		public Vector3 position { get; set; }
		public Transform parent { get; set; }
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Routines that have yielded and not ended, for the host to resume.
		/// </summary>
		public readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs the routine at once up to its first yield and keeps it if it has not ended.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(routine);
			if (coroutine.Resume()) {
				coroutines.Add(coroutine);
			}
			return coroutine;
		}
	}

	public class Coroutine {
		public readonly IEnumerator routine;

		/// <summary>
		/// Seconds the host has let pass since the routine last yielded.
		/// </summary>
		public float waited;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
		}

		/// <summary>
		/// Runs the routine up to its next yield; false once it has ended.
		/// </summary>
		public bool Resume() {
			waited = 0;
			return routine.MoveNext();
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
