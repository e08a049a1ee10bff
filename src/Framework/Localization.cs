using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from Resources/Localization.txt (key=value lines).
/// </summary>
public static class Localization {

	private static Dictionary<string, string> texts;

	/// <summary>
	/// The key itself when it has no text.
	/// </summary>
	public static string Get(string key){
		if (texts == null) {
			texts = new Dictionary<string, string> ();
			string[] lines = FilesUtil.getLinesFromFile ("Localization", '\n');
			if (lines != null) {
				foreach (string line in lines) {
					int at = line.IndexOf ('=');
					if (at > 0) {
						texts [line.Substring (0, at).Trim ()] = line.Substring (at + 1).Trim ();
					}
				}
			}
		}
		string text;
		return texts.TryGetValue (key, out text) ? text : key;
	}
}
