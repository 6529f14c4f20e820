using UnityEngine;

public class MenuOptions : MonoBehaviour
{
		public static MenuOptions MO;

		/// <summary>
		/// The sound effects' volume.
		/// </summary>
		public float vol_2 = 1;

		void Start ()
		{
				MO = this;
		}
}
