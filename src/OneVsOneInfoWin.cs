/*
 * Per-player status panel for two-player games, with every array indexed by player 0 or 1. Awake
 * groups the two serialized icon lists into playersCompletedCats, so that changeCompletedCategory
 * can choose icons by player index; that method therefore needs Awake to have run. TUIManager
 * calls these methods to update the names, the turn bar, the score, the success count and the
 * completed categories.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OneVsOneInfoWin : UIBaseWindow
{
    [SerializeField]
    private Text[] lbPlayersNames = null;
    [SerializeField]
    private List<CatIconCompleted> playersCompletedCatsP1 = null;
    [SerializeField]
    private List<CatIconCompleted> playersCompletedCatsP2 = null;
    [SerializeField]
    private Text[] lbPlayersSuccess = null;
    [SerializeField]
    private Text[] lbPlayersPoints = null;
    [SerializeField]
    private GameObject[] turnBars = null;

    /// <summary>
    /// Index 0 holds player 1's icons and index 1 holds player 2's icons.
    /// </summary>
    private List<List<CatIconCompleted>> playersCompletedCats = null;

    public OneVsOneInfoWin()
    {

    }

    public override void Awake()
    {
        base.Awake();

        playersCompletedCats = new List<List<CatIconCompleted>>();
        playersCompletedCats.Add(playersCompletedCatsP1);
        playersCompletedCats.Add(playersCompletedCatsP2);
    }

    public void initPlayersNames()
    {
        Debug.Log("p1: " + PlayerPrefs.GetString(TSettings.PP_PLAYER1_NAME) + " . p2: " + PlayerPrefs.GetString(TSettings.PP_PLAYER2_NAME));

        lbPlayersNames[0].text = PlayerPrefs.GetString(TSettings.PP_PLAYER1_NAME);
        lbPlayersNames[1].text = PlayerPrefs.GetString(TSettings.PP_PLAYER2_NAME);
    }

    public void changeTurnBarShow(int player = 0)
    {
        // Only the bar at index player stays active; a player index outside the array hides every
        // bar.
        for (int i = 0; i < turnBars.Length; i++)
        {
            turnBars[i].SetActive(i == player);
        }
    }

    public void changeScore(int player = 0, int score = 0)
    {
        // There is no bounds check, so player must be a valid index into lbPlayersPoints.
        lbPlayersPoints[player].text = "Puntos: " + score.ToString();
    }

    public void changeSuccess(int player = 0, int success = 0)
    {
        // Shows the current count over the count needed; for example, 2 of 3 appends "2/3" after
        // the localized label.
        lbPlayersSuccess[player].text = Localization.Get("lb_success") + " " + success.ToString() + "/" + ((TGameManager)Singleton<GameController>.Instance.Manager).ConsecutiveSuccessToShowCategoryQuestion.ToString();
    }

    public void changeCompletedCategory(int category, int player = 0)
    {
        // A player index out of range is ignored.
        if (player >= 0 && player < playersCompletedCats.Count)
        {
            // find the icon of the completed category and turn it lighter
            foreach (CatIconCompleted ctC in playersCompletedCats[player])
            {
                if (ctC.CatO.Category == category)
                {
                    ctC.gameObject.SetActive(true);
                    ctC.complete();
                    // Stops at the first icon found for this category.
                    break;
                }
            }
        }
    }
}
