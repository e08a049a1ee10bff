/*
 * Checks how QuestionsManager loads and parses the question file and how it picks questions. load
 * builds the manager on an inactive object and sets its file field before activating it, so Awake
 * reads the test question resource. picks collects the ids that repeated choices return.
 * Individual Question lines are also built directly to check how their fields are parsed and when
 * a line is rejected.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The question bank: QuestionsManager loading the file in its Awake, and its picks.
/// </summary>
public class QuestionBankTests {

	/// <summary>
	/// A QuestionsManager whose Awake loads tests' Resources/TestQuestions.txt.
	/// </summary>
	private static QuestionsManager load(){
		UnityHost.Reset ();
		GameObject go = new GameObject ("QuestionsManager");
		// The object is kept inactive so Awake does not run until questionsFile has been set.
		go.SetActive (false);
		UnityHost.Set (go.AddComponent<QuestionsManager> (), "questionsFile", "TestQuestions");
		go.SetActive (true);
		return QuestionsManager.Instance;
	}

	private static HashSet<string> picks(QuestionsManager qm, int category, int times){
		HashSet<string> ids = new HashSet<string> ();
		for (int i = 0; i < times; i++) {
			qm.chooseAQuestion (category);
			// The set drops duplicates, so its size counts the distinct questions picked.
			ids.Add (qm.SelectedQuestion.Id);
		}
		return ids;
	}

	[Fact]
	public void shippedQuestionsLoadInEveryCategory(){
		Play.start ("game");
		for (int category = 1; category <= 5; category++) {
			QuestionsManager.Instance.chooseAQuestion (category);
			Question q = QuestionsManager.Instance.SelectedQuestion;
			Assert.Equal (category, q.Category);
			Assert.Equal (4, q.Answers.Count);
		}
	}

	[Fact]
	public void malformedLinesAreDroppedAndFieldsParsed(){
		PlayerPrefs.DeleteAll ();
		QuestionsManager qm = load ();
		// Of the category 1 lines only the two well-formed ones are ever picked.
		Assert.Equal (new HashSet<string> { "1_1", "1_2" }, picks (qm, 1, 20));

		qm.chooseAQuestion (2);
		Question other = qm.SelectedQuestion;
		Assert.Equal ("2_7", other.Id);
		Assert.Equal (0, other.CorrectAnswerIndex);
		Assert.Equal (Question.QuestionType.SOUND, other.Type);

		Question image = new Question ("2|1|Pregunta|a|b|c|d|4|IMG|foto");
		// The answer field is 1-based: a 4 gives index 3.
		Assert.Equal (3, image.CorrectAnswerIndex);
		Assert.Equal (Question.QuestionType.IMAGE, image.Type);
		Assert.Equal ("foto", image.ResourcesFileName);
		// An unknown type tag falls back to ONLY_TEXT instead of failing.
		Assert.Equal (Question.QuestionType.ONLY_TEXT, new Question ("1|1|P|a|b|c|d|1|XYZ").Type);
		// Lines with fewer than four answers are rejected.
		Assert.False (new Question ("4|1|Solo tres|a|b|c").loadedCorrectly ());
		// Answer numbers outside 1–4, such as 0 here and 5 below, are rejected.
		Assert.False (new Question ("5|1|Cero|a|b|c|d|0|TXT").loadedCorrectly ());
		Assert.False (new Question ("6|1|Pasado|a|b|c|d|5|TXT").loadedCorrectly ());
	}

	[Fact]
	public void picksRepeatNoneUntilTheCategoryIsUsedUp(){
		PlayerPrefs.DeleteAll ();
		QuestionsManager qm = load ();
		// Two picks use up both valid category 1 questions.
		Assert.Equal (2, picks (qm, 1, 2).Count);
		// Used up: a repeat is allowed instead of looping for ever.
		qm.chooseAQuestion (1);
		Assert.Equal (1, qm.SelectedQuestion.Category);
	}

	[Fact]
	public void questionsWithSavedProgressCountAsAsked(){
		PlayerPrefs.DeleteAll ();
		// Saving a wrong answer still marks this question as asked. Across ten reloads, 1_2 is
		// then the only category 1 pick.
		new Question ("1|1|P|a|b|c|d|2|TXT").saveProgress (false);
		for (int i = 0; i < 10; i++) {
			QuestionsManager qm = load ();
			qm.chooseAQuestion (1);
			Assert.Equal ("1_2", qm.SelectedQuestion.Id);
		}
	}
}
