using UnityEngine;
using Xunit;
using State = Location.StateLocation;

// The engine's scene and the game's statics are global, so these run one at a time, in one class.
public class MapTests {
	/// <summary>
	/// One fixed folder under the temp path; the constructor deletes it, so no profile written by
	/// an earlier test is read back.
	/// </summary>
	static readonly string Save = Path.Combine (Path.GetTempPath (), "map-tests");

	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every one.
	/// </summary>
	public MapTests () {
		Application.persistentDataPath = Save;
		if (Directory.Exists (Save))
			Directory.Delete (Save, true);
		GlobalConstant.mode = GlobalConstant.Mode.Normal;
		// These statics outlive a test, so each is reset here.
		GlobalConstant._mapYep = GlobalConstant._KPopened = false;
		CoreGame.player.itemInHand = string.Empty;
		CloseMap.CloseEvent = CloseMap.CloseEventClear = null;
		CloseDiary.CloseEventClear = null;
		Start ("Level1");
	}

	static void Start (string level) {
		Scene.Build (level);
		Scene.Settle ();
	}

	static GameObject Find (string name) => GameObject.Find (name);
	/// <summary>
	/// Gives null for a level with no pin, such as Level9.
	/// </summary>
	static Location Pin (string level) => GlobalMap.GM.GetLocations (level);
	/// <summary>
	/// Throws if the object is inactive or gone, since Find then gives null.
	/// </summary>
	static float Alpha (string name) => Find (name).GetComponent<SpriteRenderer> ().color.a;

	// Sends the messages and runs frames until no coroutine runs, without loading what was asked.
	static void Send (string name, params string[] messages) {
		// The object is looked up again for each message, so a message that destroys or hides it
		// makes the next lookup null and throw.
		foreach (string message in messages)
			Find (name).SendMessage (message);
		while (MonoBehaviour.RunFrame ()) {
		}
	}

	/// <summary>
	/// Enter, down and up with no exit, as with Command's click, so the pointer is left over the
	/// object.
	/// </summary>
	static void Click (string name) => Send (name, "OnMouseEnter", "OnMouseDown", "OnMouseUp");

	[Fact]
	public void MapButtonShowsOnceLoadedAndSpinsCompassUnderPointer () {
		// Builds without settling, then holds LoadMap off for one frame, to show that the button
		// stays hidden and the compass absent until LoadMap runs.
		Scene.Build ("Level1");
		Find ("MAP").GetComponent<LoadMap> ().enabled = false;
		MonoBehaviour.RunFrame ();
		Assert.False (Find ("GlobalMap").GetComponent<Collider2D> ().enabled);
		Assert.False (Find ("GlobalMap").GetComponent<SpriteRenderer> ().enabled);
		Assert.Null (Find ("compas"));
		Find ("MAP").GetComponent<LoadMap> ().enabled = true;
		MonoBehaviour.RunFrame ();
		Assert.True (Find ("GlobalMap").GetComponent<Collider2D> ().enabled);
		Assert.NotNull (Find ("compas"));
		// KP is inactive and has no Collider2D, so the command is refused and nothing settles.
		Assert.Contains ("no active object", Scene.Command ("click KP"));
		Send ("GlobalMap", "OnMouseEnter");
		Assert.Equal ("max_rotation_speed", Find ("interface_anim_strelka").GetComponent<Animator> ().playing);
		Send ("GlobalMap", "OnMouseExit");
		Assert.Equal ("strelka_tusit", Find ("interface_anim_strelka").GetComponent<Animator> ().playing);
	}

