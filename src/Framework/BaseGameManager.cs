using UnityEngine;
using UnionAssets.FLE;

/// <summary>
/// Game state shared by every game: the mode, the score and its saving, and the end of the game.
/// </summary>
public class BaseGameManager : MonoBehaviour {

	public const string GAME_FINISHED = "gt_game_finished";

	private static EventDispatcherBase _dispatcher = new EventDispatcherBase();
	public static EventDispatcherBase dispatcher{
		get{ return _dispatcher; }
	}

	[SerializeField]
	private bool isLocalMultiplayerGame;
	[SerializeField]
	private bool isOnlineMultiplayerGame;
	[SerializeField]
	protected bool handleScores = true;
	/// <summary>
	/// Opened when the game finishes, if the scene has one.
	/// </summary>
	[SerializeField]
	private UIBaseWindow gameOverWin;

	private bool finished;

	public bool IsLocalMultiplayerGame {
		get { return isLocalMultiplayerGame; }
	}

	public bool IsOnlineMultiplayerGame {
		get { return isOnlineMultiplayerGame; }
	}

	public long CurrentScore { get; set; }

	public bool IsGameOver { get; set; }

	protected virtual void Awake(){ }

	protected virtual void Start(){ }

	public virtual void startGame(){
		finished = false;
		IsGameOver = false;
	}

	public virtual string getRankingID(){
		return GameSettings.Instance.CurrentUniqueRankingID;
	}

	/// <summary>
	/// Keeps CurrentScore as the best score of the ranking when it is larger.
	/// </summary>
	public virtual void manageScores(){
		ScoresHandler.Instance.saveBestScore (getRankingID (), CurrentScore);
	}

	/// <summary>
	/// Runs once a game.
	/// </summary>
	public virtual void finishGame(){
		if (finished) {
			return;
		}
		finished = true;

		dispatcher.dispatch (GAME_FINISHED);

		if (handleScores) {
			manageScores ();
		}

		if (gameOverWin) {
			UIController.Instance.Manager.open (gameOverWin);
		}
	}
}
