/*
 * Holds shared map state through the static GM instance, which Start sets while collecting every
 * Location in the scene. The CurrentLocation setter moves the previous location from a current
 * state back to the matching open state. It then moves the new location into a current state and
 * keeps its HintMap Ready flag in step. HideLocation and ShowLocation switch the other locations
 * between open and hidden states. LoadModeMap fills the badge texts for the chosen mode, and
 * SetActive shows or hides the map button and compass.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalMap : MonoBehaviour
{
		public static GlobalMap GM;
		public bool Open = false; //true - карта видна
		/// <summary>
		/// Opened is true while the open or close fade coroutine runs; OpenMap refuses to open
		/// while it is set.
		/// </summary>
		public bool Opened;
		public List<Location> Locations = new List<Location> ();
		private GameObject Exp, Zn_1, Zn_2;
		private Animator compasAnim;

		private GameObject srCompas;
		private Location curLoc;

		public Location CurrentLocation {
				get {
						return curLoc;
				}
				// curLoc may be null on the first assignment, but value must not be null, because
				// its CurState is read below.
				set {
						if (curLoc != null) {
				
								if (curLoc.CurState == Location.StateLocation.curLocActiv) {
										curLoc.GetComponent<HintMap> ().Ready = true;
										curLoc.CurState = Location.StateLocation.openActivate;
									
								}
								if (curLoc.CurState == Location.StateLocation.curLocDiactiv) {
										curLoc.GetComponent<HintMap> ().Ready = false;
										curLoc.CurState = Location.StateLocation.openDiactivate;
									
								}
						}
						curLoc = value;
						// closeActive also becomes curLocActiv, so a location entered while still
						// closed becomes current and active; close and hidden states are left
						// unchanged.
						if (curLoc.CurState == Location.StateLocation.openActivate) {
								curLoc.GetComponent<HintMap> ().Ready = true;
								curLoc.CurState = Location.StateLocation.curLocActiv;
							
						}
						if (curLoc.CurState == Location.StateLocation.openDiactivate) {
								curLoc.GetComponent<HintMap> ().Ready = false;
								curLoc.CurState = Location.StateLocation.curLocDiactiv;
							
						}
						if (curLoc.CurState == Location.StateLocation.closeActive) {
								curLoc.GetComponent<HintMap> ().Ready = true;
								curLoc.CurState = Location.StateLocation.curLocActiv;
							
						}
						
				}
		}

		void Start ()
		{
				Exp = GameObject.Find ("zna4ok_Expert");
				Zn_1 = GameObject.Find ("zna4ok_1");
				Zn_2 = GameObject.Find ("zna4ok_2");
				compasAnim = GameObject.Find ("interface_anim_strelka").GetComponent<Animator> ();
				srCompas = GameObject.Find ("compas");
				SetActive (false);
				GM = this;
				// Only Location components that exist when this Start runs are collected.
				foreach (Location l in FindObjectsOfType(typeof(Location))) {
						Locations.Add (l);
				}
		}

		void OnMouseEnter ()
		{
				compasAnim.Play ("max_rotation_speed");
		}

		void OnMouseExit ()
		{
				compasAnim.Play ("strelka_tusit");
		}


		public Location GetLocations (string nameLevel)
		{
				foreach (Location l in Locations) {
						if (l.nameLevel == nameLevel) {
								return l;
						}
				}
				return null;
		}

	    public void SetActive(bool b)
		{
			GetComponent<Collider2D>().enabled = b;
			GetComponent<SpriteRenderer>().enabled = b;
			srCompas.SetActive(b);
		}
	
		 public void LoadModeMap ()
		{
				string curL = CoreGame.WRX.GetStringByID ("CurrLocation");
				Exp.SetActive (true);
				Zn_1.SetActive (true);
				Zn_2.SetActive (true);
				string acL = CoreGame.WRX.GetStringByID ("ActionLocation");
				Exp.GetComponentInChildren<TextMesh> ().text = curL;
				Zn_1.GetComponentInChildren<TextMesh> ().text = curL;
				Zn_2.GetComponentInChildren<TextMesh> ().text = acL;
				// Expert mode shows only the Exp badge. Other modes show the two Zn badges, and
				// the second one carries the action text.
				if (GlobalConstant.mode != GlobalConstant.Mode.Expert) {
						Exp.SetActive (false);
				} else {
						Zn_1.SetActive (false);
						Zn_2.SetActive (false);
				}
				
		}

		public void HideLocation (string nameLevel)
		{
				foreach (Location loc in Locations) {
						// The location named nameLevel keeps its state, and only open locations
						// are hidden; ShowLocation reverses exactly these two mappings.
						if (loc.nameLevel != nameLevel) {
								if (loc.CurState == Location.StateLocation.openActivate) {
										loc.CurState = Location.StateLocation.HideActiv;
								}
								if (loc.CurState == Location.StateLocation.openDiactivate) {
										loc.CurState = Location.StateLocation.HideDiactiv;
								}
								
						}
				}
		}


		public void ShowLocation ()
		{
				foreach (Location loc in Locations) {
						
						if (loc.CurState == Location.StateLocation.HideActiv) {
								loc.CurState = Location.StateLocation.openActivate;
						}
						if (loc.CurState == Location.StateLocation.HideDiactiv) {
								loc.CurState = Location.StateLocation.openDiactivate;
						}
				}
		}
}
