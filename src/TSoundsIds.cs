/// <summary>
/// Sound identifiers kept as string constants for BaseSoundManager.play, one for each game event;
/// TAnswerButton picks ANSWER_CORRECT or ANSWER_FAILED depending on whether the chosen answer was
/// right.
/// </summary>
public class TSoundsIds
{
    #region sounds

    public const string ANSWER_FAILED = "bsi_000300";
    public const string ANSWER_CORRECT = "bsi_000301";
    public const string ROULETTE_STARTS = "bsi_000302";
    public const string ROULETTE_COLLIDES_SEL = "bsi_000303";
    public const string CATEGORY_SELECTED = "bsi_000304";
    public const string QUESTION_SHOWN = "bsi_000305";
    public const string QUESTION_TIMEOUT = "bsi_000306";
    public const string PLAYER_WINS = "bsi_000307";
    public const string PLAYER_LOSES = "bsi_000308";
    public const string WILDCARD_SELECTED = "bsi_000309";

    #endregion

}
