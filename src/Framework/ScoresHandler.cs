using UnityEngine;

/// <summary>
/// Best scores by ranking id, kept in PlayerPrefs.
/// </summary>
public class ScoresHandler : Singleton<ScoresHandler> {

	private const string PP_BEST_SCORE = "pp_best_score_";

	public long getBestScoreByID(string id){
		long score = 0;
		long.TryParse (PlayerPrefs.GetString (PP_BEST_SCORE + id), out score);
		return score;
	}

	public long getBestScoreByIndex(int index){
		return getBestScoreByID (GameSettings.Instance.CurrentScores [index].Id);
	}

	/// <summary>
	/// Keeps the larger of the saved score and this one.
	/// </summary>
	public void saveBestScore(string id, long score){
		if (score > getBestScoreByID (id)) {
			PlayerPrefs.SetString (PP_BEST_SCORE + id, score.ToString ());
		}
	}
}
