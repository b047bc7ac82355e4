// STAND-IN for the Unity engine, which can't run here: Object, GameObject, Component and Behaviour,
// with the scene's hierarchy, active state and the lifecycle messages Awake and OnEnable. Only the
// members that the scripts, the example and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		// False when null or destroyed, as Unity's own objects test.
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		// Removes the object and its children from the scene.
		public static void Destroy (GameObject obj)
		{
			foreach (GameObject each in obj.Subtree ().ToArray ()) {
				each.destroyed = true;
				GameObject.scene.Remove (each);
			}
			obj.transform.SetParent (null);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();	// every object, in creation order

		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			scene.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		// Becoming active in the hierarchy wakes every script below that is now active: Awake the
		// first time, then OnEnable each time.
		public void SetActive (bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy) {
				foreach (GameObject each in Subtree ().Where (o => o.activeInHierarchy).ToArray ()) {
					foreach (MonoBehaviour script in each.components.OfType<MonoBehaviour> ().ToArray ()) {
						script.Wake ();
					}
				}
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (activeInHierarchy) {
				(component as MonoBehaviour)?.Wake ();
			}
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Active objects only, as in Unity.
		public static GameObject Find (string name)
		{
			return scene.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		// Calls the method, private too, on each script of the object that declares it.
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				script.Call (methodName, value);
			}
		}

		internal IEnumerable<GameObject> Subtree ()
		{
			yield return this;
			for (int i = 0; i < transform.childCount; i++) {
				foreach (GameObject each in transform.GetChild (i).gameObject.Subtree ()) {
					yield return each;
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
