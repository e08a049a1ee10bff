using UnityEngine;

/// <summary>
/// An object in which a number represents the category of a question. 
/// </summary>
public class UICategoryObject : MonoBehaviour {
    
    /// <summary>
    /// The category number.
    /// </summary>
    [SerializeField] private int category = 1;

    /// <summary>
    /// Gets the category.
    /// </summary>
    /// <value>The category.</value>
    public int Category {
        // These numbers are matched against the completed categories in WidlcardCategoryWin and
        // against cases 1 to 5 in QuestionWin.getCategoryName.
        get {
            return category;
        }
    }
}
