using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes the example builds, through the engine stand-in's frames and inputs.
/// </summary>
public static class Play {

	public static void start(string scene, string mode = "single", bool clearPrefs = true){
		UnityHost.Reset ();
		if (clearPrefs) {
			PlayerPrefs.DeleteAll ();
		}
		Scenes.Mode = mode;
		Scenes.register ();
		UnityHost.LoadScene (scene);
		UnityHost.Step ();
	}

	public static GameObject obj(string name){
		return UnityHost.ActiveObjects ().Find (o => o.name == name);
	}

	public static string text(string name){
		GameObject o = obj (name);
		return o ? o.GetComponent<Text> ().text : null;
	}

	public static TGameManager game {
		get { return (TGameManager)GameController.Instance.Manager; }
	}

	public static void exec(string command){
		Assert.True (Commands.exec (command));
	}

	/// <summary>
	/// Taps the wheel with its speed set so it stops with the segment under the pointer, and waits for
	/// the window the pick opens.
	/// </summary>
	public static void spinTo(int segment){
		spinToAngle ((segment - 1) * 60);
	}

	/// <summary>
	/// The same, stopping the wheel at the given angle.
	/// </summary>
	public static void spinToAngle(float angle){
		Roulette roulette = UnityEngine.Object.FindObjectOfType<Roulette> ();
		float start = roulette.transform.eulerAngles.z;
		float turn = ((angle - start) % 360 + 360) % 360 + 360;
		UnityHost.Set (roulette, "minSpeed", turn / 360);
		UnityHost.Set (roulette, "maxSpeed", turn / 360);
		exec ("tap");
		UnityHost.Run (2.5f);
	}

	/// <summary>
	/// Clicks the right answer, or a wrong one.
	/// </summary>
	public static void answer(bool right){
		int correct = QuestionsManager.Instance.getIndexOfCorrectAnswer ();
		TAnswerButton button = UnityHost.ActiveObjects ().Select (o => o.GetComponent<TAnswerButton> ()).First (b => b && (b.AnswerIndex == correct) == right);
		exec ("click " + button.name);
	}

	public static int count(string log, string line){
		return log.Split ('\n').Count (l => l.Trim () == line);
	}

	/// <summary>
	/// What the action logs.
	/// </summary>
	public static string output(Action action){
		TextWriter console = Console.Out;
		StringWriter captured = new StringWriter ();
		Console.SetOut (captured);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return captured.ToString ();
	}
}
