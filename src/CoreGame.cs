/// <summary>
/// Profile, WRX and player objects shared by every scene and test.
/// </summary>
public static class CoreGame
{
		public static SaveProfile SaveProfile = new SaveProfile ();
		public static WRX WRX = new WRX ();
		public static Player player = new Player ();
}
