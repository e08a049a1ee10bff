/*
 * Window that announces whose turn is next; changePlayerName sets its label and does nothing when
 * no label is assigned.
 */
using UnityEngine.UI;
using UnityEngine;

public class NextTurnWin : UIBaseWindow
{
    [SerializeField]
    private Text lbPlayerName = null;

    public NextTurnWin()
    {

    }

    public void changePlayerName(string name)
    {
        if (lbPlayerName)
        {
            lbPlayerName.text = name;
        }
    }
}
