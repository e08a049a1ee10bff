using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that loads and manage all questions.
/// </summary>
public class QuestionsManager : Singleton<QuestionsManager> {

	private List<Question> questions;
	private List<Question> questionsAsked = new List<Question>();
	private Question selectedQuestion;

	[SerializeField]
	private string questionsFile = "Questions";

	public Question SelectedQuestion{
		get { return selectedQuestion; }
	}

	/// <summary>
	/// Questions must load before the asked list is rebuilt, because that rebuild walks the loaded
	/// list.
	/// </summary>
	private void Awake(){
		
		loadAllQuestions ();
		questionsAsked = getQuestionsAskedPreviously ();
	}

	/// <summary>
	/// Load all questions from file.
	/// </summary>
	public void loadAllQuestions(){

		string[] lines = FilesUtil.getLinesFromFile(questionsFile, '\n');

		// If the file yields no lines, questions stays null and later lookups over it will throw.
		if (lines != null && lines.Length > 0) {
			questions = new List<Question> ();
			foreach (string line in lines) {

				Question q = new Question (line);
				// Malformed lines are dropped one by one instead of failing the whole load.
				if (q != null && q.loadedCorrectly ()) {
					questions.Add (q);
				}
			}
		}
	}

	/// <summary>
	/// Select randomly a question from a category.
	/// It will be not the same if question has been asked before.
	/// If all questions have been asked, then any question will have for category
	/// will be select randomly.
	/// </summary>
	/// <param name="categorySelected">Category selected.</param>
	public void chooseAQuestion(int categorySelected){

		List<Question> questionsFiltered = getQuestionsByCategory (categorySelected);

		if(questionsFiltered != null && questionsFiltered.Count > 0){

			int n = 0;
			Question selected = null;

			// Once every question in the category has been asked, repeats are allowed. Otherwise
			// the loop below would never end.
			if(!hasAnyQuestionNotAskedFor(questionsFiltered)){
				n = UnityEngine.Random.Range (0, questionsFiltered.Count);
				selected = questionsFiltered [n];
			}else{
				// Retries random picks until it finds one not yet asked; the check above
				// guarantees such a question exists.
				do{
					n = UnityEngine.Random.Range (0, questionsFiltered.Count);
					selected = questionsFiltered [n];

				}while(questionsAsked.Contains(selected));
			}

			// Keeps the asked list free of duplicates when a repeat is picked.
			if(!questionsAsked.Contains(selected)){
				questionsAsked.Add (selected);
			}

			selectedQuestion = selected;

		}else{
			Debug.LogError ("QuestionsManager - Not found any question with category " + categorySelected);
		}
	}

	/// <summary>
	/// Saves the progress about the question enswered correctly/wrongly
	/// </summary>
	/// <param name="correct">if set to <c>true</c> correct.</param>
	public void saveProgress(bool correct = true){

		if(selectedQuestion != null){
			selectedQuestion.saveProgress (correct);
		}
	}

	/// <summary>
	/// Gets the index of correct answer.
	/// </summary>
	/// <returns>The index of correct answer.</returns>
	public int getIndexOfCorrectAnswer(){
		// Throws if called before any chooseAQuestion has set a question.
		return selectedQuestion.CorrectAnswerIndex;
	}

	private bool hasAnyQuestionNotAskedFor(List<Question> questionsFiltered){

		bool res = false;

		foreach(Question q in questionsFiltered){
			res = !questionsAsked.Contains (q);
			if (res) {
				break;
			}
		}

		return res;
	}
		
	/// <summary>
	/// A question counts as asked in an earlier session if it has any saved correct or wrong count.
	/// </summary>
	private List<Question> getQuestionsAskedPreviously() {
		
		List<Question> res = new List<Question> ();

		foreach(Question q in questions){

			if(q.getProgressWrongAnswer() > 0 || q.getProgressCorrectAnswer() > 0){
				res.Add (q);
			}

		}

		return res;
	}

	private List<Question> getQuestionsByCategory(int category){

		List<Question> filtered = new List<Question> ();

		foreach(Question q in questions){

			if(q.Category == category){
				filtered.Add (q);
			}
		}

		ListsUtil.Shuffle (filtered);

		return filtered;
	}
}
