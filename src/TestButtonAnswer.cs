/*
 * Test button that adds progressValue correct answers to the overall total and to the total of one
 * category, and reports each new total to the achievements dispatcher. The overall total is kept
 * in PlayerPrefs as text under PP_CORRECT_ANSWERS, while each category total is an integer under
 * that category's own key. Every report is a GameActionResult built from an action id list, the
 * new total and GameActionOperation.SET, sent under the event name gt_game_property_changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestButtonAnswer : UIBaseButton
{
    [SerializeField]
    private int category;
    [SerializeField]
    private int progressValue;

    /// <summary>
    /// Action id lists for the overall total and for each of the five categories; each list
    /// receives the matching new total.
    /// </summary>
    private List<string> TotalCorrectAnswersAchievementActionsIds;
    private List<string> TotalCorrectAnswersHistoryAchievementActionsIds;
    private List<string> TotalCorrectAnswersImageryAchievementActionsIds;
    private List<string> TotalCorrectAnswersMusicAchievementActionsIds;
    private List<string> TotalCorrectAnswersPhotoAchievementActionsIds;
    private List<string> TotalCorrectAnswersCuriositiesAchievementActionsIds;

    public TestButtonAnswer()
    {
        // Unity applies serialized inspector values after the constructor runs, so these defaults
        // of category 1 and 5 per press apply only where nothing else is serialized.
        this.category = 1;
        this.progressValue = 5;

        this.TotalCorrectAnswersAchievementActionsIds = new List<string>() { "1", "2", "3", "4", "5", "6", "7", "8", "9", "30" };
        this.TotalCorrectAnswersHistoryAchievementActionsIds = new List<string>() { "10", "15", "20", "25", "31" };
        this.TotalCorrectAnswersImageryAchievementActionsIds = new List<string>() { "11", "16", "21", "26", "32" };
        this.TotalCorrectAnswersMusicAchievementActionsIds = new List<string>() { "12", "17", "22", "27", "33" };
        this.TotalCorrectAnswersPhotoAchievementActionsIds = new List<string>() { "13", "18", "23", "28", "34" };
        this.TotalCorrectAnswersCuriositiesAchievementActionsIds = new List<string>() { "14", "19", "24", "29", "35" };
    }


    protected override void doPress()
    {
        base.doPress();

        // The overall total is kept as text, as the game and the menu keep it: it goes to
        // achievements as read plus progressValue, and is written back to PlayerPrefs.
        int correctValueinPlayerpPrefs = 0;
        // TryParse leaves 0 when the stored text is missing or not a number, so the first press
        // stores just progressValue.
        int.TryParse(PlayerPrefs.GetString(TSettings.PP_CORRECT_ANSWERS), out correctValueinPlayerpPrefs);

        // Example: stored "12" with progressValue 5 gives 17, which is saved as "17" and sent as
        // 17.
        correctValueinPlayerpPrefs += progressValue;
        PlayerPrefs.SetString(TSettings.PP_CORRECT_ANSWERS, correctValueinPlayerpPrefs.ToString());

        GameActionResult gameActionResult = new GameActionResult(TotalCorrectAnswersAchievementActionsIds,
                                                                    correctValueinPlayerpPrefs,
                                                                    GameActionOperation.SET);
        // The report carries the new running total, not the increment.
        BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch("gt_game_property_changed", gameActionResult);

        int correctValueSpecificCategoryinPlayerpPrefs = 0;
        string settingsKey = "";
        // Category values 1 to 5 each select a key and an action id list; categories use GetInt,
        // so a missing key starts from 0.
        switch (this.category)
        {
            case 1: // HISTORY
                settingsKey = TSettings.PP_CORRECT_ANSWERS_IN_HISTORY;
                // Example: a stored 3 plus progressValue 5 sends 8 to the history action ids.
                correctValueSpecificCategoryinPlayerpPrefs = PlayerPrefs.GetInt(settingsKey);
                correctValueSpecificCategoryinPlayerpPrefs += progressValue;

                GameActionResult gameActionResultHistoyCatValue = new GameActionResult(TotalCorrectAnswersHistoryAchievementActionsIds,
                    correctValueSpecificCategoryinPlayerpPrefs,
                    GameActionOperation.SET);
                BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch("gt_game_property_changed", gameActionResultHistoyCatValue);

                break;

            case 2: // IMAGERY
                settingsKey = TSettings.PP_CORRECT_ANSWERS_IN_IMAGERY;
                correctValueSpecificCategoryinPlayerpPrefs = PlayerPrefs.GetInt(settingsKey);
                correctValueSpecificCategoryinPlayerpPrefs += progressValue;

                GameActionResult gameActionResultImageryCatValue = new GameActionResult(TotalCorrectAnswersImageryAchievementActionsIds,
                    correctValueSpecificCategoryinPlayerpPrefs,
                    GameActionOperation.SET);
                BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch("gt_game_property_changed", gameActionResultImageryCatValue);
                break;

            case 3: // MUSIC
                settingsKey = TSettings.PP_CORRECT_ANSWERS_IN_MUSIC;
                correctValueSpecificCategoryinPlayerpPrefs = PlayerPrefs.GetInt(settingsKey);
                correctValueSpecificCategoryinPlayerpPrefs += progressValue;

                GameActionResult gameActionResultMusicCatValue = new GameActionResult(TotalCorrectAnswersMusicAchievementActionsIds,
                    correctValueSpecificCategoryinPlayerpPrefs,
                    GameActionOperation.SET);
                BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch("gt_game_property_changed", gameActionResultMusicCatValue);

                break;

            case 4: // PHOTO
                settingsKey = TSettings.PP_CORRECT_ANSWERS_IN_PHOTO;
                correctValueSpecificCategoryinPlayerpPrefs = PlayerPrefs.GetInt(settingsKey);
                correctValueSpecificCategoryinPlayerpPrefs += progressValue;

                GameActionResult gameActionResultPhotoCatValue = new GameActionResult(TotalCorrectAnswersPhotoAchievementActionsIds,
                    correctValueSpecificCategoryinPlayerpPrefs,
                    GameActionOperation.SET);
                BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch("gt_game_property_changed", gameActionResultPhotoCatValue);

                break;

            case 5: // CURIOSITIES
                settingsKey = TSettings.PP_CORRECT_ANSWERS_IN_CURIOSITIES;
                correctValueSpecificCategoryinPlayerpPrefs = PlayerPrefs.GetInt(settingsKey);
                correctValueSpecificCategoryinPlayerpPrefs += progressValue;

                GameActionResult gameActionResultCuriositiesCatValue = new GameActionResult(TotalCorrectAnswersCuriositiesAchievementActionsIds,
                    correctValueSpecificCategoryinPlayerpPrefs,
                    GameActionOperation.SET);
                BaseQuestManager<BaseAchievementsManager, Achievement>.dispatcher.dispatch("gt_game_property_changed", gameActionResultCuriositiesCatValue);

                break;
        }
        // The cases only read and report; the new category total is written here, once, after the
        // switch.
        PlayerPrefs.SetInt(settingsKey, correctValueSpecificCategoryinPlayerpPrefs);
    }
}
