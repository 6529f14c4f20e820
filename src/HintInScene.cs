using UnityEngine;

public class HintInScene : MonoBehaviour
{
		/// <summary>
		/// True while the hint is still in play.
		/// </summary>
		public bool State;
		/// <summary>
		/// True when it can be hinted now.
		/// </summary>
		public bool Ready;
}
