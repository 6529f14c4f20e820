/*
 * A click loads whatever scene the saved profile reports as current.
 */
using UnityEngine;

public class BackScenes : MonoBehaviour
{

		#region Methods

		void OnMouseDown ()
		{
				Application.LoadLevel (CoreGame.SaveProfile.CurrentScenes ());
		}

		#endregion

}
