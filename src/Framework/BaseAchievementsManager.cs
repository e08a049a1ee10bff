using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies the progress the game sends to the scene's achievements and unlocks, for good, those whose
/// condition it meets.
/// </summary>
public class BaseAchievementsManager : BaseQuestManager<BaseAchievementsManager, Achievement> {

	public const string GAME_PROPERTY_CHANGED = "gt_game_property_changed";
	public const string PP_ACHIEVEMENT_UNLOCKED = "pp_achievement_unlocked_";

	[SerializeField]
	private List<Achievement> achievements = new List<Achievement> ();

	public virtual void OnEnable(){
		dispatcher.addEventListener (GAME_PROPERTY_CHANGED, OnGamePropertyChanged);
	}

	public virtual void OnDisable(){
		dispatcher.removeEventListener (GAME_PROPERTY_CHANGED, OnGamePropertyChanged);
	}

	private bool isUnlocked(Achievement achievement){
		return PlayerPrefs.GetInt (PP_ACHIEVEMENT_UNLOCKED + achievement.Id) == 1;
	}

	/// <summary>
	/// SET: the value is the progress of every achievement of the named action ids.
	/// </summary>
	public void OnGamePropertyChanged(CEvent e){
		GameActionResult result = (GameActionResult)e.data;

		foreach (Achievement achievement in achievements) {
			if (result.ActionIds.Contains (achievement.ActionId) && !isUnlocked (achievement) && achievement.isMetBy (result.Value)) {
				PlayerPrefs.SetInt (PP_ACHIEVEMENT_UNLOCKED + achievement.Id, 1);
				Debug.Log ("Achievement unlocked: " + achievement.Id);
			}
		}
	}
}