	[Fact]
	public void OpeningTheMapBringsItIntoView () {
		// Opening the map marks Level1 curLocActiv while the hint, built as ready, stays ready;
		// the next test turns it off.
		Assert.StartsWith ("Level1 | map open | Level1=curLocActiv", Scene.Command ("click GlobalMap"));
		// The map comes into view from (30, 30, 30), and the panel drops from -4 to its down
		// position.
		Assert.Equal (new Vector3 (0, 0.3f, -7.3f), Find ("MAP").transform.position);
		Assert.Equal (-5.5f, Find ("GUI_Panel").transform.position.y);
		Assert.False (GUI_Panel.gp.enabled || GUI_Panel.gp.Enabled);
		Assert.True (Find ("GlobalMap").GetComponent<AudioSource> ().isPlaying);
		Assert.True (Alpha ("Level2") >= 1);
		Assert.True (Find ("Backmap").GetComponent<SpriteRenderer> ().enabled && Alpha ("Backmap") >= 0.6f);
		Assert.False (Find ("GUI_hourglass").GetComponent<Collider2D> ().enabled);
	}

	[Fact]
	public void HintsInPlayMarkTheCurrentLocationActiveButChangeSceneHintsDoNot () {
		// With the hint not ready, the ready HintChangeScene is not counted, so Level1 stays
		// curLocDiactiv.
		Find ("hint").GetComponent<HintInScene> ().Ready = false;
		HintChangeScene change = new GameObject ("change").AddComponent<HintChangeScene> ();
		change.State = change.Ready = true;
		Click ("GlobalMap");
		Assert.Equal (State.curLocDiactiv, Pin ("Level1").CurState);
	}

