// Stand-in for Unity's PlayerPrefs and Resources. Unity can't run here: PlayerPrefs are kept in a file
// beside the running program (so they last between runs, as on a device), and Resources are read from
// the Resources folder beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Typed like Unity: a key read as another type than it was stored gives the default.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> values;

		private static string file {
			get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, object> data {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							string[] parts = line.Split('\t');
							values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2]) : parts[2];
						}
					}
				}
				return values;
			}
		}

		private static void save(){
			File.WriteAllLines(file, data.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + kv.Key + "\t" + kv.Value));
		}

		public static int GetInt(string key, int defaultValue = 0){
			object v;
			return data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = ""){
			object v;
			return data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value){
			data[key] = value;
			save();
		}

		public static void SetString(string key, string value){
			data[key] = value;
			save();
		}

		public static bool HasKey(string key){
			return data.ContainsKey(key);
		}

		public static void DeleteAll(){
			data.Clear();
			save();
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class Sprite : Object {
	}

	public static class Resources {
		/// <summary>
		/// A TextAsset (text) or a Sprite (name) from Resources/, path without extension; null when missing.
		/// </summary>
		public static T Load<T>(string path) where T : Object {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (found == null) {
				return null;
			}
			if (typeof(T) == typeof(TextAsset)) {
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) } as T;
			}
			return new Sprite { name = Path.GetFileName(path) } as T;
		}
	}
}
