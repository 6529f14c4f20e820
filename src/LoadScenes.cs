using UnityEngine;

/// <summary>
/// A mini-game's Background: the scene its way back leads to.
/// </summary>
public class LoadScenes : MonoBehaviour
{
		public string PreviousScenes;
}
