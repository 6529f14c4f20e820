/*
 * Declares the parameterless callback that close events store and run.
 */
namespace WindowPickItem
{
		public delegate void CloseMove ();
}
