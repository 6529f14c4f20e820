using UnityEngine;

public class AnimationObject : MonoBehaviour
{
		/// <summary>
		/// Destroyed when the map closes.
		/// </summary>
		public bool Delete;
}
