/*
 * Button on a category object. A press sets that category as current in CategorySelector, asks
 * QuestionsManager to choose a question from it, and then opens the question window with no delay.
 */
using UnityEngine;

[RequireComponent(typeof(UICategoryObject))]
public class SelectCategoryButton : UIBaseButton
{
    private UICategoryObject categoryObject = null;

    public SelectCategoryButton()
    {
            
    }

    public override void Awake()
    {
        base.Awake();

        // doPress reads categoryObject, so it must be set here before any press.
        categoryObject = GetComponent<UICategoryObject>();
    }

    protected override void doPress()
    {
        base.doPress();

        // set the category selected
        Singleton<CategorySelector>.Instance.CurrentCategory = categoryObject.Category;
   

        // choose a question of this category
        Singleton<QuestionsManager>.Instance.chooseAQuestion(categoryObject.Category);

        ((TUIManager)Singleton<UIController>.Instance.Manager).openQuestionWin(false);
    }
}
