public class Player
{
		/// <summary>
		/// The item the pointer holds, empty when none.
		/// </summary>
		public string itemInHand = string.Empty;
}
