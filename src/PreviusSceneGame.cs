using UnityEngine;

/// <summary>
/// The mini-game's way back, on its inventory.
/// </summary>
public class PreviusSceneGame : MonoBehaviour
{

		public void OnMouseDown ()
		{
				Application.LoadLevel (GameObject.Find ("Background").GetComponent<LoadScenes> ().PreviousScenes);
		}
}
