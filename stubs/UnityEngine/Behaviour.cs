// Stand-in for the Unity engine: behaviours, Start and coroutines run frame by frame.
using System.Collections;

namespace UnityEngine {
	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Coroutine {
	}

	public class MonoBehaviour : Behaviour {
		internal static List<MonoBehaviour> notStarted = new List<MonoBehaviour> ();
		static List<(MonoBehaviour owner, IEnumerator routine)> running = new List<(MonoBehaviour, IEnumerator)> ();

		// Runs the routine up to its first yield now; RunFrame steps it on.
		public Coroutine StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				running.Add ((this, routine));
			return new Coroutine ();
		}

		// One frame: Start of each enabled, active behaviour not yet started, in the order added,
		// then one step of each coroutine whose object is still active. True while any still runs.
		public static bool RunFrame () {
			foreach (MonoBehaviour behaviour in notStarted.ToArray ()) {
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
					notStarted.Remove (behaviour);
					behaviour.GetType ().GetMethod ("Start", GameObject.AnyMethod, Type.EmptyTypes)?.Invoke (behaviour, null);
				}
			}
			foreach (var coroutine in running.ToArray ()) {
				if (!coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext ())
					running.Remove (coroutine);
			}
			return running.Count > 0;
		}

		internal static void Unload () {
			notStarted.Clear ();
			running.Clear ();
		}
	}

	public class Collider2D : Behaviour {
	}

	// Keeps what it was told to play, since nothing is heard here.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	// Keeps the state it was last told to play, since nothing is drawn here.
	public class Animator : Behaviour {
		public string playing;

		public void Play (string stateName) {
			playing = stateName;
		}
	}
}
