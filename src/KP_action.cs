using UnityEngine;
using System.Collections;

/// <summary>
/// A spot in the scene that opens its close-up (KP) when clicked.
/// </summary>
public class KP_action : MonoBehaviour
{
		public static KP_action currKP;

		public GameObject KP;

		void OnMouseDown ()
		{
				KP.SetActive (true);
				currKP = this;
				GlobalConstant._KPopened = true;
				GlobalConstant.currentOpenedKP = KP;
		}

		public void KP_nowClose (GameObject kp)
		{
				kp.SetActive (false);
				currKP = null;
				GlobalConstant._KPopened = false;
				GlobalConstant.currentOpenedKP = null;
		}

		/// <summary>
		/// Fades the close-up out at 3 per second, unless instant, then closes it as KP_nowClose does.
		/// </summary>
		public IEnumerator KP_Close (GameObject kp, bool instant)
		{
				SpriteRenderer[] sr = kp.GetComponentsInChildren<SpriteRenderer> ();
				float i = instant ? 0 : 1;
				while (i > 0) {
						i -= 3 * Time.deltaTime;
						foreach (SpriteRenderer s in sr) {
								s.color = new Color (s.color.r, s.color.g, s.color.b, i);
						}
						yield return null;
				}
				// Opaque again for the next time it opens.
				foreach (SpriteRenderer s in sr) {
						s.color = new Color (s.color.r, s.color.g, s.color.b, 1);
				}
				KP_nowClose (kp);
		}
}
