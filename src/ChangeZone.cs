/*
 * A click loads the scene named exactly like this GameObject.
 */
using UnityEngine;

public class ChangeZone : MonoBehaviour
{

		#region Methods

		void OnMouseDown ()
		{

				Application.LoadLevel (transform.name);
		}

		#endregion
}
