/*
 * A clickable map location whose CurState setter controls both how it looks and what is saved.
 * Each state picks a sprite from listStates, or none, and on change saves the state name through
 * CoreGame.SaveProfile.SaveMap under nameLevel. Hovering an open or current location fades in a
 * shared preview panel with its name and image, and leaving hides it. Clicking an open location
 * closes the map. It then queues through CloseMap.CloseEventClear either the return handler of the
 * raised game or hog panel, or a fade to black followed by loading nameLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Location : MonoBehaviour
{

		/// <summary>
		/// Backing field, serialized so each location can have its own starting state; Start pushes
		/// it through CurState to apply visuals.
		/// </summary>
		public StateLocation curState;

		public string ID_location;
		private string nameLocation;

	
		public Sprite imgLocation;
		public string nameLevel;
	
		public GameObject ImageLocation;

		private bool ShowLocation;

		public bool CanMove = true;
	
		/// <summary>
		/// Needs at least four sprites: 0 open inactive, 1 open active, 2 current active, 3 current
		/// inactive.
		/// </summary>
		public List<Sprite> listStates = new List<Sprite> ();

		public enum StateLocation
		{
				close,//Скрыт локация не видна
				closeActive,
				HideActiv,
				HideDiactiv,
				openDiactivate,//Открыт	но не активен	
				openActivate,	//Открыт и активен
				curLocActiv,
				curLocDiactiv,
		}



		public StateLocation CurState {
				get {
						return curState;
				}
				set {
						switch (value) {
						case StateLocation.close:
								GetComponent<SpriteRenderer> ().sprite = null;
								// The profile is written and curState updated only on a real
								// change, so setting the same state again just refreshes the
								// visuals.
								if (value != curState) {
										CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.close.ToString ());
										curState = value;
								}
								break;
						case StateLocation.closeActive:
								GetComponent<SpriteRenderer> ().sprite = null;
								if (value != curState) {
										CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.closeActive.ToString ());
										curState = value;
								}
								break;
						case StateLocation.HideActiv:
								GetComponent<SpriteRenderer> ().sprite = null;
								if (value != curState) {
										CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.HideActiv.ToString ());
										curState = value;
								}
								break;
						case StateLocation.HideDiactiv:
								GetComponent<SpriteRenderer> ().sprite = null;
								if (value != curState) {
										CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.HideDiactiv.ToString ());
										curState = value;
								}
								break;
						case StateLocation.openDiactivate:
								GetComponent<HintMap> ().Ready = false;
								GetComponent<SpriteRenderer> ().sprite = listStates [0];
								if (value != curState) {
										CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.openDiactivate.ToString ());
										curState = value;
								}
								break;
						case StateLocation.openActivate:
								// In Expert mode openActivate looks and saves like openDiactivate,
								// while curState still records openActivate, so the in-memory and
								// saved values differ.
								if (GlobalConstant.mode == GlobalConstant.Mode.Expert) {
										GetComponent<HintMap> ().Ready = false;
										GetComponent<SpriteRenderer> ().sprite = listStates [0];
										if (value != curState) {
												CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.openDiactivate.ToString ());
												curState = value;
										}
								} else {
										GetComponent<HintMap> ().Ready = true;
										GetComponent<SpriteRenderer> ().sprite = listStates [1];
										if (value != curState) {
												CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.openActivate.ToString ());
												curState = value;
										}
								}
								break;
						case StateLocation.curLocActiv:
								// Likewise, curLocActiv in Expert mode shows sprite 3 and saves
								// curLocDiactiv but keeps curLocActiv in memory.
								if (GlobalConstant.mode == GlobalConstant.Mode.Expert) {
										GetComponent<HintMap> ().Ready = false;
										GetComponent<SpriteRenderer> ().sprite = listStates [3];
										if (value != curState) {
												CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.curLocDiactiv.ToString ());
												curState = value;
										}
								} else {
										GetComponent<HintMap> ().Ready = true;
										GetComponent<SpriteRenderer> ().sprite = listStates [2];
										if (value != curState) {
												CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.curLocActiv.ToString ());
												curState = value;
										}
								}
								
								break;
						case StateLocation.curLocDiactiv:
								GetComponent<HintMap> ().Ready = false;
								GetComponent<SpriteRenderer> ().sprite = listStates [3];
								if (value != curState) {
										CoreGame.SaveProfile.SaveMap (nameLevel, StateLocation.curLocDiactiv.ToString ());
										curState = value;
								}
								break;
					
								
						}

				}
		}


	
		void Start ()
		{
				nameLocation = CoreGame.WRX.GetStringByID (ID_location);

				


					// The value equals curState, so this applies the sprite and HintMap flag
					// without saving anything.
					CurState = curState;
					
		}


		void OnMouseEnter ()
		{
				// Closed and hidden locations show no preview.
				if (curState != StateLocation.close && curState != StateLocation.HideActiv && curState != StateLocation.HideDiactiv && curState != StateLocation.closeActive) {
						ShowLocation = true;
				
						StartCoroutine (Show ());
				}
		}

	

		void OnMouseDown ()
		{
				GameObject game = GameObject.Find ("inventory_text_game");
				GameObject hog = GameObject.Find ("inventory_hog");

				if (CanMove) {
						// Only open locations are travel targets; clicking the current location or
						// a closed one does nothing.
						if (curState == StateLocation.openActivate || curState == StateLocation.openDiactivate) {


								if (GlobalConstant._KPopened) {
										KP_action.currKP.KP_nowClose (KP_action.currKP.KP);
								}
								CloseMap cm = FindObjectOfType<CloseMap> ();
								// FullBlock's collider is switched on here; Perexod switches it
								// off right before loading the level.
								GameObject.Find ("FullBlock").GetComponent<Collider2D> ().enabled = true;
								cm.CloseM ();
								// The game text panel counts only when it sits at
								// GUI_Panel.gp.topPosition; the scene change is then left to its
								// own handler, run after the map has closed.
								if (game != null && game.transform.position == GUI_Panel.gp.topPosition) {
							
										GameObject.Find ("Background").GetComponent<LoadScenes> ().PreviousScenes = nameLevel;

										CloseMap.CloseEventClear += delegate() {
												game.GetComponent<PreviusSceneGame> ().OnMouseDown ();
										};

								}
								if (hog != null) {
										GameObject.Find ("Background").GetComponent<HOG_STARTER> ().PreviousScenes = nameLevel;

										CloseMap.CloseEventClear += delegate() {
												
												hog.GetComponent<PreviousScenes> ().OnMouseDown ();
										};
								}

								// This is exactly the case where neither branch above queued a
								// handler: there is no hog panel, and the game panel is missing or
								// not raised.
								if ((hog == null && game == null) || (hog == null && game != null && game.transform.position != GUI_Panel.gp.topPosition)) {
		
										if (FindObjectOfType<LoadGame> () == null) {
												bool checkHint = true;
												// Any HintInScene with State and Ready both true,
												// other than HintChangeScene, makes the current
												// location curLocActiv; with none it becomes
												// curLocDiactiv.
												foreach (HintInScene hisc in FindObjectsOfType(typeof(HintInScene))) {
														if (hisc.State == true && hisc.Ready == true && hisc.GetType () != typeof(HintChangeScene)) {
																Debug.Log ("" + hisc.name + " " + hisc.State + " " + hisc.Ready);
				
																checkHint = false;
																break;
														}
												}
		
												if (checkHint) {
														GlobalMap.GM.CurrentLocation.CurState = StateLocation.curLocDiactiv;
												} else {
														GlobalMap.GM.CurrentLocation.CurState = StateLocation.curLocActiv;
				
												}
										}
										
										// Perexod is queued instead of started, so the fade and
										// level load begin only after the map has finished fading
										// out.
										CloseMap.CloseEventClear += delegate() {
										StartCoroutine (Perexod ());
										};

								}

				
								
						}

				}
		}


		#region Other methods
	
		private IEnumerator Perexod ()
		{
				SpriteRenderer sr = GameObject.Find ("FullBlock").GetComponent<SpriteRenderer> ();
				float Alpha = 0;
				while (Alpha < 1) {
						// Alpha rises by 4 per second, so FullBlock turns opaque in about a
						// quarter second before the load.
						Alpha += Time.deltaTime * 4;
						sr.color = new Color (1, 1, 1, Alpha);
						yield return null;
				}
				GameObject.Find ("FullBlock").GetComponent<Collider2D> ().enabled = false;
				Application.LoadLevel (nameLevel);
		}

		private IEnumerator Show ()
		{
				ImageLocation.SetActive (true);
				ImageLocation.GetComponentInChildren<TextMesh> ().text = nameLocation;
				ImageLocation.transform.FindChild ("back").GetComponent<SpriteRenderer> ().sprite = imgLocation;
				// The preview goes 1.3 below locations with positive y and 0.8 above the others.
				if (transform.position.y > 0) {
						ImageLocation.transform.position = new Vector3 (transform.position.x, transform.position.y - 1.3f, ImageLocation.transform.position.z);
				} else {
						ImageLocation.transform.position = new Vector3 (transform.position.x, transform.position.y + 0.8f, ImageLocation.transform.position.z);
				}
				float i = 0;
				// The fade stops early once OnMouseExit clears ShowLocation. Sprites get i on
				// every channel, so they brighten from black while appearing.
				while (i < 1 && ShowLocation) {
						i += 2 * Time.deltaTime;
						foreach (SpriteRenderer sr in ImageLocation.GetComponentsInChildren<SpriteRenderer>()) {
								sr.color = new Color (i, i, i, i);
						}
						foreach (TextMesh sr in ImageLocation.GetComponentsInChildren<TextMesh>()) {
								sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, i);
						}
						yield return null;
				}
		}

		void OnMouseExit ()
		{

				ShowLocation = false;
				// Deactivating hides the panel at once; the next hover restarts its fade from
				// zero.
				ImageLocation.SetActive (false);
			

		}

		#endregion

}
