/*
 * Each test starts the menu scene after the saved prefs have been filled, either by playing a game
 * or by writing them directly. It then reads the score label, reads the saved prefs, or captures
 * what a button click writes to the console.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The main menu scene: the best score and the URL button.
/// </summary>
public class MainMenuTests {

	[Fact]
	public void theMenuShowsTheBestScoreAGameSaved(){
		// The game start clears prefs, so this run's best score is the only one saved.
		start ("game");
		spinTo (1);
		answer (true);
		UnityHost.Run (2);
		spinTo (2);
		answer (true);
		// Prefs are kept so the menu reads the best score of 2 that the two right answers saved.
		start ("menu", clearPrefs: false);
		Assert.Equal ("Puntos: 2", text ("ScoreLabel"));
	}

	[Fact]
	public void theStoredCorrectCountIsRaisedToTheBestScoreButNeverLowered(){
		PlayerPrefs.DeleteAll ();
		ScoresHandler.Instance.saveBestScore (Scenes.RankingId, 4);
		PlayerPrefs.SetString (TSettings.PP_CORRECT_ANSWERS, "1");
		// The stored count of 1 is below the best score of 4, so starting the menu raises it to 4.
		start ("menu", clearPrefs: false);
		Assert.Equal ("4", PlayerPrefs.GetString (TSettings.PP_CORRECT_ANSWERS));

		PlayerPrefs.SetString (TSettings.PP_CORRECT_ANSWERS, "9");
		// A later frame leaves the stored 9 as it is, even though 9 is above the best score: the
		// menu raises the value but never lowers it.
		UnityHost.Run (1);
		Assert.Equal ("9", PlayerPrefs.GetString (TSettings.PP_CORRECT_ANSWERS));
		Assert.Equal ("Puntos: 4", text ("ScoreLabel"));
	}

	[Fact]
	public void theUrlButtonOpensItsUrl(){
		start ("menu");
		Assert.Contains ("OpenURL: https://trivia.example/", output (() => exec ("click WebButton")));
	}
}
