/*
 * Each test drives the single-player game scene with taps, clicks and timed frames through the
 * Play helpers. It asserts on the visible windows, the label texts, the sounds and ads written to
 * the console, and the values saved in PlayerPrefs. Timed waits such as 1.6 s or 2 s let a result
 * window close before the next spin. Some tests restart the scene with prefs kept, to check what a
 * finished game leaves saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The single-player game scene, driven as a player would: taps, clicks and simulated time.
/// </summary>
public class SinglePlayerTests {

	[Fact]
	public void tapSpinsTheWheelOnceUntilTheQuestionIsAnswered(){
		start ("game");
		Assert.NotNull (obj ("TapRoulettePanel"));
		Roulette roulette = Object.FindObjectOfType<Roulette> ();
		// spinTo(2) stops the wheel at (2 − 1) × 60 = 60°. The second tap comes while the question
		// is open, so only one spin sound is logged.
		string log = output (() => {
			spinTo (2);
			Assert.Null (obj ("TapRoulettePanel"));
			Assert.Equal (60, roulette.transform.eulerAngles.z, 2);
			exec ("tap");
		});
		Assert.Equal (1, count (log, "Sound: bsi_000302"));
		// The first spin records that the tap panel was shown, so a restart with kept prefs no
		// longer opens it.
		Assert.Equal (1, PlayerPrefs.GetInt (TSettings.PP_SHOWN_PNL_TAP_ROULETTE));

		answer (true);
		// Once the question has been answered, a tap spins the wheel again.
		Assert.Equal (1, count (output (() => exec ("tap")), "Sound: bsi_000302"));

		start ("game", clearPrefs: false);
		Assert.Null (obj ("TapRoulettePanel"));
	}

	[Fact]
	public void theSegmentUnderThePointerIsTheCategory(){
		start ("game");
		// Each angle is paired with the category the test expects the wheel to pick when it stops
		// there.
		float[] angles = { 100, 215, 20 };
		int[] categories = { 3, 5, 1 };
		for (int i = 0; i < angles.Length; i++) {
			spinToAngle (angles[i]);
			Assert.Equal (categories[i], CategorySelector.Instance.CurrentCategory);
			Assert.Equal (categories[i], QuestionsManager.Instance.SelectedQuestion.Category);
			answer (false);
			UnityHost.Run (2);
		}
	}

	[Fact]
	public void aCategoryOpensItsQuestionOneSecondAfterTheStop(){
		start ("game");
		// Both speeds of 1.5 are what spinToAngle would set for 540° of turn. The question window
		// is still closed at 1.1 s and open by 2.1 s.
		UnityHost.Set (Object.FindObjectOfType<Roulette> (), "minSpeed", 1.5f);
		UnityHost.Set (Object.FindObjectOfType<Roulette> (), "maxSpeed", 1.5f);
		exec ("tap");
		UnityHost.Run (1.1f);
		Assert.Null (obj ("QuestionWin"));
		UnityHost.Run (1);
		Assert.NotNull (obj ("QuestionWin"));
		Question q = QuestionsManager.Instance.SelectedQuestion;
		Assert.Equal (4, q.Category);
		Assert.Equal ("Fotografía", text ("CategoryLabel"));
		// The timer reads 19 right after the question opens.
		Assert.Equal ("19", text ("TimerText"));
		for (int i = 1; i <= 4; i++) {
			Assert.Contains (text ("Answer" + i), q.Answers);
		}
		// An image question puts its text in the photo panel's label instead of the plain one.
		if (q.Type == Question.QuestionType.IMAGE) {
			Assert.Equal (q.QuestionText, text ("PhotoQuestionText"));
		} else {
			Assert.Equal (q.QuestionText, text ("QuestionText"));
		}
	}

	[Fact]
	public void anImageQuestionShowsThePhotoPanel(){
		PlayerPrefs.DeleteAll ();
		// Saving progress for two category 4 questions leaves the photo question as the next
		// category 4 pick.
		new Question ("1|4|P|a|b|c|d|1").saveProgress ();
		new Question ("2|4|P|a|b|c|d|1").saveProgress ();
		start ("game", clearPrefs: false);
		spinTo (4);
		Assert.Null (obj ("QuestionPanel"));
		Assert.Equal ("¿Qué muestra esta foto?", text ("PhotoQuestionText"));
		Assert.Equal ("faro", obj ("Photo").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void theWildcardRaisesTheStreakAndOpensTheCategoryChoice(){
		start ("game");
		// Segment 6 is the wildcard: it fills the streak to 3/3 and opens the category choice
		// instead of a question.
		string log = output (() => spinTo (6));
		Assert.Contains ("Sound: bsi_000309", log);
		Assert.Equal ("Aciertos 3/3", text ("SuccessLabel"));
		Assert.NotNull (obj ("WildcardWin"));
		Assert.Null (obj ("QuestionWin"));
	}

	[Fact]
	public void atZeroTheQuestionTimesOutAndFails(){
		start ("game");
		spinTo (1);
		// Twenty seconds run the timer down to 0. The timeout counts as a failed answer, disables
		// every button and marks only the correct one green.
		string log = output (() => UnityHost.Run (20));
		Assert.Contains ("Sound: bsi_000306", log);
		Assert.NotNull (obj ("TimeoutPanel"));
		Assert.Equal ("0", text ("TimerText"));
		Assert.Equal ("Ronda 2/5", text ("RoundLabel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("pp_failed_answers_in_history"));
		int correct = QuestionsManager.Instance.getIndexOfCorrectAnswer ();
		for (int i = 1; i <= 4; i++) {
			TAnswerButton b = obj ("Answer" + i).GetComponent<TAnswerButton> ();
			Assert.Equal (b.AnswerIndex == correct ? Scenes.Green : Color.white, b.GetComponent<Image> ().color);
			Assert.False (b.GetComponent<Button> ().interactable);
		}
		// The timeout window closes within the next 4 seconds.
		UnityHost.Run (4);
		Assert.Null (obj ("QuestionWin"));
	}

	[Fact]
	public void aRightAnswerScoresAndARightThenWrongResetsTheStreak(){
		start ("game");
		spinTo (2);
		string log = output (() => answer (true));
		Assert.Contains ("Sound: bsi_000301", log);
		Assert.NotNull (obj ("CorrectPanel"));
		Assert.Equal ("Puntos: 1", text ("ScoreLabel"));
		Assert.Equal ("Aciertos 1/3", text ("SuccessLabel"));
		Question first = QuestionsManager.Instance.SelectedQuestion;
		Assert.Equal (1, first.getProgressCorrectAnswer ());
		Assert.Equal (1, PlayerPrefs.GetInt ("pp_correct_answers_in_imagery"));
		// Waiting 1.6 s closes the right-answer window before the next spin.
		UnityHost.Run (1.6f);
		Assert.Null (obj ("QuestionWin"));

		spinTo (3);
		int correct = QuestionsManager.Instance.getIndexOfCorrectAnswer ();
		log = output (() => answer (false));
		Assert.Contains ("Sound: bsi_000300", log);
		Assert.NotNull (obj ("WrongPanel"));
		Assert.Equal ("Aciertos 0/3", text ("SuccessLabel"));
		// A miss resets the streak to 0 and moves the round on, but leaves the score at 1.
		Assert.Equal ("Ronda 2/5", text ("RoundLabel"));
		Assert.Equal ("Puntos: 1", text ("ScoreLabel"));
		Assert.Equal (1, QuestionsManager.Instance.SelectedQuestion.getProgressWrongAnswer ());
		Assert.Equal (1, PlayerPrefs.GetInt ("pp_failed_answers"));
		foreach (TAnswerButton b in new[] { obj ("Answer1"), obj ("Answer2"), obj ("Answer3"), obj ("Answer4") }.Select (o => o.GetComponent<TAnswerButton> ())) {
			Color shown = b.GetComponent<Image> ().color;
			// The correct button is green. Every other button is red or white, so only the clicked
			// wrong one needs to change color.
			Assert.True (b.AnswerIndex == correct ? shown.Equals (Scenes.Green) : shown.Equals (Scenes.Red) || shown.Equals (Color.white));
		}
	}

	[Fact]
	public void theStreakThresholdOpensTheChoiceAndTheNextRightAnswerWinsTheCategory(){
		start ("game");
		// Three right answers in a row on segments 1–3 reach the 3/3 threshold. The choice window
		// then opens once the last feedback has had 1 s.
		for (int i = 0; i < 3; i++) {
			Assert.Null (obj ("WildcardWin"));
			spinTo (1 + i);
			answer (true);
		}
		UnityHost.Run (1);
		Assert.Equal ("Aciertos 3/3", text ("SuccessLabel"));
		Assert.NotNull (obj ("WildcardWin"));

		exec ("click Cat4");
		Assert.Null (obj ("WildcardWin"));
		Assert.Equal ("Fotografía", text ("CategoryLabel"));
		Assert.Equal (4, QuestionsManager.Instance.SelectedQuestion.Category);
		// A right answer on the chosen category completes it and resets the streak to 0.
		answer (true);
		Assert.NotNull (obj ("CategoryCompletedWin"));
		Assert.NotNull (obj ("CompletedCat4"));
		Assert.Null (obj ("CompletedCat1"));
		Assert.Equal ("completada Fotografía", obj ("CatIcon4").GetComponent<Image> ().sprite.name);
		Assert.Null (obj ("CatIcon1").GetComponent<Image> ().sprite);
		Assert.Equal ("Categorías completadas 1/5", text ("CompletedLabel"));
		Assert.Equal ("Aciertos 0/3", text ("SuccessLabel"));
		exec ("click CloseCompletedButton");
		Assert.Null (obj ("CategoryCompletedWin"));

		// A completed category is hidden from the next choice.
		spinTo (6);
		Assert.Null (obj ("Cat4"));
		Assert.NotNull (obj ("Cat1"));
	}

	[Fact]
	public void winningEveryCategoryEndsTheGameAndSavesTheBestScore(){
		start ("game");
		string log = output (() => {
			// Each pass uses the wildcard to win one of the five categories. After the fifth the
			// game ends with a best score of 5.
			for (int k = 1; k <= 5; k++) {
				spinTo (6);
				exec ("click Cat" + k);
				answer (true);
				UnityHost.Run (2);
			}
		});
		Assert.Contains ("Sound: bsi_000307", log);
		// Exactly one ad is shown per finished game, of either kind.
		Assert.Equal (1, count (log, "AdsHandler: showing interstitial ad") + count (log, "AdsHandler: showing video ad"));
		Assert.NotNull (obj ("GameOverWin"));
		Assert.Equal (5, ScoresHandler.Instance.getBestScoreByID (Scenes.RankingId));
		// After the game ends a tap no longer spins the wheel.
		Assert.Equal (0, count (output (() => exec ("tap")), "Sound: bsi_000302"));
	}

	[Fact]
	public void runningOutOfRoundsEndsTheGameAndTheBestScoreLasts(){
		start ("game");
		spinTo (1);
		answer (true);
		UnityHost.Run (2);
		string log = output (() => {
			// After one right answer, five misses use up the five rounds. The game-over window
			// stays closed until the last one.
			for (int i = 0; i < 5; i++) {
				Assert.Null (obj ("GameOverWin"));
				spinTo (2);
				answer (false);
				UnityHost.Run (2);
			}
		});
		Assert.Contains ("Sound: bsi_000308", log);
		Assert.Equal (1, count (log, "AdsHandler: showing interstitial ad") + count (log, "AdsHandler: showing video ad"));
		Assert.NotNull (obj ("GameOverWin"));
		Assert.Equal (0, count (output (() => exec ("tap")), "Sound: bsi_000302"));

		start ("game", clearPrefs: false);
		// The single point is kept as the best score and shown on the restarted scene.
		Assert.Equal (1, ScoresHandler.Instance.getBestScoreByID (Scenes.RankingId));
		Assert.Equal ("Puntos: 1", text ("ScoreLabel"));
	}
}
