using UnityEngine;

public class BaseDiary : MonoBehaviour
{
		public static BaseDiary BD;

		/// <summary>
		/// True while the diary is shown.
		/// </summary>
		public bool open;
		/// <summary>
		/// True while a diary fade runs.
		/// </summary>
		public bool Opened;

		void Start ()
		{
				BD = this;
		}
}
