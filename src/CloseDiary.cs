/*
 * Fades every sprite under the diary to transparent over about two thirds of a second (1 / 1.5),
 * then marks the diary closed and runs the one-time close callback.
 */
using UnityEngine;
using System.Collections;
using WindowPickItem;

public class CloseDiary : MonoBehaviour
{
		/// <summary>
		/// Runs once when the diary has closed, then is cleared.
		/// </summary>
		public static CloseMove CloseEventClear;

		public void CloseD ()
		{
				StartCoroutine (HideDiary ());
		}

		private IEnumerator HideDiary ()
		{
				BaseDiary.BD.Opened = true;
				SpriteRenderer[] sr = BaseDiary.BD.GetComponentsInChildren<SpriteRenderer> ();
				float i = 1;
				while (i > 0) {
						i -= 1.5f * Time.deltaTime;
						foreach (SpriteRenderer s in sr) {
								s.color = new Color (s.color.r, s.color.g, s.color.b, i);
						}
						yield return null;
				}
				BaseDiary.BD.open = false;
				BaseDiary.BD.Opened = false;
				if (CloseEventClear != null) {
						// Clearing the callback before the call lets the handler set a new one for
						// the next close.
						CloseMove once = CloseEventClear;
						CloseEventClear = null;
						once ();
				}
		}
}
