/*
 * On start, places the away marker on the current scene's map object and restores saved map
 * states.
 */
using UnityEngine;

public class LoadMap : MonoBehaviour
{

		void Start ()
		{
				
				GameObject.Find ("away").transform.position = GameObject.Find (CoreGame.SaveProfile.CurrentScenes ()).transform.position;
				CoreGame.SaveProfile.LoadMap ();
				GameObject.Find ("GUI_loupe").GetComponent<HintInScene> ().State = false;
		}
}
