/*
 * Holds the keys for values kept in PlayerPrefs, on top of GameSettings. They cover the roulette
 * tap panel flag, the overall and per-category counts of correct and failed answers, and the two
 * local players' names and points.
 */
using UnityEngine;

public class TSettings : GameSettings
{
    /// <summary>
    /// TUIManager.Awake reads this with GetInt, where 0 shows the panel; hideTapRoulettePanel
    /// writes 1.
    /// </summary>
    public const string PP_SHOWN_PNL_TAP_ROULETTE = "pp_swon_pnl_tap_roulette";

    /// <summary>
    /// Kept as text: TGameManager writes it, and BMainMenuHandler and TestButtonAnswer read and write
    /// it, with GetString and SetString.
    /// </summary>
    public const string PP_CORRECT_ANSWERS = "pp_correct_answers";
    public const string PP_FAILED_ANSWERS = "pp_failed_answers";

    /// <summary>
    /// TestButtonAnswer stores the per-category correct counts as integers with GetInt and SetInt,
    /// unlike the overall total, which is kept as text.
    /// </summary>
    public const string PP_CORRECT_ANSWERS_IN_HISTORY = "pp_correct_answers_in_history";
    public const string PP_CORRECT_ANSWERS_IN_IMAGERY = "pp_correct_answers_in_imagery";
    public const string PP_CORRECT_ANSWERS_IN_MUSIC = "pp_correct_answers_in_music";
    public const string PP_CORRECT_ANSWERS_IN_PHOTO = "pp_correct_answers_in_photo";
    public const string PP_CORRECT_ANSWERS_IN_CURIOSITIES = "pp_correct_answers_in_curiosities";

    public const string PP_FAILED_ANSWERS_IN_HISTORY = "pp_failed_answers_in_history";
    public const string PP_FAILED_ANSWERS_IN_IMAGERY = "pp_failed_answers_in_imagery";
    public const string PP_FAILED_ANSWERS_IN_MUSIC = "pp_failed_answers_in_music";
    public const string PP_FAILED_ANSWERS_IN_PHOTO = "pp_failed_answers_in_photo";
    public const string PP_FAILED_ANSWERS_IN_CURIOSITIES = "pp_failed_answers_in_curiosities";

    /// <summary>
    /// OneVsOneWin writes the player names; the result, info and next-turn windows read them.
    /// </summary>
    public const string PP_PLAYER1_NAME = "pp_player1_name";
    public const string PP_PLAYER2_NAME = "pp_player2_name";
    public const string PP_PLAYER1_POINTS = "pp_player1_points";
    public const string PP_PLAYER2_POINTS = "pp_player2_points";

}
