/*
 * Opens the map on click, provided no map state flag is set, the diary is not opened and the hand
 * is empty. It first sets the current location to curLocActiv or curLocDiactiv based on the
 * scene's hints. If _mapYep holds and the diary is shut, it moves MAP into view, starts
 * GUI_Panel.gp.MoveDown, fires OpenEvent and fades the map and Backmap in. If the diary is open,
 * it subscribes itself to CloseDiary.CloseEventClear and closes the diary, so the click repeats
 * afterward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WindowPickItem;

public class OpenMap : MonoBehaviour
{

		#region Fields

		public GameObject MAP;

		public static CloseMove OpenEvent;

		#endregion

		#region Methods
		
		public void OnMouseDown ()
		{

				// Open means the map is shown and Opened means a fade is running; either one
				// blocks a new open.
				if (GlobalMap.GM.Open == false && GlobalMap.GM.Opened == false && BaseDiary.BD.Opened == false && CoreGame.player.itemInHand == string.Empty) {
						
						if (FindObjectOfType<LoadGame> () == null) {
								bool checkHint = true;
								foreach (HintInScene hisc in FindObjectsOfType(typeof(HintInScene))) {
										if (hisc.State == true && hisc.Ready == true && hisc.GetType () != typeof(HintChangeScene)) {
												Debug.Log ("" + hisc.name + " " + hisc.State + " " + hisc.Ready);
				
												checkHint = false;
												break;
										}
								}
	
								if (checkHint) {
										GlobalMap.GM.CurrentLocation.CurState = Location.StateLocation.curLocDiactiv;
								} else {
										GlobalMap.GM.CurrentLocation.CurState = Location.StateLocation.curLocActiv;
			
								}
						}



						if (GlobalConstant._mapYep && BaseDiary.BD.open == false) {
								// Moves the map from (30,30,30), where CloseMap parks it, to this
								// on-screen position.
								MAP.transform.position = new Vector3 (0, 0.3f, -7.3f);
								// The panel is disabled only if it was enabled; CloseMap
								// re-enables it after hiding when its Enabled flag is false.
								if (GUI_Panel.gp.enabled == true) {
										StartCoroutine (GUI_Panel.gp.MoveDown ());
										GUI_Panel.gp.enabled = false;
										GUI_Panel.gp.Enabled = false;
								}
								
								GlobalMap.GM.Open = true;
								if (OpenEvent != null) {
										OpenEvent ();
								}
								GetComponent<AudioSource> ().Play ();
								StartCoroutine (ShowMap ());
				
								StartCoroutine (ShowBack ());
						
								GameObject.Find ("GUI_hourglass").GetComponent<Collider2D> ().enabled = false;
				
				
						}
			
						if (GlobalConstant._mapYep && BaseDiary.BD.open == true && BaseDiary.BD.Opened == false) {
								// OnMouseDown runs again once the diary closes, and all conditions
								// are checked anew then.
								CloseDiary.CloseEventClear += OnMouseDown;
								FindObjectOfType<CloseDiary> ().CloseD ();
						}
				}
		}

		#endregion

		#region Other methods

		private IEnumerator ShowMap ()
		{
				
				GlobalMap.GM.Opened = true;
				List<SpriteRenderer> sr = new List<SpriteRenderer> ();
				List<TextMesh> tm = new List<TextMesh> ();
				foreach (SpriteRenderer s in MAP.GetComponentsInChildren<SpriteRenderer>()) {
						if (s.enabled) {
								sr.Add (s);
						}
						
				}
				foreach (MeshRenderer s in MAP.GetComponentsInChildren<MeshRenderer>()) {
						if (s.enabled) {
								tm.Add (s.GetComponent<TextMesh> ());
						}
				}
				// MAP's own sprite is left out, so only its children fade.
				sr.Remove (MAP.GetComponent<SpriteRenderer> ());

				float i = 0;
				while (i < 1) {
						// Alpha rises by 4 per second, so the fade-in takes about a quarter
						// second, faster than the close fade.
						i += 4 * Time.deltaTime;

						foreach (SpriteRenderer s in sr) {
								s.color = new Color (s.color.r, s.color.g, s.color.b, i);
						}
						foreach (TextMesh s in tm) {
								s.color = new Color (s.color.r, s.color.g, s.color.b, i);
						}
						yield return null;
				}
				GlobalMap.GM.Opened = false;
		}

		private IEnumerator ShowBack ()
		{
				SpriteRenderer sr = GameObject.Find ("Backmap").GetComponent<SpriteRenderer> ();
				sr.enabled = true;
				float i = 0;
				while (i < 0.6f) {
						i += Time.deltaTime * 2;
			
						sr.color = new Color (255, 255, 255, i);
			
						yield return null;
				}
		}

		#endregion
}
