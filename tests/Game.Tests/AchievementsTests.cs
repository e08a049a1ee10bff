using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Progress events reaching the achievements manager, from the game and from the test button.
/// </summary>
public class AchievementsTests {

	private static void send(string actionId, int value){
		BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch ("gt_game_property_changed",
			new GameActionResult (new List<string> { actionId }, value, GameActionOperation.SET));
	}

	[Fact]
	public void aRightAnswerUnlocksWhatItReachesAndNotTheNext(){
		start ("game");
		spinTo (1);
		string log = output (() => answer (true));
		Assert.Contains ("Achievement unlocked: first_answer", log);
		Assert.Contains ("Achievement unlocked: history_fan", log);
		Assert.DoesNotContain ("ten_answers", log);
		Assert.DoesNotContain ("history_expert", log);
		Assert.Equal (1, PlayerPrefs.GetInt (BaseAchievementsManager.PP_ACHIEVEMENT_UNLOCKED + "first_answer"));
	}

	[Fact]
	public void aLocalRightAnswerMovesOnlyTheCategoryAchievement(){
		start ("game", "local");
		spinTo (1);
		string log = output (() => answer (true));
		Assert.Contains ("Achievement unlocked: history_fan", log);
		Assert.DoesNotContain ("first_answer", log);
	}

	[Fact]
	public void everyConditionIsHonouredAndAnUnlockStays(){
		UnityHost.Reset ();
		PlayerPrefs.DeleteAll ();
		GameObject go = new GameObject ("Achievements");
		go.SetActive (false);
		UnityHost.Set (go.AddComponent<BaseAchievementsManager> (), "achievements", new List<Achievement> {
			new Achievement ("lower", "a", AchieveCondition.ACTIVE_IF_LOWER_THAN, 3),
			new Achievement ("equals", "b", AchieveCondition.ACTIVE_IF_EQUALS_TO, 3),
			new Achievement ("greater", "c", AchieveCondition.ACTIVE_IF_GREATER_THAN, 3),
			new Achievement ("between", "d", AchieveCondition.ACTIVE_IF_BETWEEN, 2, 4),
			new Achievement ("lower_or_equals", "e", AchieveCondition.ACTIVE_IF_LOWER_OR_EQUALS, 3),
			new Achievement ("greater_or_equals", "f", AchieveCondition.ACTIVE_IF_GREATER_OR_EQUALS, 3) });
		go.SetActive (true);

		// Each pair: a value that misses, then the nearest that meets.
		string[] actions = { "a", "b", "c", "d", "d", "e", "f" };
		int[] misses = { 3, 4, 3, 5, 1, 4, 2 };
		int[] meets = { 2, 3, 4, 4, 2, 3, 3 };
		for (int i = 0; i < actions.Length; i++) {
			Assert.DoesNotContain ("unlocked", output (() => send (actions[i], misses[i])));
			PlayerPrefs.DeleteAll ();
			Assert.Contains ("Achievement unlocked: ", output (() => send (actions[i], meets[i])));
		}

		send ("b", 3);
		Assert.Equal ("", output (() => {
			send ("b", 2);
			send ("b", 3);
		}));
		Assert.Equal (1, PlayerPrefs.GetInt (BaseAchievementsManager.PP_ACHIEVEMENT_UNLOCKED + "equals"));

		go.SetActive (false);
		PlayerPrefs.DeleteAll ();
		Assert.Equal ("", output (() => send ("f", 9)));
	}

	[Fact]
	public void theTestButtonUnlocksWhatItsValueReaches(){
		start ("menu");
		string log = output (() => exec ("click TestAnswerButton"));
		Assert.Contains ("Achievement unlocked: first_answer", log);
		Assert.Contains ("Achievement unlocked: history_expert", log);
		Assert.DoesNotContain ("ten_answers", log);
		Assert.Equal (5, PlayerPrefs.GetInt (TSettings.PP_CORRECT_ANSWERS_IN_HISTORY));
	}
}
