using UnityEngine;

/// <summary>
/// A hidden-object scene's Background: the scene its way back leads to.
/// </summary>
public class HOG_STARTER : MonoBehaviour
{
		public string PreviousScenes;
}
