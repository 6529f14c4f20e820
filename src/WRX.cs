using UnityEngine;
using System.IO;

/// <summary>
/// The game's texts: "ID=text" lines of Strings.txt under Application.dataPath.
/// </summary>
public class WRX
{

		public string GetStringByID (string id)
		{
				foreach (string line in File.ReadAllLines (Path.Combine (Application.dataPath, "Strings.txt"))) {
						if (line.StartsWith (id + "=")) {
								return line.Substring (id.Length + 1);
						}
				}
				return id;
		}
}
