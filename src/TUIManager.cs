/*
 * Coordinates the scene UI of a quiz game: it holds every window and label, and exposes the
 * methods that TAnswerButton, SelectCategoryButton and OneVsOneWin call. Most methods branch on
 * the game manager's IsLocalMultiplayerGame and IsOnlineMultiplayerGame flags. In either
 * multiplayer mode they send updates to OneVsOneInfoWin, and otherwise to the single-player
 * labels. Game values come from casting GameController's manager to TGameManager. Windows open in
 * one of three ways: at once with open, after one second through waitToShowWin, or after a given
 * delay with waitForOpen and waitForClose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class TUIManager : UIBaseManager
{
    [SerializeField]
    private GameObject pnlTapRouletteTuto = null;
    [SerializeField]
    private Text lbRoundSingle;
    [SerializeField]
    private Text lbRoundNoSingle;
    [SerializeField]
    private Text lbSuccess;
    [SerializeField]
    private Text lbCompleted;
    [SerializeField]
    private Text lbScore = null;
    [SerializeField]
    private QuestionWin questionWin = null;
    [SerializeField]
    private WidlcardCategoryWin wildcardWin = null;
    [SerializeField]
    private CategoryCompletedWin catCompletedWin = null;
    [SerializeField]
    private List<CatIconCompleted> completedCats = null;
    [SerializeField]
    private OneVsOneWin onevsoneWin = null;
    [SerializeField]
    private OneVsOneInfoWin onevsoneInfoWin = null;
    [SerializeField]
    private NextTurnWin nextTurnWin = null;
    [SerializeField]
    private LocalMultiplayerResultWin localMultiWin = null;

    public TUIManager()
    {

    }

    public override void Awake()
    {
        base.Awake();

        if(pnlTapRouletteTuto)
        {
            // GetInt returns 0 for a key that was never written, so the panel shows on the first
            // run.
            int pnlShown = PlayerPrefs.GetInt(TSettings.PP_SHOWN_PNL_TAP_ROULETTE);

            // 0 means not yet dismissed, so the panel is shown.
            bool show = (pnlShown == 0);

            pnlTapRouletteTuto.gameObject.SetActive(show);
        }

        // A local game opens both the name-entry window and the info panel, an online game opens
        // only the info panel, and single player opens neither.
        if (Singleton<GameController>.Instance.Manager.IsLocalMultiplayerGame)
        {
            open(onevsoneWin);
            open(onevsoneInfoWin);
        }else if (Singleton<GameController>.Instance.Manager.IsOnlineMultiplayerGame)
        {
            open(onevsoneInfoWin);
        }
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Fills the result text now and opens the window after a 0.5 delay.
    /// </summary>
    public void gameFinish(int winner, List<int> scores)
    {
        localMultiWin.gameFinish(winner, scores);
        waitForOpen(localMultiWin, 0.5f);
    }

    public void initPlayersName()
    {
        onevsoneInfoWin.initPlayersNames();
    }

    public void showPanelQuestionAnswered(bool correct = true)
    {
        questionWin.showPanelQuestionAnswered(correct);
    }

    public void stopTime()
    {
        // desactive the timer of the winquestion
        questionWin.stopTimer();
    }

    public void hideTapRoulettePanel()
    {
        if (pnlTapRouletteTuto)
        {
            // Storing 1 keeps the panel hidden on every later Awake.
            PlayerPrefs.SetInt(TSettings.PP_SHOWN_PNL_TAP_ROULETTE, 1);
            pnlTapRouletteTuto.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The completed-category window opens one second later through waitToShowWin, while the icons
    /// update at once.
    /// </summary>
    public void completeCategory(int category, int player = 0)
    {
        // show the category completed
        catCompletedWin.init(category);
        StartCoroutine(waitToShowWin(catCompletedWin));

        // player is used only in multiplayer; single player marks the shared completedCats list
        // instead.
        if (Singleton<GameController>.Instance.Manager.IsLocalMultiplayerGame || Singleton<GameController>.Instance.Manager.IsOnlineMultiplayerGame)
        {
            // change the category completed in info win
            onevsoneInfoWin.changeCompletedCategory(category, player);
        }
        else
        {
            // find the icon of the completed category and turn it lighter
            foreach (CatIconCompleted ctC in completedCats)
            {
                if (ctC.CatO.Category == category)
                {
                    ctC.gameObject.SetActive(true);
                    ctC.complete();
                    break;
                }
            }
        }
    }

    public void showNextPlayerTurnIntant(int player = 0)
    {
        showNextPlayerTurn(player, true);
    }

    /// <summary>
    /// Player index 0 shows player 1's name and any other index shows player 2's. The delayed path
    /// schedules opening at 3.55 and closing at 4.7; the instant path opens now and schedules
    /// closing at 1.25.
    /// </summary>
    public void showNextPlayerTurn(int player = 0, bool intantly = false)
    {
        string playerName = player == 0 ? PlayerPrefs.GetString(TSettings.PP_PLAYER1_NAME) : PlayerPrefs.GetString(TSettings.PP_PLAYER2_NAME);
        nextTurnWin.changePlayerName(playerName);

        if (!intantly)
        {
            waitForOpen(nextTurnWin, 3.55f);
            waitForClose(nextTurnWin, 4.7f);
        }
        else
        {
            open(nextTurnWin);
            waitForClose(nextTurnWin, 1.25f);
        }
    }

    public void changeTurn(int player)
    {
        onevsoneInfoWin.changeTurnBarShow(player);
    }

    /// <summary>
    /// Multiplayer shows TGameManager's ScoreCurrentPlayer in the slot for player; single player
    /// shows CurrentScore.
    /// </summary>
    public void changeScore(int player = 0)
    {   
        if (Singleton<GameController>.Instance.Manager.IsLocalMultiplayerGame || Singleton<GameController>.Instance.Manager.IsOnlineMultiplayerGame)
        {
            if (onevsoneInfoWin)
            {
                onevsoneInfoWin.changeScore(player, ((TGameManager)Singleton<GameController>.Instance.Manager).ScoreCurrentPlayer);
            }
        }
        else
        {
            // Change the score
            // score only exists in single player mode
            if (lbScore)
            {
                lbScore.text = "Puntos: " + ((TGameManager)Singleton<GameController>.Instance.Manager).CurrentScore.ToString();
            }
        }
    }

    public void closeQuestionWin()
    {
        // Schedules the close after a 3.5 delay instead of closing at once.
        waitForClose(questionWin, 3.5f);
    }

    public void showCorrectAnswer()
    {
        questionWin.showCorrectAnswer();
    }

    /// <summary>
    /// Single player only. Shows player 0's completed categories over TotalCategories; for example,
    /// 2 of 5 appends "2/5" after the localized label.
    /// </summary>
    public void changeCompletedCategoryNumber()
    {
        if (!Singleton<GameController>.Instance.Manager.IsLocalMultiplayerGame && !Singleton<GameController>.Instance.Manager.IsOnlineMultiplayerGame && lbCompleted)
        {
            lbCompleted.text = Localization.Get("cat_completed") + " " + ((TGameManager)Singleton<GameController>.Instance.Manager).PlayersCategoriesCompleted[0].Count.ToString() + "/" + ((TGameManager)Singleton<GameController>.Instance.Manager).TotalCategories.ToString();
        }
    }

    /// <summary>
    /// Single player shows ConsecutiveSuccess, while multiplayer shows CurrentPlayerSuccess in the
    /// slot for player.
    /// </summary>
    public void changeSuccessNumber(int player = 0)
    {
        if(!Singleton<GameController>.Instance.Manager.IsLocalMultiplayerGame && !Singleton<GameController>.Instance.Manager.IsOnlineMultiplayerGame)
        {
            if (lbSuccess)
            {
                lbSuccess.text = Localization.Get("lb_success") + " " + ((TGameManager)Singleton<GameController>.Instance.Manager).ConsecutiveSuccess.ToString() + "/" + ((TGameManager)Singleton<GameController>.Instance.Manager).ConsecutiveSuccessToShowCategoryQuestion.ToString();
            }
        }else if (Singleton<GameController>.Instance.Manager.IsLocalMultiplayerGame || Singleton<GameController>.Instance.Manager.IsOnlineMultiplayerGame)
        {
            onevsoneInfoWin.changeSuccess(player, ((TGameManager)Singleton<GameController>.Instance.Manager).CurrentPlayerSuccess);
        }
    }

    /// <summary>
    /// The same text goes to a different label depending on the mode; for example, round 3 of 10
    /// reads "3/10" after the localized word.
    /// </summary>
    public void changeRound()
    {
        string roundCurrent = ((TGameManager)Singleton<GameController>.Instance.Manager).CurrentRound.ToString();
        string roundTotal = ((TGameManager)Singleton<GameController>.Instance.Manager).TotalRounds.ToString();

        if (!Singleton<GameController>.Instance.Manager.IsLocalMultiplayerGame && !Singleton<GameController>.Instance.Manager.IsOnlineMultiplayerGame)
        {
            if (lbRoundSingle)
            {
                lbRoundSingle.text = Localization.Get("round") + " " + roundCurrent + "/" + roundTotal;
            }
        }else
        {
            if (lbRoundNoSingle)
            {
                lbRoundNoSingle.text = Localization.Get("round") + " " + roundCurrent + "/" + roundTotal;
            }
        }
    }

    
    public void openQuestionWin(bool delayForOpening = true)
    {
        // init runs before either path, so the window is prepared during the one-second wait;
        // SelectCategoryButton passes false to open the window at once.
        questionWin.init();

        if (delayForOpening)
        {
            StartCoroutine(waitToShowWin(questionWin));
        }else
        {
            open(questionWin);
        }
    }

    public void openSelectCategoryWin()
    {
        // The wildcard window is always opened after the one-second delay.
        wildcardWin.init();
        StartCoroutine(waitToShowWin(wildcardWin));
    }

    public void desactiveRestOfButtonsExceptThis(TAnswerButton button)
    {
        questionWin.desactiveRestOfButtonsExceptThis(button);
    }

    public void desactiveAllOfButtons()
    {
        questionWin.desactiveAllOfButtons();
    }

    /// <summary>
    /// Shared by the question, wildcard and category-completed windows; WaitForSeconds waits one
    /// second of scaled time before open.
    /// </summary>
    private IEnumerator waitToShowWin(UIBaseWindow win)
    {
        yield return new WaitForSeconds(1f);

        open(win);
    }

}
