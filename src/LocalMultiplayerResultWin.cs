/*
 * Fills the end-of-game window of a two-player match; TUIManager.gameFinish calls gameFinish and
 * then opens the window after a delay. gameFinish picks tie or win colors from the winner index
 * and builds a localized summary sentence. The private helpers map winner index 0 or 1 to the
 * winner's and the loser's stored names, their scores from the passed list, and their counts from
 * TGameManager's PlayersCategoriesCompleted. For any other winner value, the name, score and
 * loser-count helpers return empty names and zeros.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalMultiplayerResultWin : UIBaseWindow
{
    [SerializeField]
    private Text lbTitle = null;
    [SerializeField]
    private Color colorSuccessTitle = Color.white;
    [SerializeField]
    private Color colorTieTittle = Color.white;
    [SerializeField]
    private Image background = null;
    [SerializeField]
    private Color colorSuccessBackground = Color.white;
    [SerializeField]
    private Color colorTieBackground = Color.white;
    [SerializeField]
    private Text lbResult = null;
    public LocalMultiplayerResultWin()
    {

    }

    public void gameFinish(int winner, List<int> scores)
    {
        // A negative winner means a tie. In that case only scores[0] is shown, as one number for
        // both players.
        if(winner < 0)
        {
            lbTitle.text = Localization.Get("1vs1_tier");
            lbTitle.color = colorTieTittle;
            background.color = colorTieBackground;

            lbResult.text = Localization.Get("1vs1_desc_tier") + " " + scores[0] + " " + Localization.Get("1vs1_desc_points");
        }else
        {
            lbTitle.text = Localization.Get("1vs1_endgame");
            lbTitle.color = colorSuccessTitle;
            background.color = colorSuccessBackground;

            // The names are read from the PlayerPrefs keys that OneVsOneWin.finishTyping writes.
            string winnerName = getWinnerName(winner);
            string loserName = getLoserName(winner);

            string winnerScore = getWinnerScore(winner, scores).ToString();
            string loserScore = getLoserScore(winner, scores).ToString();

            // getNazWinner and getNazLoser return the number of entries in each player's
            // PlayersCategoriesCompleted list.
            string winnerNaz = getNazWinner(winner).ToString();
            string loserNaz = getNazLoser(winner).ToString();

            // The winner's part comes first and the loser's part follows the rival label; each
            // part lists the name, then the category count, then the score. Example: winner 1 with
            // scores [4, 7] puts 7 in the winner part and 4 in the loser part.
            lbResult.text = Localization.Get("1vs1_desc_win") + " " + winnerName + " " + Localization.Get("1vs1_desc_win_total") + " " + winnerNaz + " " + Localization.Get("1vs1_desc_naz") + " " + Localization.Get("1vs1_desc_naz_and") + " " + Localization.Get("1vs1_desc_win_total") + " " + winnerScore + " " + Localization.Get("1vs1_desc_points") + " " +
                Localization.Get("1vs1_desc_rival") + " " + loserName + " " + Localization.Get("1vs1_desc_win_total") + " " + loserNaz + " " + Localization.Get("1vs1_desc_naz") + " " + Localization.Get("1vs1_desc_naz_and") + " " + Localization.Get("1vs1_desc_win_total") + " " + loserScore + " " + Localization.Get("1vs1_desc_points");
        }
    }

    private int getNazWinner(int winner)
    {
        // Unlike the other helpers, this one indexes PlayersCategoriesCompleted by winner
        // directly, so winner must be a valid player index here.
        return ((TGameManager)Singleton<GameController>.Instance.Manager).PlayersCategoriesCompleted[winner].Count;
    }

    private int getNazLoser(int winner)
    {
        // Returns the other player's count, or 0 for a winner outside 0 and 1.
        int c = 0;
        if (winner == 0)
        {
            c = ((TGameManager)Singleton<GameController>.Instance.Manager).PlayersCategoriesCompleted[1].Count;
        }else if(winner == 1)
        {
            c = ((TGameManager)Singleton<GameController>.Instance.Manager).PlayersCategoriesCompleted[0].Count;
        }

        return c;
    }

    private string getWinnerName(int winner)
    {
        // Stays empty for a winner outside 0 and 1.
        string name = string.Empty;

        if(winner == 0)
        {
            name = PlayerPrefs.GetString(TSettings.PP_PLAYER1_NAME);
        }else if(winner == 1)
        {
            name = PlayerPrefs.GetString(TSettings.PP_PLAYER2_NAME);
        }

        return name;
    }

    private string getLoserName(int winner)
    {
        // Holds the other player's name, or stays empty for a winner outside 0 and 1.
        string name = string.Empty;

        if (winner == 0)
        {
            name = PlayerPrefs.GetString(TSettings.PP_PLAYER2_NAME);
        }
        else if (winner == 1)
        {
            name = PlayerPrefs.GetString(TSettings.PP_PLAYER1_NAME);
        }

        return name;
    }

    private int getWinnerScore(int winner, List<int> scores)
    {
        // Example: winner 0 with scores [9, 5] returns 9, and getLoserScore returns 5.
        int s = 0;

        if (winner == 0)
        {
            s = scores[0];
        }else if (winner == 1)
        {
            s = scores[1];
        }

        return s;
    }

    private int getLoserScore(int winner, List<int> scores)
    {
        int s = 0;

        if (winner == 0)
        {
            s = scores[1];
        }
        else if (winner == 1)
        {
            s = scores[0];
        }

        return s;
    }
}
