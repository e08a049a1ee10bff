/*
 * Name-entry window for a local two-player game. Awake loads any names stored in PlayerPrefs into
 * the two input fields. The continue button is shown only while both cached names are non-empty.
 * finishTypeP1 and finishTypeP2 copy a field's text into its cached name and call finishTyping.
 * finishTyping saves both names, refreshes the info panel through TUIManager and, when the setting
 * is on, enables immersive mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneVsOneWin : UIBaseWindow
{
    [SerializeField]
    private InputField ifPlayer1 = null;
    [SerializeField]
    private InputField ifPlayer2 = null;
    [SerializeField]
    private Button btnContinue = null;

    private string player1Name = string.Empty;
    private string player2Name = string.Empty;

    public OneVsOneWin()
    {

    }

    public override void Awake()
    {
        base.Awake();

        init();
    }

    private void init()
    {
        // Without both fields, nothing is loaded and the continue button keeps its current state.
        if(ifPlayer1 && ifPlayer2)
        {
            // check if is the first time that the user is playing a oneVsOne
            player1Name = PlayerPrefs.GetString(TSettings.PP_PLAYER1_NAME);
            player2Name = PlayerPrefs.GetString(TSettings.PP_PLAYER2_NAME);

            // On the first game both stored names are empty, so the button starts hidden.
            bool bothFilled = (!string.IsNullOrEmpty(player1Name) && !string.IsNullOrEmpty(player2Name));

            if (!string.IsNullOrEmpty(player1Name))
            {
                ifPlayer1.text = player1Name;
            }

            if (!string.IsNullOrEmpty(player2Name))
            {
                ifPlayer2.text = player2Name;
            }

            if (btnContinue)
            {
                btnContinue.gameObject.SetActive(bothFilled);
            }
        }
    }

    public void finishTypeP1()
    {   
        if (ifPlayer1)
        {
            // The cached name is updated even when the field is empty, which hides the continue
            // button in finishTyping.
            player1Name = ifPlayer1.text;

            finishTyping();
        }
    }

    public void finishTypeP2()
    {
        if (ifPlayer2)
        {
            player2Name = ifPlayer2.text;

            finishTyping();
        }
    }

    public void finishTyping()
    {
        // This checks the cached names, not the fields, so a name that was neither typed nor
        // stored counts as empty.
        bool bothFilled = (!string.IsNullOrEmpty(player1Name) && !string.IsNullOrEmpty(player2Name));

        // check if is the first time that the user is playing a oneVsOne
        if (bothFilled)
        {
            // Names are saved only as a pair; a single typed name is not persisted.
            PlayerPrefs.SetString(TSettings.PP_PLAYER1_NAME, player1Name);
            PlayerPrefs.SetString(TSettings.PP_PLAYER2_NAME, player2Name);

            Debug.Log("p1: " + player1Name + " . p2: " + player2Name);

            ((TUIManager)Singleton<UIController>.Instance.Manager).initPlayersName();

            if(GameSettings.Instance.ENABLE_ANDROID_IMMERSIVE_MODE)
            {
                SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
            }
        }

        if (btnContinue)
        {
            btnContinue.gameObject.SetActive(bothFilled);
        }
    }

}
