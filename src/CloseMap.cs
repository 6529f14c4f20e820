/*
 * Closes the map after a full click on this button. CloseM restores the button sprite, destroys
 * AnimationObjects flagged Delete, disables colliders, plays a sound, clears GlobalMap.GM.Open and
 * starts two fades. HideMap fades the map's enabled child sprites and texts, then fires CloseEvent
 * and the one-shot CloseEventClear, parks MAP off screen and turns the colliders back on. HideBack
 * fades the Backmap sprite at the same time. Opened stays true while HideMap runs, so other code
 * can tell a transition is under way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WindowPickItem;

public class CloseMap : MonoBehaviour
{

		public GameObject MAP;

		public Sprite Hover;
		public Sprite Main;
		public Sprite Active;
		private bool onBtn;

		public static CloseMove CloseEvent;
		public static CloseMove CloseEventClear;

		/// <summary>
		/// When back is true, hover, press and close leave the sprite unchanged.
		/// </summary>
		public bool back;

		#region Methods

		void OnMouseEnter ()
		{
				if (back == false) {
						GetComponent<SpriteRenderer> ().sprite = Hover;
				}
		}

		void OnMouseExit ()
		{
				onBtn = false;
				if (back == false) {
						GetComponent<SpriteRenderer> ().sprite = Main;
				}
		}

		void OnMouseDown ()
		{
				onBtn = true;
				if (back == false) {
						GetComponent<SpriteRenderer> ().sprite = Active;
				}
		}

		void OnMouseUp ()
		{
				// onBtn is set only by a press and cleared on exit, so releasing elsewhere cancels
				// the close.
				if (onBtn) {
						CloseM ();
				}
		}

		#endregion

		public void CloseM ()
		{
				if (back == false) {
						GetComponent<SpriteRenderer> ().sprite = Main;
				}

				foreach (AnimationObject ao in FindObjectsOfType<AnimationObject>()) {
						if (ao != null) {
								if (ao.Delete)
										Destroy (ao.gameObject);	
						}
				}

				// Both colliders stay off until HideMap finishes, so neither this button nor the
				// map takes clicks during the fade.
				GetComponent<Collider2D> ().enabled = false;
				MAP.GetComponent<Collider2D> ().enabled = false;
				GetComponent<AudioSource> ().Play ();
				GlobalMap.GM.Open = false;
				StartCoroutine (HideMap ());
				StartCoroutine (HideBack ());


				GameObject.Find ("GUI_hourglass").GetComponent<Collider2D> ().enabled = true;
		}


		#region Other methods
	
		private IEnumerator HideMap ()
		{
				GlobalMap.GM.Opened = true;
				List<SpriteRenderer> sr = new List<SpriteRenderer> ();
				List<TextMesh> tm = new List<TextMesh> ();
				foreach (SpriteRenderer s in MAP.GetComponentsInChildren<SpriteRenderer>()) {
						if (s.enabled) {
								sr.Add (s);
						}
				}
				sr.Remove (MAP.GetComponent<SpriteRenderer> ());
				foreach (MeshRenderer s in MAP.GetComponentsInChildren<MeshRenderer>()) {
						if (s.enabled) {
								tm.Add (s.GetComponent<TextMesh> ());
						}
				}
				// Alpha starts at 1 and drops by 1.5 per second, so the fade takes about two
				// thirds of a second, roughly 40 frames at 60 fps.
				float i = 1;
				while (i > 0) {
						i -= 1.5f * Time.deltaTime;
						foreach (SpriteRenderer s in sr) {
								s.color = new Color (s.color.r, s.color.g, s.color.b, i);
						}
						foreach (TextMesh s in tm) {
								s.color = new Color (s.color.r, s.color.g, s.color.b, i);
						}
						yield return null;
				}
				
				GlobalMap.GM.Opened = false;
				if (CloseEvent != null) {
						CloseEvent ();
				}
				if (CloseEventClear != null) {
						CloseEventClear ();
						// CloseEventClear is reset after it fires, so handlers added for one close
						// run only once; CloseEvent keeps its subscribers.
						CloseEventClear = null;
				}
				MAP.transform.position = new Vector3 (30, 30, 30);
				GetComponent<Collider2D> ().enabled = true;
				MAP.GetComponent<Collider2D> ().enabled = true;

				if (GUI_Panel.gp.Enabled == false) {
						GUI_Panel.gp.enabled = true;
						GUI_Panel.gp.Enabled = true;
				}
		}

		private IEnumerator HideBack ()
		{
				SpriteRenderer sr = GameObject.Find ("Backmap").GetComponent<SpriteRenderer> ();
				float i = 0.6f;
				while (i > 0.05f) {
						i -= Time.deltaTime * 2;
			
						sr.color = new Color (255, 255, 255, i);
			
						yield return null;
				}
		}

		#endregion
}
