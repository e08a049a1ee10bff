using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Window that displays when a player is about to answer a question. Contains question information and answers.
/// </summary>
public class QuestionWin : UIBaseWindow {

    /// <summary>
    /// Path for photo resources.
    /// </summary>
    [SerializeField] private string photoPath = "Photos";

    /// <summary>
    /// Label in which the question category name will be put.
    /// </summary>
    [SerializeField] private Text lbCategory;

    /// <summary>
    /// Label in which the question text will be put.
    /// </summary>
    [SerializeField] private Text lbQuestion;

    /// <summary>
    /// Label in which the question photo text will be put.
    /// </summary>
    [SerializeField] private Text lbPhotoQuestion;

    /// <summary>
    /// Buttons that will answer the question.
    /// </summary>
    [SerializeField] private List<TAnswerButton> answerButtons;

    /// <summary>
    /// Panel which contains normal questions data.
    /// </summary>
    [SerializeField] private GameObject pnlQuestion;

    /// <summary>
    /// Panel which contains photo questions data.
    /// </summary>
    [SerializeField] private GameObject pnlPhotoQuestion;

    /// <summary>
    /// Panel which will display when the question is correctly answered.
    /// </summary>
    [SerializeField] private GameObject pnlCorrectAnswer;

    /// <summary>
    /// Panel which will display when the question is wrongly answered.
    /// </summary>
    [SerializeField] private GameObject pnlWrongAnswer;

    /// <summary>
    /// Image in which the question's photo will be put.
    /// </summary>
    [SerializeField] private Image imgPhoto;

    /// <summary>
    /// The max time the player has to answer the question.
    /// </summary>
    [SerializeField] private int maxTime = 30;

    /// <summary>
    /// Timer slider.
    /// </summary>
    [SerializeField] private Slider sliderTimer;

    /// <summary>
    /// Timer slider text.
    /// </summary>
    [SerializeField] private Text sliderText;

    /// <summary>
    /// Panel that will display when the player run out of time.
    /// </summary>
    [SerializeField] private GameObject pnlTimeout;

    /// <summary>
    /// Current time left.
    /// </summary>
    private float currentTime;

    /// <summary>
    /// Whether the time has run out.
    /// </summary>
    private bool timeOut;

    /// <summary>
    /// Whether the timer has been stopped. 
    /// </summary>
    private bool timerStopped;

    /// <summary>
    /// Opens the window and shows the max time in the timer text.
    /// </summary>
    public override void open () {
        // The label shows the full time before the first tick; timer() overwrites it on every
        // frame after that.
        base.open ();
        
        if (sliderText) {
            sliderText.text = maxTime.ToString();
        }
    }
        
    /// <summary>
    /// We run a timer.
    /// </summary>
    public override void Update () {
        // Returning before base.Update means a closed window neither counts down nor runs the base
        // update.
        if (!IsOpen) {
            return;
        }
        
        base.Update ();
        
        // timeOut makes the timeout block run once only: after it fires, timer() is not called
        // again until resetTimer().
        if (!timeOut && !timerStopped) {
            timer ();
        }
    }

