using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// The player's save: a "level=state" line for each map location, in a file under
/// persistentDataPath.
/// </summary>
public class SaveProfile
{

		private string FilePath {
				get {
						return Path.Combine (Application.persistentDataPath, "profile.txt");
				}
		}

		private Dictionary<string, string> Read ()
		{
				Dictionary<string, string> states = new Dictionary<string, string> ();
				if (File.Exists (FilePath)) {
						foreach (string line in File.ReadAllLines (FilePath)) {
								string[] pair = line.Split ('=');
								states [pair [0]] = pair [1];
						}
				}
				return states;
		}

		public string CurrentScenes ()
		{
				return Application.loadedLevelName;
		}

		public void SaveMap (string level, string state)
		{
				Dictionary<string, string> states = Read ();
				states [level] = state;
				Directory.CreateDirectory (Application.persistentDataPath);
				File.WriteAllLines (FilePath, states.Select (s => s.Key + "=" + s.Value));
		}

		/// <summary>
		/// Restores the saved states, moves "current" from the location left behind to this scene's
		/// one and makes the map usable.
		/// </summary>
		public void LoadMap ()
		{
				Dictionary<string, string> states = Read ();
				Location left = null;
				foreach (Location l in GlobalMap.GM.Locations) {
						string state;
						if (states.TryGetValue (l.nameLevel, out state)) {
								l.CurState = (Location.StateLocation)Enum.Parse (typeof(Location.StateLocation), state);
								if (l.CurState == Location.StateLocation.curLocActiv || l.CurState == Location.StateLocation.curLocDiactiv) {
										left = l;
								}
						}
				}
				if (left != null) {
						GlobalMap.GM.CurrentLocation = left;
				}
				// A scene with no location of its own, such as a zone, keeps the one left behind.
				Location here = GlobalMap.GM.GetLocations (CurrentScenes ());
				if (here != null) {
						GlobalMap.GM.CurrentLocation = here;
				}
				GlobalConstant._mapYep = true;
				GlobalMap.GM.SetActive (true);
		}
}
