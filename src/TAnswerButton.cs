/*
 * One answer button of the question window. init prepares it for a new question by setting its
 * text, making it interactive and turning its images white. A press is accepted only once. It
 * stops the timer, disables every answer button, reveals the correct answer, and compares
 * answerIndex with QuestionsManager's correct index. That result selects the answered panel, the
 * image colors, the sound, and whether TGameManager receives questionCorrect or questionFailed for
 * the selected question's category.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TAnswerButton : UIBaseButton
{
    [SerializeField]
    private int answerIndex = 0;
    [SerializeField]
    private List<Image> imagesToChangeColor = null;
    [SerializeField]
    private Text lbAnswer = null;

    [SerializeField] 
    private Color colorCorrect = Color.white;

    [SerializeField] 
    private Color colorFail = Color.white;


    /// <summary>
    /// Set on press and cleared by init; canPress refuses presses while it is true.
    /// </summary>
    private bool pressed = false;

    public int AnswerIndex
    {
        get { return answerIndex; }
        set { answerIndex = value; }
    }

    public void init(string answerText)
    {
        // Needs a Button on this object; clearing pressed lets the button be answered again for
        // the next question.
        Button btn = GetComponent<Button>();
        btn.interactable = true;
        pressed = false;

        if (lbAnswer)
        {
            lbAnswer.text = answerText;
        }

        foreach (Image img in imagesToChangeColor)
        {
            img.color = Color.white;
        }

    }

    protected override bool canPress()
    {
        return base.canPress() && !pressed;
    }

    protected override void doPress()
    {
        base.doPress();

        // Setting this first blocks any repeat press through canPress.
        pressed = true;
        button.interactable = false;

        // set it as answered
        ((TUIManager)Singleton<UIController>.Instance.Manager).stopTime();
        ((TUIManager)Singleton<UIController>.Instance.Manager).desactiveAllOfButtons();
        ((TUIManager)Singleton<UIController>.Instance.Manager).showCorrectAnswer();

        // Example: answerIndex 2 against correct index 2 gives true, which leads to colorCorrect
        // and ANSWER_CORRECT.
        bool correct = (answerIndex == Singleton<QuestionsManager>.Instance.getIndexOfCorrectAnswer());
        ((TUIManager)Singleton<UIController>.Instance.Manager).showPanelQuestionAnswered(correct);

        // play sound
        string soundId = correct ? TSoundsIds.ANSWER_CORRECT : TSoundsIds.ANSWER_FAILED;

        // Replaces the white color that init set.
        showColor(correct);
        Singleton<BaseSoundManager>.Instance.play(soundId);

        // check if user has won the question
        if(correct)
        {
            ((TGameManager)Singleton<GameController>.Instance.Manager).questionCorrect(Singleton<QuestionsManager>.Instance.SelectedQuestion.Category);
        }else
        {
            ((TGameManager)Singleton<GameController>.Instance.Manager).questionFailed(Singleton<QuestionsManager>.Instance.SelectedQuestion.Category);
        }

    }

    /// <summary>
    /// correct defaults to true, which gives colorCorrect.
    /// </summary>
    public void showColor(bool correct = true)
    {
        foreach (Image img in imagesToChangeColor)
        {
            img.color = correct ? colorCorrect : colorFail;
        }
    }
}
