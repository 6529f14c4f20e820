// Stand-in for the Unity engine: levels, paths, time, log and vectors.
namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName;
		// The level LoadLevel asked for, built by the host in place of this one.
		public static string levelToLoad;
		public static string dataPath = AppContext.BaseDirectory;
		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "GlobalMap");

		public static void LoadLevel (string name) {
			levelToLoad = name;
		}

		// The host's part of loading a level: the old scene goes before the new one is built.
		public static void OpenScene (string name) {
			GameObject.scene.Clear ();
			MonoBehaviour.Unload ();
			loadedLevelName = name;
			levelToLoad = null;
		}
	}

	public static class Time {
		public static float deltaTime = 1f / 30;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object other) => other is Vector3 v && this == v;
		public override int GetHashCode () => HashCode.Combine (x, y, z);
	}
}
