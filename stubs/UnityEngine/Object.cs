// Stand-in for the Unity engine: objects, components and the scene's searches, in memory.
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// Destroys at once, with all below it; coroutines on it stop as on an inactive object.
		public static void Destroy (Object obj) {
			GameObject g = (GameObject)obj;
			foreach (Transform child in g.transform.children.ToArray ())
				Destroy (child.gameObject);
			g.SetActive (false);
			GameObject.scene.Remove (g);
		}

		public static T FindObjectOfType<T> () where T : Object {
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return FindObjectsOfType (typeof (T)).Cast<T> ().ToArray ();
		}

		public static Object[] FindObjectsOfType (Type type) {
			return GameObject.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal List<Component> components = new List<Component> ();

		public Transform transform { get; }
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name) {
			this.name = name;
			scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value) {
			// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour)
				MonoBehaviour.notStarted.Add (behaviour);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		// This object and all below it that are active.
		public T[] GetComponentsInChildren<T> () {
			return Tree ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		IEnumerable<GameObject> Tree () {
			return transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		// Calls the method, public or not, on each MonoBehaviour of this object.
		public void SendMessage (string methodName) {
			// A missing method is skipped silently, unlike Unity, which by default logs an error
			// when nothing receives the message.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ())
				behaviour.GetType ().GetMethod (methodName, AnyMethod, Type.EmptyTypes)?.Invoke (behaviour, null);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> () {
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, unlike Unity, where
		/// position follows the parent.
		/// </summary>
		public Vector3 position;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault (c => c.name == name);
		}
	}
}
