using UnityEngine;

public static class GlobalConstant
{
		public enum Mode
		{
				Normal,
				Expert,
		}

		public static Mode mode;
		/// <summary>
		/// True once the map is loaded and can be used.
		/// </summary>
		public static bool _mapYep;
		/// <summary>
		/// True while a close-up (KP) is open; currentOpenedKP is that close-up.
		/// </summary>
		public static bool _KPopened;
		public static GameObject currentOpenedKP;
}
