using UnityEngine;

// The host's part: builds a game scene as its scene file would hold it, sends the pointer's
// messages and runs frames.
public static class Scene {
	/// <summary>
	/// Index i of Levels, States and Pins belongs to one pin, so a new level needs an entry in all
	/// three, or Build reads past the end of States or Pins.
	/// </summary>
	public static readonly string[] Levels = { "Level1", "Level2", "Level3" };
	/// <summary>
	/// Level1 starts openDiactivate, Level2 openActivate and Level3 close, the states the tests
	/// start from.
	/// </summary>
	static readonly Location.StateLocation[] States = { Location.StateLocation.openDiactivate, Location.StateLocation.openActivate, Location.StateLocation.close };
	static readonly Vector3[] Pins = { new Vector3 (-3, 2, 0), new Vector3 (2, -1, 0), new Vector3 (4, 3, 0) };

	/// <summary>
	/// Only objects made clickable get a Collider2D, and Command refuses any object without an
	/// enabled one, so this flag decides what a command can reach.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool clickable = false) {
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		if (clickable)
			g.AddComponent<Collider2D> ();
		return g;
	}

	static GameObject Text (string name, GameObject parent) {
		GameObject g = Make (name, parent);
		g.AddComponent<MeshRenderer> ();
		g.AddComponent<TextMesh> ();
		return g;
	}

	public static void Build (string level) {
		Application.OpenScene (level);
		GameObject background = Make ("Background");
		background.AddComponent<SpriteRenderer> ();
		background.AddComponent<LoadScenes> ();
		background.AddComponent<HOG_STARTER> ();
		GameObject block = Make ("FullBlock", null, true);
		// The block starts with its collider off and fully transparent; travel fades it in, and a
		// test checks that its alpha reaches 1.
		block.GetComponent<Collider2D> ().enabled = false;
		block.AddComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		Make ("GUI_hourglass", null, true);
		HintInScene loupe = Make ("GUI_loupe").AddComponent<HintInScene> ();
		loupe.State = loupe.Ready = true;
		HintInScene hint = Make ("hint").AddComponent<HintInScene> ();
		hint.State = hint.Ready = true;
		GameObject compas = Make ("compas");
		compas.AddComponent<SpriteRenderer> ();
		Make ("interface_anim_strelka", compas).AddComponent<Animator> ();
		SpriteRenderer backmap = Make ("Backmap").AddComponent<SpriteRenderer> ();
		// Backmap starts hidden and transparent; opening the map enables it and raises its alpha
		// to at least 0.6.
		backmap.enabled = false;
		backmap.color = new Color (1, 1, 1, 0);
		GUI_Panel panel = Make ("GUI_Panel").AddComponent<GUI_Panel> ();
		// The panel starts at its top position, so opening the map can be seen moving it down to
		// -5.5.
		panel.topPosition = panel.transform.position = new Vector3 (0, -4, 0);
		panel.downPosition = new Vector3 (0, -5.5f, 0);
		Make ("MenuOptions").AddComponent<MenuOptions> ();
		GameObject diary = Make ("Diary");
		diary.AddComponent<SpriteRenderer> ();
		diary.AddComponent<BaseDiary> ();
		Make ("CloseDiary", diary).AddComponent<CloseDiary> ();
		GameObject kp = Make ("KP");
		kp.AddComponent<SpriteRenderer> ();
		GameObject kpClose = Make ("BtnCloseKP", kp, true);
		kpClose.AddComponent<SpriteRenderer> ();
		kpClose.AddComponent<BtnCloseKP> ();
		// KP is deactivated only after its close button is added, so neither Find nor Command can
		// reach them until kp_spot opens it.
		kp.SetActive (false);
		Make ("kp_spot", null, true).AddComponent<KP_action> ().KP = kp;
		Make ("BackScenes", null, true).AddComponent<BackScenes> ();
		GameObject tooltip = Make ("ImageLocation");
		Make ("back", tooltip).AddComponent<SpriteRenderer> ();
		Text ("name", tooltip);
		// The tooltip stays hidden until a pin is hovered; Status reports its text only while it
		// is active.
		tooltip.SetActive (false);

		GameObject map = Make ("MAP", null, true);
		map.AddComponent<SpriteRenderer> ();
		// The map waits far off at (30, 30, 30); opening it moves it to (0, 0.3, -7.3) and closing
		// it puts it back.
		map.transform.position = new Vector3 (30, 30, 30);
		GameObject button = Make ("GlobalMap", null, true);
		button.AddComponent<SpriteRenderer> ();
		button.AddComponent<AudioSource> ();
		button.AddComponent<GlobalMap> ();
		button.AddComponent<OpenMap> ().MAP = map;
		GameObject close = Make ("close", map, true);
		close.AddComponent<SpriteRenderer> ();
		close.AddComponent<AudioSource> ();
		CloseMap closeMap = close.AddComponent<CloseMap> ();
		closeMap.MAP = map;
		closeMap.Main = Resources.Load<Sprite> ("Map/close");
		closeMap.Hover = Resources.Load<Sprite> ("Map/close_hover");
		closeMap.Active = Resources.Load<Sprite> ("Map/close_active");
		foreach (string badge in new[] { "zna4ok_Expert", "zna4ok_1", "zna4ok_2" })
			Text ("text", Make (badge, map));
		Make ("away", map).AddComponent<SpriteRenderer> ();
		for (int i = 0; i < Levels.Length; i++) {
			GameObject pin = Make (Levels [i], map, true);
			pin.transform.position = Pins [i];
			pin.AddComponent<SpriteRenderer> ();
			pin.AddComponent<HintMap> ();
			Location location = pin.AddComponent<Location> ();
			location.nameLevel = Levels [i];
			location.ID_location = "loc_" + Levels [i];
			location.curState = States [i];
			location.ImageLocation = tooltip;
			location.imgLocation = Resources.Load<Sprite> ("Map/img_" + Levels [i]);
			// Four sprites, pin_state0 to pin_state3, are loaded in order, so entry s of
			// listStates holds pin_state s.
			for (int s = 0; s < 4; s++)
				location.listStates.Add (Resources.Load<Sprite> ("Map/pin_state" + s));
		}
		// A map level has a way to its zone; a zone has a spot on the map for the away marker.
		if (Levels.Contains (level))
			Make (level + "_zone", null, true).AddComponent<ChangeZone> ();
		else
			Make (level, map).transform.position = Pins [0];
		// LoadMap is added last, after every pin, the tooltip and the away or zone object exist.
		map.AddComponent<LoadMap> ();
	}

	// Runs frames until no coroutine runs, building each level asked for on the way.
	public static void Settle () {
		// Example: clicking Level2 sets levelToLoad to Level2; when the frames run out, Build
		// makes Level2's scene and the loop runs that scene's frames before it checks again.
		while (true) {
			while (MonoBehaviour.RunFrame ()) {
			}
			if (Application.levelToLoad == null)
				return;
			Build (Application.levelToLoad);
		}
	}

	public static string Command (string line) {
		// A split count of 2 keeps everything after the first space as the name, so names with
		// spaces still work; an empty line leaves one empty word and gets the usage text.
		string[] words = line.Trim ().Split (' ', 2);
		// click sends enter, down and up but no exit, so the pointer still counts as over the
		// object afterwards.
		string[] messages = words [0] switch {
			"enter" => new[] { "OnMouseEnter" },
			"exit" => new[] { "OnMouseExit" },
			"down" => new[] { "OnMouseDown" },
			"up" => new[] { "OnMouseUp" },
			"click" => new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp" },
			_ => null,
		};
		if (messages == null || words.Length < 2)
			return "commands: enter, exit, down, up or click, then an object's name";
		// Find sees only objects active in the hierarchy, so a hidden object is reported the same
		// way as a missing one.
		GameObject target = GameObject.Find (words [1]);
		Collider2D collider = target?.GetComponent<Collider2D> ();
		if (collider == null || !collider.enabled)
			return "no active object " + words [1] + " with an enabled Collider2D";
		foreach (string message in messages)
			target.SendMessage (message);
		// Because of this Settle, a command that asks for a level returns the status of that level
		// after it is built.
		Settle ();
		return Status ();
	}

	public static string Status () {
		// Reads GlobalMap.GM without a null check, so it needs GM set. States come out in
		// GM.Locations order, as in Level1=curLocActiv Level2=openActivate Level3=close.
		string status = Application.loadedLevelName + " | map " + (GlobalMap.GM.Open ? "open" : "closed") + " |";
		foreach (Location location in GlobalMap.GM.Locations)
			status += " " + location.nameLevel + "=" + location.CurState;
		GameObject tooltip = GameObject.Find ("ImageLocation");
		if (tooltip != null)
			status += " | tooltip: " + tooltip.GetComponentInChildren<TextMesh> ().text;
		if (GlobalConstant._KPopened)
			status += " | close-up open";
		return status;
	}
}