    /// <summary>
    /// Shows the panels.
    /// </summary>
    /// <param name="correct">Whether the player got it right.</param>
    public void showPanelQuestionAnswered(bool correct=true){

        // This only turns a panel on; init() is what hides both panels again.
        if (correct) {
            pnlCorrectAnswer.gameObject.SetActive (true);
        } else {
            pnlWrongAnswer.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Stops the timer.
    /// </summary>
    public void stopTimer(){
        // currentTime is kept, but nothing resumes from it; resetTimer() restarts the count from
        // maxTime.
        timerStopped = true;
    }

    /// <summary>
    /// Restarts the timer.
    /// </summary>
    public void resetTimer() {
        if (pnlTimeout) {
            pnlTimeout.gameObject.SetActive(false);
        }

        currentTime = maxTime;
        timeOut = false;
        timerStopped = false;
    }

    /// <summary>
    /// Decreases the timer. If it runs out, we trigger timeout actions.
    /// </summary>
    public void timer() {
        currentTime -= Time.deltaTime;

        if (sliderTimer && sliderText) {
            // This is the fraction of time left. For example, 12.5 s left of 30 gives about 0.417.
            // On the last frame it can dip just below 0.
            sliderTimer.value = currentTime / maxTime;
            // The cast truncates, so 0.7 s left shows "0" and the number changes once per whole
            // second.
            sliderText.text = ((int)currentTime).ToString();
        }

        if (currentTime <= 0) {
            // This is set first so no later frame repeats the timeout. The failure is charged to
            // the selected question's category.
            timeOut = true;

            // Buttons are locked before the reveal so no answer can be picked after time runs out.
            desactiveAllOfButtons();
            showCorrectAnswer();

            // Playing sound and showing TIMEOUT UI.
            Singleton<BaseSoundManager>.Instance.play(TSoundsIds.QUESTION_TIMEOUT);
            if (pnlTimeout) {
                pnlTimeout.gameObject.SetActive(true);
            }

            (Singleton<UIController>.Instance.Manager as TUIManager).closeQuestionWin();
                
            (Singleton<GameController>.Instance.Manager as TGameManager).questionFailed(Singleton<QuestionsManager>.Instance.SelectedQuestion.Category);
        }
    }
    
    /// <summary>
    /// Disables all of the buttons of the window.
    /// </summary>
    public void desactiveAllOfButtons(){
        foreach(TAnswerButton button in answerButtons){
            button.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Disables the rest of buttons of the window.
    /// </summary>
    /// <param name="button">Button which will remain enabled.</param>
    public void desactiveRestOfButtonsExceptThis(TAnswerButton button){
        foreach(TAnswerButton currentButton in answerButtons){
            // Buttons are compared by reference; the kept button is left as it is, not re-enabled.
            if(currentButton != button){
                currentButton.GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Shows the correct answer to the question that was just answered.
    /// </summary>
    public void showCorrectAnswer(){
        foreach(TAnswerButton answerButton in answerButtons){
            // This relies on the AnswerIndex values set in init(); if no button matches, nothing
            // is highlighted.
            if(answerButton.AnswerIndex == Singleton<QuestionsManager>.Instance.getIndexOfCorrectAnswer()){
                answerButton.showColor(true);
                break;
            }
        }
    }

    /// <summary>
    /// Initializes information of the question window.
    /// </summary>
    public virtual void init(){
        // Both result panels are hidden here because showPanelQuestionAnswered only ever turns one
        // on.
        pnlCorrectAnswer.gameObject.SetActive(false);
        pnlWrongAnswer.gameObject.SetActive(false);
    
        // This also hides the timeout panel and clears timeOut and timerStopped, so Update starts
        // counting again.
        resetTimer();

        if(lbCategory){
            lbCategory.text = getCategoryName();
        }
        
        Question question = Singleton<QuestionsManager>.Instance.SelectedQuestion;
        if(question != null){
            if(pnlQuestion){
                // Each panel is active only for its own question type; any other type hides both.
                pnlQuestion.SetActive(question.Type == Question.QuestionType.ONLY_TEXT);
            }
            
            if(pnlPhotoQuestion){
                pnlPhotoQuestion.SetActive(question.Type == Question.QuestionType.IMAGE);
            }
            
            switch (question.Type) {
                case Question.QuestionType.IMAGE:
                    loadPhoto(question.ResourcesFileName);
                    if (lbPhotoQuestion) {
                        lbPhotoQuestion.text = question.QuestionText; 
                    }
                    break;
                default:
                    if (lbQuestion) {
                        lbQuestion.text = question.QuestionText; 
                    }
                    break;
            }
            
            // Shuffling answers.
            ListsUtil.Shuffle<TAnswerButton>(answerButtons);
            // After the shuffle, a button's AnswerIndex is its new list position, so answer i
            // lands on whichever button was shuffled into slot i.
            for (int i = 0; i < answerButtons.Count; i++) {
                answerButtons[i].AnswerIndex = i;
            }
            
            // Assigning questions to buttons.
            for (int i = 0; i < question.Answers.Count; i++) {
                // Answers with no button of that index are not shown; buttons past the answer
                // count are not re-initialised here.
                foreach(TAnswerButton button in answerButtons){
                    if(button.AnswerIndex == i){
                        button.init(question.Answers[i]);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the name of the current category depending of the current category number.
    /// </summary>
    /// <returns>The category name.</returns>
    public virtual string getCategoryName() {
        // History is the fallback for any category number outside 1 to 5.
        string categoryName = Localization.Get("cat_history");

        switch(Singleton<CategorySelector>.Instance.CurrentCategory){
            case 1:
                categoryName = Localization.Get("cat_history");
                break;
            case 2:
                categoryName = Localization.Get("cat_imagery");
                break;
            case 3:
                categoryName = Localization.Get("cat_music");
                break;
            case 4:
                categoryName = Localization.Get("cat_photo");
                break;
            case 5:
                categoryName = Localization.Get("cat_curiosities");
                break;
        }
        
        return categoryName;
    }

    /// <summary>
    /// Loads the photo with the specified name.
    /// </summary>
    /// <param name="photoName">Name of the photo to load.</param>
    private void loadPhoto(string photoName){
        // The sprite is loaded from a Resources folder as "Photos/" plus the name, with no file
        // extension.
        Sprite photo = Resources.Load<Sprite>(photoPath + "/" + photoName);
        
        if(photo){
            if(imgPhoto){
                imgPhoto.sprite = photo;
            }
        }
        else {
            // On failure the image keeps whatever sprite it already had.
            Debug.LogError("QuestionWin - Could not load image with name " + photoName);
        }
    }
}
