/*
 * Runs the quiz's turn and round logic: per-player scores, consecutive-success streaks and
 * completed categories, turn and round advance, the winner and PlayerPrefs statistics.
 * questionCorrect and questionFailed are the entry points after an answer. They update state,
 * drive the TUIManager UI and trigger ads and achievement events. Each then dispatches
 * ANSWER_CORRECT or ANSWER_FAIL with a game-over flag on a static dispatcher. A streak that
 * reaches consecutiveSuccessToShowCategoryQuestion opens category selection, one more correct
 * answer completes that category, and completing totalCategories ends the game; each wrong answer
 * advances the round, and passing totalRounds ends it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

public class TGameManager : BaseGameManager {

	public const string ANSWER_CORRECT = "gt_answer_correct";
	public const string ANSWER_FAIL = "gt_answer_fail";

	private static EventDispatcherBase _dispatcher = new EventDispatcherBase();
	/// <summary>
	/// Declared with new, so it hides the base class dispatcher; inside this class, dispatcher
	/// means this one, including the GAME_FINISHED dispatch in finishGame. RouletterRotator
	/// subscribes here for answer events.
	/// </summary>
	public static new EventDispatcherBase dispatcher{
		get{ return _dispatcher; }
	}

	[SerializeField]
	private int totalRounds;
	[SerializeField]
	private int consecutiveSuccessToShowCategoryQuestion;
	[SerializeField]
	private int totalCategories;
	/// <summary>
	/// Used as a modulus in questionCorrect: with 5, an ad shows on the 5th, 10th and each later
	/// fifth correct answer of the session; a value of zero would make the modulus throw.
	/// </summary>
	[SerializeField]
	private int questionsAnsweredCorrectlyToShowAd;
	/// <summary>
	/// Same modulus rule, applied to wrong answers in questionFailed.
	/// </summary>
	[SerializeField]
	private int questionsAnsweredWrongToShowAd;
	[SerializeField]
	private int TotalPlayersPlayInLocal;
	[SerializeField]
	private int TotalPlayersPlayOnline;
	private int questionsAnsweredCorrectly;
	private int questionsAnsweredWrong;

	private int currentTime;

	public int currentRound = 1;
	public int CurrentRound {
		get { return currentRound; }
		set { currentRound = value; }
	}

	/// <summary>
	/// Mirrors the current player's entry in playersConsecutiveSuccess; questionCorrect,
	/// resetConsecutiveSuccess and upToMaxConsecutiveSuccess keep the two in step.
	/// </summary>
	public int consecutiveSuccess = 0;

	public int ConsecutiveSuccess {
		get { return consecutiveSuccess; }
	}

	public int ConsecutiveSuccessToShowCategoryQuestion {
		get {
			return consecutiveSuccessToShowCategoryQuestion;
		}
	}

	public int TotalRounds {
		get {
			return totalRounds;
		}
	}

	private List<List<int>> playersCategoriesCompleted = new List<List<int>>();
	public List<List<int>> PlayersCategoriesCompleted{
		get{ return playersCategoriesCompleted; }
	}

	/// <summary>
	/// Indexed by playerTurn, so it is valid only after Awake has built one entry per player.
	/// </summary>
	public List<int> CurrentPlayerCategoriesCompleted {
		get { return playersCategoriesCompleted[playerTurn]; }
	}
	
	public int CurrentPlayerSuccess {
		get { return playersConsecutiveSuccess[playerTurn]; }
	}
	
	public int TotalCategories {
		get {
			return totalCategories;
		}
	}


	private int playerTurn;
	public int PlayerTurn {
		get { return playerTurn; }
	}

	private int playerWin = -1;
	public int PlayerWin {
		get { return playerWin; }
	}

	private int totalPlayersPlaying = 1;
	public List<int> playersScores = new List<int>();
	public List<int> playersConsecutiveSuccess = new List<int>();
	public int ScoreCurrentPlayer{
		get{ return playersScores[playerTurn]; }
	}

	/// <summary>
	/// Represents the action ids of the achivements for correct answers.
	/// Use is to manage achivements.
	/// </summary>
	private List<string> TotalCorrectAnswersAchievementActionsIds = new List<string>(){"1", "2", "3", "4", "5", "6", "7", "8", "9", "30"};

	/// <summary>
	/// Represents the action ids of the achivements for correct answers in the category history.
	/// Use is to manage achivements.
	/// </summary>
	private List<string> TotalCorrectAnswersHistoryAchievementActionsIds = new List<string>(){"10", "15", "20", "25", "31"};
	
	/// <summary>
	/// Represents the action ids of the achivements for correct answers in the category imagery.
	/// Use is to manage achivements.
	/// </summary>
	private List<string> TotalCorrectAnswersImageryAchievementActionsIds = new List<string>(){"11", "16", "21", "26", "32"};
	
	/// <summary>
	/// Represents the action ids of the achivements for correct answers in the category Music and Sound.
	/// Use is to manage achivements.
	/// </summary>
	private List<string> TotalCorrectAnswersMusicAchievementActionsIds = new List<string>(){"12", "17", "22", "27", "33"};
	
	/// <summary>
	/// Represents the action ids of the achivements for correct answers in the category Photography.
	/// Use is to manage achivements.
	/// </summary>
	private List<string> TotalCorrectAnswersPhotoAchievementActionsIds = new List<string>(){"13", "18", "23", "28", "34"};

	/// <summary>
	/// Represents the action ids of the achivements for correct answers in the category Curiosities.
	/// Use is to manage achivements.
	/// </summary>
	private List<string> TotalCorrectAnswersCuriositiesAchievementActionsIds = new List<string>(){"14", "19", "24", "29", "35"};

	protected override void Awake(){

		base.Awake ();

		// CurrentScore continues from the stored best score at index 0 rather than from zero;
		// questionCorrect increments it and sends it to the total-correct-answers achievements.
		CurrentScore = ScoresHandler.Instance.getBestScoreByIndex (0);

		manageScores ();
		
		currentTime = 0;

		playerTurn = 0;
		playerWin = -1;

		startGame ();

		// Online games use TotalPlayersPlayOnline, local games use TotalPlayersPlayInLocal, and
		// any other game has one player.
		if (IsOnlineMultiplayerGame) {
			totalPlayersPlaying = TotalPlayersPlayOnline;
		} else if (IsLocalMultiplayerGame) {
			totalPlayersPlaying = TotalPlayersPlayInLocal;
		} else {
			totalPlayersPlaying = 1;
		}

		playersScores = new List<int> ();
		playersConsecutiveSuccess = new List<int> ();
		playersCategoriesCompleted = new List<List<int>> ();

		// Each player gets a zero score, a zero streak and an empty category list, so all
		// per-player lists share playerTurn's indices.
		for (int n = 0; n < totalPlayersPlaying; n++) {
			playersScores.Add (0);
			playersConsecutiveSuccess.Add(0);

			List<int> completedCats = new List<int> ();
			playersCategoriesCompleted.Add (completedCats);

			( UIController.Instance.Manager as TUIManager ).changeSuccessNumber (n);
		}

		( UIController.Instance.Manager as TUIManager ).changeScore (playerTurn);
		// Multiplayer shows whose turn it is; single-player shows its streak instead.
		if (IsLocalMultiplayerGame || IsOnlineMultiplayerGame) {
			( UIController.Instance.Manager as TUIManager ).changeTurn (playerTurn);
		} else {
			(UIController.Instance.Manager as TUIManager).changeSuccessNumber (playerTurn);
		}
		

		( UIController.Instance.Manager as TUIManager ).changeCompletedCategoryNumber ();
		( UIController.Instance.Manager as TUIManager ).changeRound ();

	}

	protected override void Start ()
	{
		base.Start ();
	}

	public override string getRankingID ()
	{
		return GameSettings.Instance.CurrentScores [0].Id;
	}
	
	public override void finishGame ()
	{
		
		// Multiplayer works out the winner and shows the result screen before the base finish.
		// Scores are managed again only in online games with handleScores set. Single-player goes
		// straight to the base finish.
		if (IsLocalMultiplayerGame || IsOnlineMultiplayerGame) {
			
			playerWin = getPlayerWin ();

			(UIController.Instance.Manager as TUIManager).gameFinish (playerWin, playersScores);
			
			dispatcher.dispatch (GAME_FINISHED);
			
			if (!IsLocalMultiplayerGame && handleScores) {
				manageScores ();
			}
			
			base.finishGame ();
		} else {
			base.finishGame ();
		}
	}

	public void nextTurn(){
		
		// Round-robin: with three players, turn 2 wraps to 0.
		if (playerTurn + 1 >= totalPlayersPlaying) {
			playerTurn = 0;
		} else {
			playerTurn ++;
		}

		if (IsLocalMultiplayerGame || IsOnlineMultiplayerGame) {
			// This runs after playerTurn has advanced, so it clears the incoming player's streak,
			// not the streak of the player who just played.
			resetConsecutiveSuccess (false);
			(UIController.Instance.Manager as TUIManager).changeTurn (playerTurn);
		}

	}

	/// <summary>
	/// consecutiveSuccess is cleared either way. With all false, only the current player's entry is
	/// zeroed; with all true, every player's entry is zeroed and its UI refreshed.
	/// </summary>
	public void resetConsecutiveSuccess(bool all = false){
		consecutiveSuccess = 0;

		if (!all) {
			playersConsecutiveSuccess [playerTurn] = 0;
			(UIController.Instance.Manager as TUIManager).changeSuccessNumber (playerTurn);
		} else {
			for(int i = 0; i < playersConsecutiveSuccess.Count; i++){
				playersConsecutiveSuccess [i] = 0;
				(UIController.Instance.Manager as TUIManager).changeSuccessNumber (i);
			}
		}
	}

	public void upToMaxConsecutiveSuccess(){
		
		// Sets the streak to exactly the threshold, so the next correct answer reaches threshold
		// plus one and questionCorrect completes the category.
		consecutiveSuccess = consecutiveSuccessToShowCategoryQuestion;
		playersConsecutiveSuccess [playerTurn] = consecutiveSuccess;
		(UIController.Instance.Manager as TUIManager).changeSuccessNumber (playerTurn);
	}

	public void questionCorrect(int category){

		questionsAnsweredCorrectly += 1;

		if (questionsAnsweredCorrectly % questionsAnsweredCorrectlyToShowAd == 0 ) {
			AdsHandler.Instance.showRandomGameplayInterstitialOrVideoAd();
		}
		
		// Records the outcome on the question that QuestionsManager currently has selected, in
		// that question's PlayerPrefs counters.
		QuestionsManager.Instance.saveProgress ();
		playersScores [playerTurn] ++;
		// Local multiplayer raises only the per-player score; CurrentScore, the total-answer
		// achievements, manageScores and PP_CORRECT_ANSWERS apply to single-player and online
		// games.
		if(!IsLocalMultiplayerGame){
			CurrentScore++;
		}

		(UIController.Instance.Manager as TUIManager).changeScore (playerTurn);
		
		if(!IsLocalMultiplayerGame){
			
			long res = CurrentScore;
			
			GameActionResult gar = new GameActionResult (TotalCorrectAnswersAchievementActionsIds, (int)res, GameActionOperation.SET);
			
			BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch ("gt_game_property_changed",gar);
			
			manageScores ();
			
			PlayerPrefs.SetString(TSettings.PP_CORRECT_ANSWERS, res.ToString ());
		}

		// Increments the per-category counter and, for categories 1 to 5, sends the category
		// achievements.
		saveProgress (category);
		
		playersConsecutiveSuccess [playerTurn] ++;
		consecutiveSuccess = playersConsecutiveSuccess [playerTurn];

		// With a threshold of 3, streaks 1 and 2 update the counter and close the question. The
		// third correct answer opens category selection, and the fourth resets the streak, records
		// the category and closes the question.
		if (consecutiveSuccess == consecutiveSuccessToShowCategoryQuestion) {
			(UIController.Instance.Manager as TUIManager).changeSuccessNumber (playerTurn);
			(UIController.Instance.Manager as TUIManager).openSelectCategoryWin ();

		} else if (consecutiveSuccess == consecutiveSuccessToShowCategoryQuestion + 1) {
			
			resetConsecutiveSuccess ();
			
			playersCategoriesCompleted [playerTurn].Add (category);
			
			(UIController.Instance.Manager as TUIManager).changeCompletedCategoryNumber ();
			(UIController.Instance.Manager as TUIManager).completeCategory (category, playerTurn);
			(UIController.Instance.Manager as TUIManager).closeQuestionWin ();
		
		} else if (consecutiveSuccess < consecutiveSuccessToShowCategoryQuestion){
			(UIController.Instance.Manager as TUIManager).changeSuccessNumber (playerTurn);
			(UIController.Instance.Manager as TUIManager).closeQuestionWin ();
		}

		// Checked after the category may have been added above, so completing the last required
		// category ends the game in this same call.
		bool gameOver = playersCategoriesCompleted [playerTurn].Count >= totalCategories;

		if (gameOver) {
			BaseSoundManager.Instance.play (TSoundsIds.PLAYER_WINS);
			IsGameOver = false;
			finishGame ();
		}


		// gameOver travels as event data; RouletterRotator casts it to bool to decide whether
		// spinning is allowed again.
		dispatcher.dispatch (ANSWER_CORRECT, gameOver);

	}

	public void questionFailed(int category){

		// nextTurn runs first, so its streak reset and the showNextPlayerTurn call at the end both
		// act on the next player.
		if (IsLocalMultiplayerGame || IsOnlineMultiplayerGame) {
			nextTurn ();
		}

		questionsAnsweredWrong += 1;

		if (questionsAnsweredWrong % questionsAnsweredWrongToShowAd == 0) {
			AdsHandler.Instance.showRandomGameplayInterstitialOrVideoAd();
		}
		
		QuestionsManager.Instance.saveProgress (false);

		// A lifetime failed-answer total, kept apart from the per-question and per-category
		// counters.
		int wrongAnswers = PlayerPrefs.GetInt (TSettings.PP_FAILED_ANSWERS);
		wrongAnswers += 1;
		
		PlayerPrefs.SetInt (TSettings.PP_FAILED_ANSWERS, wrongAnswers);
		
		saveProgress (category, true);
		
		// Any wrong answer clears every player's streak, not just the current player's.
		resetConsecutiveSuccess (true);
		// Rounds advance only on wrong answers: with totalRounds 10, the 10th miss moves
		// currentRound from 10 to 11 and ends the game.
		currentRound += 1;
		
		(UIController.Instance.Manager as TUIManager).changeRound ();

		bool gameFinished = currentRound > totalRounds;
		if (gameFinished){

			playerWin = getPlayerWin ();
			
			// Single-player and online games, and local games with no single winner, play the
			// losing sound; a local game with a winner plays the winning sound.
			if(!IsLocalMultiplayerGame || (IsLocalMultiplayerGame && playerWin < 0)){
				BaseSoundManager.Instance.play(TSoundsIds.PLAYER_LOSES);
			}else if (IsLocalMultiplayerGame && playerWin >= 0){
				BaseSoundManager.Instance.play (TSoundsIds.PLAYER_WINS);
			}
			
			IsGameOver = true;
			finishGame ();
		}

		dispatcher.dispatch (ANSWER_FAIL, gameFinished);
		(UIController.Instance.Manager as TUIManager).closeQuestionWin ();

		if (GameController.Instance.Manager.IsLocalMultiplayerGame || GameController.Instance.Manager.IsOnlineMultiplayerGame) {
			( UIController.Instance.Manager as TUIManager ).showNextPlayerTurn (playerTurn, false);
		}
	}

	/// <summary>
	/// Most categories wins, and ties go to score among the tied players. -1 means no single winner.
	/// </summary>
	private int getPlayerWin(){

		// -1 means no single winner. Starting winRef at int.MinValue lets the first player set the
		// reference.
		int playerWinFlag = -1;
		int winRef = int.MinValue;
		
		// By categories first
		for (int i = 0; i < totalPlayersPlaying; i++) {
			
			int completedCats = playersCategoriesCompleted[i].Count;
			
			if (completedCats > winRef) {
				winRef = completedCats;
				playerWinFlag = i;
				
			} else if(completedCats == winRef){
				playerWinFlag = -1;
			}
		}
		
		// If tie by categories, by score among the players tied on the most categories
		if(playerWinFlag == -1){
			// Example: with categories [2,2,1] and scores [5,7,9], player 1 ties player 0, so the
			// flag becomes -1 with mostCats 2. This pass skips player 2 and picks player 1, whose
			// 7 beats 5.
			int mostCats = winRef;
			winRef = int.MinValue;
			for (int i = 0; i < playersScores.Count; i++) {
				
				// Players behind on categories are skipped, so only the category leaders compete
				// on score.
				if (playersCategoriesCompleted[i].Count < mostCats) {
					continue;
				}
				int score = playersScores[i];
				if (score > winRef) {
					winRef = score;
					playerWinFlag = i;
					
				} else if(score == winRef){
					playerWinFlag = -1;
				}
				
			}
		}

		return playerWinFlag;
	}

	/// <summary>
	/// Saves the answer by category.
	/// </summary>
	/// <param name="category">Category.</param>
	/// <param name="fail">If set to <c>true</c> add it to fail memory.</param>
	public virtual void saveProgress(int category, bool fail = false){

		int val = 0;
		string key = string.Empty;
		
		switch(category){
			
			case 1:
				
				key = fail ? TSettings.PP_FAILED_ANSWERS_IN_HISTORY : TSettings.PP_CORRECT_ANSWERS_IN_HISTORY;
				// val is the stored count plus one: 4 stored correct history answers become 5,
				// which is both saved and sent with SET to the achievements.
				val = PlayerPrefs.GetInt(key);
				val++;
				
				if(!fail) {

					GameActionResult gar = new GameActionResult (TotalCorrectAnswersHistoryAchievementActionsIds, val, GameActionOperation.SET);
					
					BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch ("gt_game_property_changed",gar);
				}
				
				break;
			
			case 2:
				
				key = fail ? TSettings.PP_FAILED_ANSWERS_IN_IMAGERY : TSettings.PP_CORRECT_ANSWERS_IN_IMAGERY;
				val = PlayerPrefs.GetInt(key);
				val++;
				
				if(!fail) {

					GameActionResult gar = new GameActionResult (TotalCorrectAnswersImageryAchievementActionsIds, val, GameActionOperation.SET);
					
					BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch ("gt_game_property_changed",gar);
				}
				
				break;
			
			case 3:
				
				key = fail ? TSettings.PP_FAILED_ANSWERS_IN_MUSIC : TSettings.PP_CORRECT_ANSWERS_IN_MUSIC;
				val = PlayerPrefs.GetInt(key);
				val++;
				
				if(!fail) {

					GameActionResult gar = new GameActionResult (TotalCorrectAnswersMusicAchievementActionsIds, val, GameActionOperation.SET);
					
					BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch ("gt_game_property_changed",gar);
				}
				
				break;
			
			case 4:
				
				key = fail ? TSettings.PP_FAILED_ANSWERS_IN_PHOTO : TSettings.PP_CORRECT_ANSWERS_IN_PHOTO;
				val = PlayerPrefs.GetInt(key);
				val++;
				
				if(!fail) {

					GameActionResult gar = new GameActionResult (TotalCorrectAnswersPhotoAchievementActionsIds, val, GameActionOperation.SET);
					
					BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch ("gt_game_property_changed",gar);
				}
				
				break;
			
			case 5:
				
				key = fail ? TSettings.PP_FAILED_ANSWERS_IN_CURIOSITIES : TSettings.PP_CORRECT_ANSWERS_IN_CURIOSITIES;
				val = PlayerPrefs.GetInt(key);
				val++;
				
				if(!fail) {

					GameActionResult gar = new GameActionResult (TotalCorrectAnswersCuriositiesAchievementActionsIds, val, GameActionOperation.SET);
					
					BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch ("gt_game_property_changed",gar);
				}
				
				break;
			
		}
		
		// Writes the incremented count under whichever key the switch chose.
		PlayerPrefs.SetInt(key, val);
		
	}

}
