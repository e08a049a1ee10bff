using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's game settings: test logs, immersive mode and the score rankings.
/// </summary>
public class GameSettings : Singleton<GameSettings> {

	public bool showTestLogs;
	public bool ENABLE_ANDROID_IMMERSIVE_MODE;

	[SerializeField]
	private List<ScoreItem> currentScores = new List<ScoreItem> ();
	/// <summary>
	/// The ranking the main menu shows; the same id the game saves its score under.
	/// </summary>
	[SerializeField]
	private string currentUniqueRankingID;

	public List<ScoreItem> CurrentScores {
		get { return currentScores; }
	}

	public string CurrentUniqueRankingID {
		get { return currentUniqueRankingID; }
	}
}
