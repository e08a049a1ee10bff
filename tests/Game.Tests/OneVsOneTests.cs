/*
 * Drives the game scene in "local" and "online" modes through the Play helpers and asserts on
 * named objects, label texts and the manager's PlayerTurn and PlayerWin. In those two values 0 is
 * the first player, 1 the second and -1 a tie. startLocal types two names and continues, and
 * wrongAnswer plays one miss and waits out its windows. winnerOf skips play altogether: it writes
 * the manager's private player counts, categories and scores, then calls finishGame directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Local and online 1v1 in the game scene: names, turns, the info panel and the result.
/// </summary>
public class OneVsOneTests {

	/// <summary>
	/// Leaves Ana as player 0 and Luis as player 1, with Ana to play.
	/// </summary>
	private static void startLocal(){
		start ("game", "local");
		exec ("type Player1Input Ana");
		exec ("type Player2Input Luis");
		exec ("click ContinueButton");
	}

	/// <summary>
	/// The 3 seconds cover the wrong-answer feedback (1.6 s) and the next-turn window (1.2 s) that
	/// the turn test times below.
	/// </summary>
	private static void wrongAnswer(){
		spinTo (1);
		answer (false);
		UnityHost.Run (3);
	}

	[Fact]
	public void typedNamesAreSavedShownAndRefilled(){
		start ("game", "local");
		Assert.NotNull (obj ("OneVsOneWin"));
		Assert.NotNull (obj ("InfoWin"));
		// The continue button appears only when both name fields are filled.
		Assert.Null (obj ("ContinueButton"));
		exec ("type Player1Input Ana");
		Assert.Null (obj ("ContinueButton"));
		exec ("type Player2Input Luis");
		Assert.NotNull (obj ("ContinueButton"));
		Assert.Equal ("Ana", text ("P1Name"));
		Assert.Equal ("Luis", text ("P2Name"));
		Assert.Equal ("Luis", PlayerPrefs.GetString (TSettings.PP_PLAYER2_NAME));

		// With no text the command empties the field. The button hides, but the saved name stays
		// Ana rather than being overwritten with an empty one.
		exec ("type Player1Input");
		Assert.Null (obj ("ContinueButton"));
		Assert.Equal ("Ana", PlayerPrefs.GetString (TSettings.PP_PLAYER1_NAME));
		exec ("type Player1Input Eva");
		exec ("click ContinueButton");
		Assert.Null (obj ("OneVsOneWin"));

		// Restarting without clearing prefs refills both fields from the saved names, so the
		// button shows at once.
		start ("game", "local", clearPrefs: false);
		Assert.Equal ("Eva", obj ("Player1Input").GetComponent<InputField> ().text);
		Assert.Equal ("Luis", obj ("Player2Input").GetComponent<InputField> ().text);
		Assert.NotNull (obj ("ContinueButton"));
	}

	[Fact]
	public void aWrongAnswerPassesTheTurnAndARightOneKeepsIt(){
		startLocal ();
		spinTo (2);
		answer (true);
		Assert.Equal ("Puntos: 1", text ("P1Points"));
		Assert.Equal ("Aciertos 1/3", text ("P1Success"));
		Assert.NotNull (obj ("P1Turn"));
		// 1.6 s lets the right-answer feedback close before the next spin.
		UnityHost.Run (1.6f);

		spinTo (3);
		answer (false);
		Assert.NotNull (obj ("P2Turn"));
		Assert.Null (obj ("P1Turn"));
		Assert.Equal ("Aciertos 0/3", text ("P1Success"));
		// Ana's miss both passes the turn and moves the round label on.
		Assert.Equal ("Ronda 2/5", text ("RoundLabel1v1"));
		Assert.Equal (1, game.PlayerTurn);
		UnityHost.Run (1.6f);
		// The next-turn window naming Luis opens 1.6 s after the miss and closes 1.2 s later.
		Assert.NotNull (obj ("NextTurnWin"));
		Assert.Equal ("Luis", text ("NextPlayerName"));
		UnityHost.Run (1.2f);
		Assert.Null (obj ("NextTurnWin"));

		// Luis wins a category: his points and icon, not Ana's.
		spinTo (6);
		// Segment 6 opens the category choice rather than a question, so Cat5 can be clicked
		// directly.
		exec ("click Cat5");
		answer (true);
		Assert.Equal ("Puntos: 1", text ("P2Points"));
		Assert.Equal ("Puntos: 1", text ("P1Points"));
		Assert.NotNull (obj ("P2Cat5").GetComponent<Image> ().sprite);
		Assert.Null (obj ("P1Cat5").GetComponent<Image> ().sprite);
		Assert.Equal (1, game.PlayerTurn);
	}

	[Fact]
	public void categoriesDecideTheWinnerBeforePoints(){
		// Ana wins category 1 and its point, then misses. Luis then scores 2 points on two plain
		// questions.
		startLocal ();
		spinTo (6);
		exec ("click Cat1");
		answer (true);
		UnityHost.Run (3);
		wrongAnswer ();
		for (int i = 0; i < 2; i++) {
			spinTo (2);
			answer (true);
			UnityHost.Run (2);
		}
		// Four alternating misses run out the rounds, and the result window stays closed before
		// each one. Ana wins on categories, 1 to 0, although Luis has more points.
		string log = output (() => {
			for (int i = 0; i < 4; i++) {
				Assert.Null (obj ("ResultWin"));
				wrongAnswer ();
			}
		});
		Assert.Contains ("Sound: bsi_000307", log);
		Assert.Equal (0, game.PlayerWin);
		Assert.Equal ("¡Fin de la partida!", text ("ResultTitle"));
		Assert.Equal ("Gana Ana con 1 categorías y con 1 puntos. Su rival, Luis con 0 categorías y con 2 puntos.", text ("ResultText"));
	}

	[Fact]
	public void pointsDecideWhenCategoriesTieAndEqualPointsTie(){
		// Five misses with no points at all end the default game as a tie, -1.
		startLocal ();
		string log = output (() => {
			for (int i = 0; i < 5; i++) {
				wrongAnswer ();
			}
		});
		Assert.Contains ("Sound: bsi_000308", log);
		Assert.Equal (-1, game.PlayerWin);
		Assert.Equal ("¡Empate!", text ("ResultTitle"));
		Assert.Equal ("Los dos jugadores terminan con 0 puntos.", text ("ResultText"));

		startLocal ();
		// With only two rounds, Ana's one point and the two misses that follow end the game.
		// Categories are tied at 0, so points make Ana, player 0, the winner.
		UnityHost.Set (game, "totalRounds", 2);
		spinTo (4);
		answer (true);
		UnityHost.Run (2);
		wrongAnswer ();
		wrongAnswer ();
		Assert.Equal (0, game.PlayerWin);
		Assert.NotNull (obj ("ResultWin"));
	}

	/// <summary>
	/// A game set up with more players, ended with the given categories and points per player.
	/// </summary>
	private static int winnerOf(int[] categories, int[] points){
		start ("game", "local");
		UnityHost.Set (game, "totalPlayersPlaying", categories.Length);
		// Each list is just 1..n, so only the count of categories per player matters to
		// finishGame.
		UnityHost.Set (game, "playersCategoriesCompleted", categories.Select (n => Enumerable.Range (1, n).ToList ()).ToList ());
		UnityHost.Set (game, "playersScores", points.ToList ());
		game.finishGame ();
		return game.PlayerWin;
	}

	[Fact]
	public void withMorePlayersTheCategoryLeaderWinsAndOnlyTiedLeadersComparePoints(){
		// Player 2 leads with 3 categories and wins despite having the fewest points.
		Assert.Equal (2, winnerOf (new[] { 2, 2, 3 }, new[] { 5, 0, 1 }));
		// Players 0 and 1 tie at 2 categories, and player 1 wins on 2 points against 1. Player 2's
		// 9 points are ignored.
		Assert.Equal (1, winnerOf (new[] { 2, 2, 1 }, new[] { 1, 2, 9 }));
		// All three players tie on categories, so player 2's 5 points win.
		Assert.Equal (2, winnerOf (new[] { 1, 1, 1 }, new[] { 3, 3, 5 }));
		// Players 0 and 2 tie on both 3 categories and 2 points, giving -1. Player 1's 9 points
		// never count.
		Assert.Equal (-1, winnerOf (new[] { 3, 1, 3 }, new[] { 2, 9, 2 }));
	}

	[Fact]
	public void owningEveryCategoryEndsTheGameAndLeavesTheBestScore(){
		PlayerPrefs.DeleteAll ();
		ScoresHandler.Instance.saveBestScore (Scenes.RankingId, 3);
		start ("game", "local", clearPrefs: false);
		exec ("click ContinueButton");
		// Ana wins every category through the wildcard segment, and each right answer keeps her
		// turn.
		for (int k = 1; k <= 5; k++) {
			spinTo (6);
			exec ("click Cat" + k);
			answer (true);
			UnityHost.Run (3);
		}
		Assert.NotNull (obj ("ResultWin"));
		Assert.Equal (0, game.PlayerWin);
		// The seeded best score of 3 is still stored after this 1v1 ending.
		Assert.Equal (3, ScoresHandler.Instance.getBestScoreByID (Scenes.RankingId));
	}

	[Fact]
	public void onlineOpensOnlyTheInfoPanelAndARightAnswerKeepsTheWheelLocked(){
		// Online mode opens only the info panel, with no name entry.
		start ("game", "online");
		Assert.NotNull (obj ("InfoWin"));
		Assert.Null (obj ("OneVsOneWin"));
		spinTo (1);
		answer (true);
		UnityHost.Run (2);
		// After a right answer the tap logs no spin sound, so the wheel stays locked.
		Assert.Equal (0, count (output (() => exec ("tap")), "Sound: bsi_000302"));
	}

	[Fact]
	public void typingBothNamesAsksForImmersiveModeWhenTheSettingIsOn(){
		start ("game", "local");
		// Typing one name alone does not request immersive mode, even before the setting is
		// checked.
		Assert.DoesNotContain ("ImmersiveMode", output (() => exec ("type Player1Input Ana")));
		GameSettings.Instance.ENABLE_ANDROID_IMMERSIVE_MODE = true;
		Assert.Contains ("ImmersiveMode: enabled", output (() => exec ("type Player2Input Luis")));
	}
}
