// Stand-in for the Unity engine: what is drawn is kept as plain values; assets are blank placeholders.
namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class MeshRenderer : Renderer {
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public static class Resources {
		// No art or sound is shipped: each asset is a blank placeholder named after its path.
		public static T Load<T> (string path) where T : Object, new () {
			return new T { name = path };
		}
	}
}
