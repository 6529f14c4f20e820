using UnityEngine;
using System;
using System.Collections;

public class GUI_Panel : MonoBehaviour
{
		public static GUI_Panel gp;

		/// <summary>
		/// False while the open map keeps the panel lowered.
		/// </summary>
		public bool Enabled = true;
		public Vector3 topPosition;
		public Vector3 downPosition;

		void Start ()
		{
				gp = this;
		}

		/// <summary>
		/// Moves the panel down to downPosition at 6 per second.
		/// </summary>
		public IEnumerator MoveDown ()
		{
				while (transform.position.y > downPosition.y) {
						float y = Math.Max (transform.position.y - 6 * Time.deltaTime, downPosition.y);
						transform.position = new Vector3 (transform.position.x, y, transform.position.z);
						yield return null;
				}
		}
}