	[Fact]
	public void ClosingTheMapFadesItOutRunsItsEventsAndGivesBackTheClicks () {
		// An AnimationObject with Delete set is destroyed when the map closes; one without it
		// stays.
		AnimationObject gone = new GameObject ("gone").AddComponent<AnimationObject> ();
		gone.Delete = true;
		new GameObject ("stays").AddComponent<AnimationObject> ();
		int events = 0, once = 0;
		CloseMap.CloseEvent += () => events++;
		CloseMap.CloseEventClear += () => once++;
		Click ("GlobalMap");
		// Level2 and Level3 keep the states Scene gave them: openActivate and close.
		Assert.Equal ("Level1 | map closed | Level1=curLocActiv Level2=openActivate Level3=close", Scene.Command ("click close"));
		Assert.Null (Find ("gone"));
		Assert.NotNull (Find ("stays"));
		Assert.True (Alpha ("Level2") <= 0 && Alpha ("Backmap") <= 0.05f);
		Assert.True (Find ("close").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (new Vector3 (30, 30, 30), Find ("MAP").transform.position);
		Assert.True (Find ("MAP").GetComponent<Collider2D> ().enabled && Find ("close").GetComponent<Collider2D> ().enabled);
		Assert.True (Find ("GUI_hourglass").GetComponent<Collider2D> ().enabled);
		Assert.True (GUI_Panel.gp.enabled && GUI_Panel.gp.Enabled);
		// Closing again runs CloseEvent a second time but not CloseEventClear, which was cleared
		// after its first run, giving (2, 1).
		Click ("GlobalMap");
		Click ("close");
		Assert.Equal ((2, 1), (events, once));
	}

	[Fact]
	public void TravelFadesInTheBlockAndTheNextSceneMovesCurrent () {
		// Click leaves Level2 requested but not built, so the block's fade-in can be seen before
		// Settle builds Level2.
		Click ("GlobalMap");
		Click ("Level2");
		Assert.Equal ("Level2", Application.levelToLoad);
		Assert.True (Alpha ("FullBlock") >= 1);
		Assert.False (Find ("FullBlock").GetComponent<Collider2D> ().enabled);
		Scene.Settle ();
		// Level1 falls from curLocActiv to openActivate as Level2 becomes current.
		Assert.Equal ("Level2 | map closed | Level1=openActivate Level2=curLocActiv Level3=close", Scene.Status ());
		// In Level2's scene the away marker stands on Level2's pin at (2, -1, 0).
		Assert.Equal (Find ("Level2").transform.position, Find ("away").transform.position);
	}

	[Fact]
	public void TravelGoesThroughTheGameInventoryAtTheTopOrTheHiddenObjectScene () {
		// A text-game inventory at the panel's top position sends travel through
		// LoadScenes.PreviousScenes, and the block stays at alpha 0.
		GameObject game = new GameObject ("inventory_text_game");
		game.AddComponent<PreviusSceneGame> ();
		game.transform.position = GUI_Panel.gp.topPosition;
		Click ("Level2");
		Assert.Equal (("Level2", "Level2"), (Application.levelToLoad, Find ("Background").GetComponent<LoadScenes> ().PreviousScenes));
		Assert.Equal (0, Alpha ("FullBlock"));
		Start ("Level1");
		// A hidden-object inventory sends the same request through HOG_STARTER instead.
		new GameObject ("inventory_hog").AddComponent<PreviousScenes> ();
		Click ("Level2");
		Assert.Equal (("Level2", "Level2"), (Application.levelToLoad, Find ("Background").GetComponent<HOG_STARTER> ().PreviousScenes));
		Start ("Level1");
		// Left at (0, 0, 0) rather than the panel's top at (0, -4, 0), this inventory leaves the
		// block fading in as for plain travel.
		new GameObject ("inventory_text_game").AddComponent<PreviusSceneGame> ();
		Click ("Level2");
		Assert.True (Alpha ("FullBlock") >= 1);
	}

	[Fact]
	public void HoveringALocationShowsItsNameAndLeavingHidesIt () {
		// Command settles, and the tooltip stays up because enter sends no exit.
		Assert.EndsWith ("| tooltip: Harbour", Scene.Command ("enter Level2"));
		Assert.Equal ("Map/img_Level2", Find ("back").GetComponent<SpriteRenderer> ().sprite.name);
		// The tooltip sits 0.8 above Level2's pin, whose y is -1.
		Assert.Equal (-1 + 0.8f, Find ("ImageLocation").transform.position.y);
		Send ("Level2", "OnMouseExit");
		Assert.Null (Find ("ImageLocation"));
		// Level3 starts closed, so hovering it shows no tooltip.
		Send ("Level3", "OnMouseEnter");
		Assert.Null (Find ("ImageLocation"));
	}

	[Fact]
	public void TheMapViewStartRestoresTheSaveAndMarksWhereThePlayerIs () {
		Directory.CreateDirectory (Save);
		// Each saved line is a level name, an equals sign and a state name; Level1 has no line.
		File.WriteAllLines (Path.Combine (Save, "profile.txt"), new[] { "Level2=curLocDiactiv", "Level3=closeActive" });
		Start ("Level1");
		// Level2 was saved as current but Level1 is the scene loaded, so Level2 goes back to
		// openDiactivate and Level1 becomes curLocDiactiv.
		Assert.Equal ("Level1 | map closed | Level1=curLocDiactiv Level2=openDiactivate Level3=closeActive", Scene.Status ());
		Assert.Equal (Find ("Level1").transform.position, Find ("away").transform.position);
		Assert.False (Find ("GUI_loupe").GetComponent<HintInScene> ().State);
		Assert.True (GlobalConstant._mapYep);
		Start ("Level3");
		// Loading a closeActive location makes it curLocActiv, as the theory's third row also
		// shows.
		Assert.Equal (State.curLocActiv, Pin ("Level3").CurState);
	}

	[Fact]
	public void BackAndZoneButtonsLoadTheirScenes () {
		// Send leaves the request unloaded, so levelToLoad can be read. Command then loads
		// Level1_zone, which is not in Scene.Levels, so Build gives it a marker on the map rather
		// than a zone button.
		Send ("BackScenes", "OnMouseDown");
		Assert.Equal ("Level1", Application.levelToLoad);
		Assert.StartsWith ("Level1_zone | map closed | Level1=curLocDiactiv", Scene.Command ("down Level1_zone"));
	}

	[Fact]
	public void CloseUpButtonClosesTheCloseUpWithItsSound () {
		// kp_spot opens KP and records it as the current close-up.
		Assert.EndsWith ("close-up open", Scene.Command ("click kp_spot"));
		Assert.Same (Find ("KP"), GlobalConstant.currentOpenedKP);
		MenuOptions.MO.vol_2 = 0.4f;
		SpriteRenderer sprite = Find ("BtnCloseKP").GetComponent<SpriteRenderer> ();
		Send ("BtnCloseKP", "OnMouseEnter");
		Assert.Equal ("Menu/interface_state_ramka_krestik1", sprite.sprite.name);
		Send ("BtnCloseKP", "OnMouseDown");
		Assert.Equal ("Menu/interface_state_ramka_krestik2", sprite.sprite.name);
		// Sent without running frames, so the sound can be read while it plays, before Settle lets
		// the close finish.
		Find ("BtnCloseKP").SendMessage ("OnMouseUp");
		AudioSource sound = Find ("BtnCloseKP").GetComponent<AudioSource> ();
		Assert.True (sound.isPlaying);
		Assert.Equal ((0.4f, "yGameSND/kp_snd/kp_close_snd", "Action_Snd"), (sound.volume, sound.clip.name, sound.tag));
		Scene.Settle ();
		Assert.Null (Find ("KP"));
		Assert.False (GlobalConstant._KPopened);
		Assert.Null (KP_action.currKP);
	}

	[Fact]
	public void AReleaseOffACloseButtonDoesNothing () {
		Click ("kp_spot");
		// An exit before up cancels the release: KP stays and the button's sprite is left null.
		Send ("BtnCloseKP", "OnMouseEnter", "OnMouseDown", "OnMouseExit", "OnMouseUp");
		Assert.NotNull (Find ("KP"));
		Assert.Null (Find ("BtnCloseKP").GetComponent<SpriteRenderer> ().sprite);
		Click ("GlobalMap");
		// The same holds for the map's close button, whose sprite goes back to Map/close.
		Send ("close", "OnMouseEnter", "OnMouseDown", "OnMouseExit", "OnMouseUp");
		Assert.True (GlobalMap.GM.Open);
		Assert.Equal ("Map/close", Find ("close").GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void GlobalMapFindsHidesAndShowsLocationsAndShowsTheModesBadges () {
		Assert.Same (Find ("Level3").GetComponent<Location> (), Pin ("Level3"));
		Assert.Null (Pin ("Level9"));
		// Expert shows only the Expert badge; Normal hides it and shows zna4ok_2's text.
		GlobalConstant.mode = GlobalConstant.Mode.Expert;
		GlobalMap.GM.LoadModeMap ();
		Assert.Equal ("You are here", Find ("zna4ok_Expert").GetComponentInChildren<TextMesh> ().text);
		Assert.Null (Find ("zna4ok_1") ?? Find ("zna4ok_2"));
		GlobalConstant.mode = GlobalConstant.Mode.Normal;
		GlobalMap.GM.LoadModeMap ();
		Assert.Null (Find ("zna4ok_Expert"));
		Assert.Equal ("Something to do here", Find ("zna4ok_2").GetComponentInChildren<TextMesh> ().text);
		Pin ("Level3").CurState = State.openDiactivate;
		// HideLocation hides the locations that are neither current nor named: Level2 becomes
		// HideActiv and loses its sprite, while Level3, the one named, stays openDiactivate.
		GlobalMap.GM.HideLocation ("Level3");
		Assert.Equal ((State.curLocDiactiv, State.HideActiv, State.openDiactivate), (Pin ("Level1").CurState, Pin ("Level2").CurState, Pin ("Level3").CurState));
		Assert.Null (Find ("Level2").GetComponent<SpriteRenderer> ().sprite);
		GlobalMap.GM.HideLocation ("Level2");
		// Hiding keeps the active or inactive half of a state, so Level3's openDiactivate becomes
		// HideDiactiv.
		Assert.Equal (State.HideDiactiv, Pin ("Level3").CurState);
		// ShowLocation reverses that: HideActiv goes to openActivate and HideDiactiv to
		// openDiactivate.
		GlobalMap.GM.ShowLocation ();
		Assert.Equal ((State.openActivate, State.openDiactivate), (Pin ("Level2").CurState, Pin ("Level3").CurState));
	}

	[Theory]
	[InlineData (State.openActivate, State.curLocActiv, State.openActivate)]
	[InlineData (State.openDiactivate, State.curLocDiactiv, State.openDiactivate)]
	[InlineData (State.closeActive, State.curLocActiv, State.openActivate)]
	[InlineData (State.close, State.close, State.openDiactivate)]
	public void MakingALocationCurrentMovesTheOldOneBackToOpen (State before, State after, State oldAfter) {
		// Level1 is made current first, active when the expected old state is openActivate.
		// Example, row three: Level2 goes from closeActive to curLocActiv, and Level1 from
		// curLocActiv back to openActivate.
		Pin ("Level1").CurState = oldAfter == State.openActivate ? State.curLocActiv : State.curLocDiactiv;
		Pin ("Level2").CurState = before;
		GlobalMap.GM.CurrentLocation = Pin ("Level2");
		Assert.Equal ((after, oldAfter), (Pin ("Level2").CurState, Pin ("Level1").CurState));
		// The old location's HintMap is ready only when that location returns to openActivate.
		Assert.Equal (oldAfter == State.openActivate, Find ("Level1").GetComponent<HintMap> ().Ready);
	}

	[Fact]
	public void ExpertModeDrawsActiveStatesAsInactiveAndSavesOnlyOnChange () {
		string file = Path.Combine (Save, "profile.txt");
		// Setting Level2 to the openActivate it already has writes no file, so a save happens only
		// on a change.
		File.Delete (file);
		Pin ("Level2").CurState = State.openActivate;
		Assert.False (File.Exists (file));
		GlobalConstant.mode = GlobalConstant.Mode.Expert;
		Pin ("Level2").CurState = State.curLocActiv;
		Pin ("Level3").CurState = State.openActivate;
		// In Expert, active states are saved as their inactive forms, while CurState still gives
		// back the active one.
		Assert.Equal (new[] { "Level2=curLocDiactiv", "Level3=openDiactivate" }, File.ReadAllLines (file));
		Assert.Equal (State.openActivate, Pin ("Level3").CurState);
		Assert.Equal ("Map/pin_state0", Find ("Level3").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("Map/pin_state3", Find ("Level2").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (Find ("Level3").GetComponent<HintMap> ().Ready);
	}

	[Fact]
	public void TheMapStaysShutWithAnItemInHand () {
		CoreGame.player.itemInHand = "key";
		Assert.Contains ("map closed", Scene.Command ("click GlobalMap"));
	}

	[Fact]
	public void AnOpenDiaryClosesBeforeTheMapOpens () {
		// Marking the diary open makes the map click run the diary's fade first; the alpha is then
		// compared to one decimal place.
		BaseDiary.BD.open = true;
		Assert.Contains ("map open", Scene.Command ("click GlobalMap"));
		Assert.False (BaseDiary.BD.open || BaseDiary.BD.Opened);
		Assert.Equal (0, Alpha ("Diary"), 1);
		// The callback left for the diary's close has run and been cleared.
		Assert.Null (CloseDiary.CloseEventClear);
	}

	[Fact]
	public void ClosedCurrentOrFixedLocationsAreNotTravelledTo () {
		// Level3 is closed and Level1 is current, so neither click asks for a load; Level2 is open
		// but has CanMove off.
		Click ("Level3");
		Click ("Level1");
		Pin ("Level2").CanMove = false;
		Click ("Level2");
		Assert.Null (Application.levelToLoad);
	}

	[Fact]
	public void TravellingClosesAnOpenCloseUp () {
		// Click leaves Level2 only requested, yet KP is already gone.
		Click ("kp_spot");
		Click ("Level2");
		Assert.Null (Find ("KP"));
		Assert.False (GlobalConstant._KPopened);
	}
}
