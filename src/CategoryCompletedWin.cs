/*
 * Window that, on init, leaves visible only the entries whose Category equals the completed
 * category and hides every other entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class CategoryCompletedWin : UIBaseWindow
{
    [SerializeField]
    private List<UICategoryObject> categories = null;

    public CategoryCompletedWin()
    {

    }

    public void init(int categoryCompleted)
    {
        foreach (UICategoryObject catO in categories)
        {
            // If several entries share that category, they all stay active.
            catO.gameObject.SetActive(catO.Category == categoryCompleted);
        }
    }

}
