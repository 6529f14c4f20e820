using UnityEngine;
using System.IO;

/// <summary>
/// The game's texts: "ID=text" lines of Strings.txt under Application.dataPath.
/// </summary>
public class WRX
{
		private string[] lines;

		public string GetStringByID (string id)
		{
				if (lines == null) {
						lines = File.ReadAllLines (Path.Combine (Application.dataPath, "Strings.txt"));
				}
				foreach (string line in lines) {
						if (line.StartsWith (id + "=")) {
								return line.Substring (id.Length + 1);
						}
				}
				return id;
		}
}
