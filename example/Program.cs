// Starts a game scene (the level given, else Level1) and reads pointer commands, one a line.
Scene.Build (args.Length > 0 ? args [0] : "Level1");
Scene.Settle ();
Console.WriteLine (Scene.Status ());
string line;
while ((line = Console.ReadLine ()) != null) {
	if (line.Trim () != "")
		Console.WriteLine (Scene.Command (line));
}
