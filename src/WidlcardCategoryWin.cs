using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A window in which a player picks a category among the ones he has not completed yet.
/// </summary>
public class WidlcardCategoryWin : UIBaseWindow {
    
    /// <summary>
    /// A list with all the category buttons.
    /// </summary>
    [SerializeField] private List<UICategoryObject> categoriesButtons;

    /// <summary>
    /// Initializes the window, hiding the categories the current player has already completed.
    /// </summary>
    public void init() {
        List<int> completedCategories = (Singleton<GameController>.Instance.Manager as TGameManager).CurrentPlayerCategoriesCompleted;
        
        // Every button is shown first so a reused window does not keep buttons hidden from an
        // earlier call.
        foreach (UICategoryObject category in categoriesButtons) {
            category.gameObject.SetActive(true);
        }
        
        foreach (int categoryCompleted in completedCategories) {
            foreach (UICategoryObject category in categoriesButtons) {
                if (category.Category == categoryCompleted) {
                    category.gameObject.SetActive(false);
                    // Only the first button with that number is hidden. Completed numbers with no
                    // button are ignored.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// We open the window.
    /// </summary>
    public override void open () {
        // Opening does not refresh the buttons; init() must be called for that.
        base.open ();
    }
}
