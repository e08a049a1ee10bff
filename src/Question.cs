using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that represents a Question format.
/// Data are loaded from a .txt file. Its path is set from QuestionManager.
/// </summary>
public class Question{

	public const string PP_COMPLETED = "pp_question_completed";
	public const string PP_FAILED = "pp_question_failed";

	public enum QuestionType{
		ONLY_TEXT,
		IMAGE,
		SOUND
	}

	private string id = string.Empty;
	private int category = 1;
	private string questionText;
	private List<string> answers;
	private int correctAnswerIndex;
	private QuestionType type;
	private string resourcesFileName = string.Empty;

	public string Id{
		get { return id; }
	}

	public int Category{
		get { return category; }
	}

	public string QuestionText{
		get { return questionText; }
	}

	public List<string> Answers{
		get { return answers; }
	}

	public int CorrectAnswerIndex{
		get { return correctAnswerIndex; }
	}

	public QuestionType Type{
		get { return type; }
	}

	/// <summary>
	/// The name of a directory in Resources folder with all the files needed.
	/// </summary>
	public string ResourcesFileName{
		get { return resourcesFileName; }
	}

	public bool HasResourcesFilesLinked{
		get { return !string.IsNullOrEmpty(resourcesFileName); }
	}

	/// <summary>
	/// Expects one '|'-separated line: id, category, question text, four answers, 1-based correct
	/// answer, type tag, resources directory. Missing fields keep their defaults, so check
	/// loadedCorrectly() before use.
	/// </summary>
	public Question(string fileLine){

		string[] data = FilesUtil.getItemsFromContent(fileLine, '|');

		if(data != null && data.Length > 0){

			int res;
			// The id is only built when the category parses as an int; otherwise it stays empty
			// and every such question shares the same progress keys.
			if(data.Length > 1 && int.TryParse(data[1], out res)){
				category = res;
				// Example: a line starting "17|3|..." gives category 3 and id "3_17", so ids only
				// need to be unique within a category.
				id = data[1] + "_" + data[0];

			}

			if(data.Length > 2){
				questionText = data[2];
			}

			answers = new List<string>();

			if(data.Length > 3){
				answers.Add(data[3]);
			}
			if(data.Length > 4){	
				answers.Add(data[4]);
			}
			if(data.Length > 5){	
				answers.Add(data[5]);
			}
			if(data.Length > 6){
				answers.Add(data[6]);
			}

			int correctAnswerRes;
			if(data.Length > 7 && int.TryParse(data[7], out correctAnswerRes)){
				// The file stores the answer as 1-based; "2" becomes index 1. A missing or
				// non-numeric value leaves 0, which points at the first answer.
				correctAnswerIndex = correctAnswerRes - 1;
			}

			if(data.Length > 8){	
				// Unknown tags fall back to text, so a typo here shows the question without its
				// image or sound.
				switch(data[8]){

				case "IMG":
					type = QuestionType.IMAGE;
					break;
				
				case "TXT":
					type = QuestionType.ONLY_TEXT;
					break;

				case "SND":
					type = QuestionType.SOUND;
					break;

				default:
					type = QuestionType.ONLY_TEXT;
					break;
				}

			}else{
				type = QuestionType.ONLY_TEXT;
			}

			if(data.Length > 9){	
				resourcesFileName = data[9];
			}
	
		}

	}

	public override string ToString ()
	{
		return string.Format ("[Question: category={0}, questionText={1}, answers={2}, correctAnswerIndex={3}, type={4}, resourcesFileName={5}]", category, questionText, getAnswers(), correctAnswerIndex, type, resourcesFileName);
	}

	/// <summary>
	/// Check if all fields where loaded correctly.
	/// </summary>
	public bool loadedCorrectly(){
		// Needs at least four answers and an index that lands inside the list; a 0 in the file
		// gives -1 and rejects the line.
		return !string.IsNullOrEmpty(questionText) &&
			answers != null && answers.Count >= 4 &&
			correctAnswerIndex > -1 && correctAnswerIndex < answers.Count;
	}

	/// <summary>
	/// Save your current answer.
	/// </summary>
	/// <param name="correct"></param>
	public void saveProgress(bool correct = true){
		// Correct and wrong answers are counted under separate keys, so one question can have both
		// counts above zero.
		string progressKey;
		if(correct){
			progressKey = PP_COMPLETED + "_" + id;
		}else{
			progressKey = PP_FAILED + "_" + id;
		}

		// A missing key reads as 0, so the first save stores 1.
		int progressSteps = PlayerPrefs.GetInt(progressKey);
		progressSteps++;

		PlayerPrefs.SetInt(progressKey, progressSteps);
	}

	/// <summary>
	/// How many times you have answered correctly a question
	/// </summary>
	/// <returns> correct</returns>
	public int getProgressCorrectAnswer(){
		return PlayerPrefs.GetInt(PP_COMPLETED + "_" + id);
	}

	/// <summary>
	/// How many times you have answered wrongly a question
	/// </summary>
	/// <returns> wrong </returns>
	public int getProgressWrongAnswer(){
		return PlayerPrefs.GetInt(PP_FAILED + "_" + id);
	}

	/// <summary>
	/// Joins answers with " | "; only the last answer has no separator after it.
	/// </summary>
	private string getAnswers(){
		string res = string.Empty;
		int i = 0;

		foreach(string ans in answers){
			if(i < answers.Count - 1){
				res += ans + " | ";
			}else{
				res += ans;
			}
			i++;
		}

		return res;
	}
}
