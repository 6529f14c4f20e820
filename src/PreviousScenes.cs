using UnityEngine;

/// <summary>
/// The hidden-object scene's way back, on its inventory.
/// </summary>
public class PreviousScenes : MonoBehaviour
{

		public void OnMouseDown ()
		{
				Application.LoadLevel (GameObject.Find ("Background").GetComponent<HOG_STARTER> ().PreviousScenes);
		}
}
