// Stand-in for the Gamedonia backend server and its Unity SDK (Gamedonia.Backend, its Models and
// GamedoniaJSON). The real service can't be reached here: this keeps its accounts and collections in
// memory, read from backend.json beside the program, and answers at once. A failure sets the last
// error and calls back with false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Gamedonia.Backend.Models;
using GamedoniaJSON;
using UnityEngine;

namespace GamedoniaJSON {

	/// <summary>
	/// JSON to plain objects: Dictionary, List, string, long, double, bool.
	/// </summary>
	public static class Json {
		public static object Deserialize(string text){
			using (JsonDocument doc = JsonDocument.Parse(text)) {
				return convert(doc.RootElement);
			}
		}

		private static object convert(JsonElement e){
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				return e.EnumerateObject().ToDictionary(p => p.Name, p => convert(p.Value));
			case JsonValueKind.Array:
				return e.EnumerateArray().Select(convert).ToList();
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}

namespace Gamedonia.Backend.Models {

	public class GDError {
		public string message;

		public override string ToString(){
			return "Gamedonia error: " + message;
		}
	}
}

namespace Gamedonia.Backend {

	public class GamedoniaBackend : MonoBehaviour {
		public enum CredentialsType {
			Email,
			Facebook
		}

		public static GamedoniaBackend INSTANCE;
		private static GDError lastError;
		private static Dictionary<string, object> store;
		internal string user;

		private void Awake(){
			INSTANCE = this;
		}

		public static GDError getLastError(){
			return lastError;
		}

		internal static Dictionary<string, object> data {
			get {
				if (store == null) {
					store = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Gamedonia", "backend.json")));
				}
				return store;
			}
		}

		/// <summary>
		/// False, with the error kept, when there is no backend or (needsUser) no one has logged in.
		/// </summary>
		internal static bool check(bool needsUser){
			string error = INSTANCE == null ? "the backend is not initialised" : needsUser && INSTANCE.user == null ? "no user session" : null;
			if (error != null) {
				lastError = new GDError { message = error };
			}
			return error == null;
		}

		internal static void fail(string message){
			lastError = new GDError { message = message };
		}
	}

	public static class GamedoniaUsers {
		public static void LoginUserWithEmail(string email, string password, Action<bool> callback){
			if (!GamedoniaBackend.check(false)) {
				callback(false);
				return;
			}
			bool known = ((List<object>)GamedoniaBackend.data["accounts"]).Cast<Dictionary<string, object>>()
				.Any(a => (string)a["email"] == email && (string)a["password"] == password);
			if (known) {
				GamedoniaBackend.INSTANCE.user = email;
			} else {
				GamedoniaBackend.fail("invalid credentials for " + email);
			}
			callback(known);
		}

		public static void UpdateUser(Dictionary<string, object> profile, Action<bool> callback, bool overwrite){
			callback(GamedoniaBackend.check(true));
		}

		/// <summary>
		/// Only e-mail accounts exist here; other credentials are refused.
		/// </summary>
		public static void Authenticate(GamedoniaBackend.CredentialsType type, Dictionary<string, object> credentials, Action<bool> callback){
			GamedoniaBackend.fail(type + " credentials are not available here");
			callback(false);
		}
	}

	public static class GamedoniaData {
		private static List<object> collection(string name){
			Dictionary<string, object> all = (Dictionary<string, object>)GamedoniaBackend.data["collections"];
			if (!all.ContainsKey(name)) {
				all[name] = new List<object>();
			}
			return (List<object>)all[name];
		}

		/// <summary>
		/// The collection's records, at most limit (the query is not filtered here).
		/// </summary>
		public static void Search(string collectionName, string query, int limit, Action<bool, IList> callback){
			if (!GamedoniaBackend.check(true)) {
				callback(false, null);
				return;
			}
			callback(true, collection(collectionName).Take(limit).ToList());
		}

		/// <summary>
		/// Adds the record with a new _id.
		/// </summary>
		public static void Create(string collectionName, Dictionary<string, object> entity, Action<bool, IDictionary> callback){
			if (!GamedoniaBackend.check(true)) {
				callback(false, null);
				return;
			}
			Dictionary<string, object> record = new Dictionary<string, object>(entity);
			record["_id"] = Guid.NewGuid().ToString("N");
			collection(collectionName).Add(record);
			callback(true, record);
		}
	}
}
