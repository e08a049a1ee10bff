/*
 * Builds one scene and then drives it from standard input. Main picks the game mode and the scene
 * from its arguments, registers the scene builders and loads the scene. It then prints the screen
 * and runs one command per line until input ends or "quit" is typed. Each command acts on the
 * scene's active objects, advances simulated time and prints the screen again.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene named on the command line, then runs typed commands and prints the screen.
/// </summary>
public static class Program {

	public static void Main(string[] args){
		// Mode must be set before LoadScene, because the game scene's builder reads it while
		// building; for example, arguments "game local" build a two-player local game.
		Scenes.Mode = args.Length > 1 ? args[1] : "single";
		// Builders are registered before any scene is loaded, so the scene name given on the
		// command line can be found.
		Scenes.register ();
		UnityHost.LoadScene (args.Length > 0 ? args[0] : "game");
		UnityHost.Step ();
		Commands.printScreen ();

		string line;
		// The loop ends when ReadLine returns null at end of input, or when exec returns false for
		// "quit".
		while ((line = Console.ReadLine ()) != null) {
			// A failing command, such as "wait abc" or "click" with no name, prints its exception
			// and the next line is still read.
			try {
				if (!Commands.exec (line)) {
					break;
				}
			} catch (Exception e) {
				Console.WriteLine ("Exception: " + e);
			}
		}
	}
}

/// <summary>
/// The typed commands: tap, click NAME, type NAME TEXT, wait SECONDS, quit.
/// </summary>
public static class Commands {

	/// <summary>
	/// Simulated seconds run after each command but wait.
	/// </summary>
	public const float SecondsAfterCommand = 2f;

	public static bool exec(string line){
		// The line splits into at most three parts, so "type Player1Input Ana Pérez" keeps "Ana
		// Pérez" whole as the text; an empty line gives one empty part and falls to the help
		// message.
		string[] parts = line.Trim ().Split (new[] { ' ' }, 3);
		switch (parts[0]) {
		case "quit":
			return false;
		case "tap":
			GameObject wheel = UnityHost.ActiveObjects ().Find (o => o.tag == "roulette");
			UnityHost.Touch (wheel ? (Vector2)wheel.transform.position : Vector2.zero);
			break;
		case "click":
			GameObject target = find (parts[1]);
			Button button = target ? target.GetComponent<Button> () : null;
			// Invoking onClick directly would skip the interactable check a real click makes, so
			// that check is repeated here.
			if (button && button.interactable) {
				button.onClick.Invoke ();
			} else {
				Console.WriteLine ("No button to click: " + parts[1]);
			}
			break;
		case "type":
			GameObject field = find (parts[1]);
			InputField input = field ? field.GetComponent<InputField> () : null;
			if (input) {
				input.text = parts.Length > 2 ? parts[2] : "";
				// onEndEdit is raised by hand so that listeners such as the 1v1 name fields react
				// as if editing had ended.
				input.onEndEdit.Invoke (input.text);
			} else {
				Console.WriteLine ("No field to type in: " + parts[1]);
			}
			break;
		case "wait":
			// The invariant culture makes "1.5" parse the same on every locale; wait returns
			// early, so it does not add SecondsAfterCommand on top.
			UnityHost.Run (float.Parse (parts[1], CultureInfo.InvariantCulture));
			printScreen ();
			return true;
		default:
			Console.WriteLine ("Commands: tap, click NAME, type NAME TEXT, wait SECONDS, quit");
			return true;
		}
		UnityHost.Run (SecondsAfterCommand);
		printScreen ();
		return true;
	}

	private static GameObject find(string name){
		// The first active object whose name matches exactly, or null when there is none.
		return UnityHost.ActiveObjects ().Find (o => o.name == name);
	}

	/// <summary>
	/// The open windows, then every visible text, field and sprite by object name.
	/// </summary>
	public static void printScreen(){
		var active = UnityHost.ActiveObjects ();
		// The time is printed with one decimal, and "windows" lists each active object that has a
		// UIBaseWindow.
		Console.WriteLine ("--- " + Time.time.ToString ("0.0", CultureInfo.InvariantCulture) + " s | windows: " + string.Join (", ", active.Where (o => o.GetComponent<UIBaseWindow> ()).Select (o => o.name)));
		foreach (GameObject o in active) {
			Text text = o.GetComponent<Text> ();
			InputField input = o.GetComponent<InputField> ();
			Image image = o.GetComponent<Image> ();
			// A non-empty Text wins, otherwise an InputField is shown in brackets; objects that
			// end up showing nothing are not printed.
			string shown = text && text.text != "" ? text.text : input ? "[" + input.text + "]" : "";
			if (image && image.sprite) {
				shown += " <" + image.sprite.name + ">";
			}
			// The colours are compared exactly with Scenes.Green and Scenes.Red, so only images
			// painted with those same values get a colour label.
			if (image && image.color.Equals (Scenes.Green)) {
				shown += " (verde)";
			} else if (image && image.color.Equals (Scenes.Red)) {
				shown += " (rojo)";
			}
			if (shown != "") {
				Console.WriteLine ("  " + o.name + ": " + shown.Trim ());
			}
		}
	}
}
