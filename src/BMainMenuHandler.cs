/*
 * Shows the best score on the main menu and keeps the stored correct-answers text at least as high
 * as that score. Awake runs this once and Update runs it again every frame, so each frame reads
 * PlayerPrefs and queries ScoresHandler for the current ranking ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class BMainMenuHandler : UIBaseManager
{
    [SerializeField]
    private Text lbScore = null;

    public BMainMenuHandler()
    {

    }

    public override void Awake()
    {
        base.Awake();

        showScore();
    }

    public override void Update()
    {
        base.Update();

        showScore();
    }

    private void showScore()
    {
        // show the highest score

        string ppScore = PlayerPrefs.GetString(TSettings.PP_CORRECT_ANSWERS);

        long currentScore = 0;

        // TryParse leaves currentScore at 0 when the stored text is missing or not a number, so
        // any positive best score is then written back.
        long.TryParse(ppScore, out currentScore);
        long bestScore = Singleton<ScoresHandler>.Instance.getBestScoreByID(GameSettings.Instance.CurrentUniqueRankingID);

        // Example: stored "12" and best score 20 make the stored text "20", and the label reads
        // "Puntos: 20".
        if(bestScore > currentScore)
        {
            PlayerPrefs.SetString(TSettings.PP_CORRECT_ANSWERS, bestScore.ToString());
        }

        if (lbScore)
        {
            // The label shows bestScore from ScoresHandler, not the stored text.
            lbScore.text = "Puntos: " + bestScore.ToString();
        }
    }

}
