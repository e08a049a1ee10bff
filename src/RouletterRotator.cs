/*
 * Starts a roulette spin when a touch ends over a 2D collider tagged "roulette" while no UI object
 * is selected, then blocks further spins until an answer event allows them again. It listens on
 * TGameManager's static dispatcher while enabled. A correct answer re-enables spinning only if the
 * game is not over and is not online. A failed answer re-enables it whenever the game continues.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RouletterRotator : MonoBehaviour {

	[SerializeField]
	private Roulette roulette;

	private bool canRotate = true;
	private bool firstRotation = true;

	public void nowCanRotate(){
		canRotate = true;
	}

	public virtual void Awake(){ }
	
	public virtual void OnEnable(){
		TGameManager.dispatcher.addEventListener (TGameManager.ANSWER_CORRECT, OnAnswerCorrect);
		TGameManager.dispatcher.addEventListener (TGameManager.ANSWER_FAIL, OnAnswerFail);
	}

	public virtual void OnDisable(){
		TGameManager.dispatcher.removeEventListener (TGameManager.ANSWER_CORRECT, OnAnswerCorrect);
		TGameManager.dispatcher.removeEventListener (TGameManager.ANSWER_FAIL, OnAnswerFail);
	}

	public virtual void OnDestroy(){
		TGameManager.dispatcher.removeEventListener (TGameManager.ANSWER_CORRECT, OnAnswerCorrect);
		TGameManager.dispatcher.removeEventListener (TGameManager.ANSWER_FAIL, OnAnswerFail);
	}

	public virtual void Update(){

		if (!canRotate) {
			return;
		}

		bool touchingRoulete = false;

		// Only touch 0 counts, and only in its Ended phase, so a spin fires when the finger lifts.
		bool touching = Input.touchCount > 0 && Input.GetTouch (0).phase.Equals(TouchPhase.Ended);

		if (touching) {

			// While the EventSystem has any object selected, no hit test runs and no spin starts.
			bool selectedObjectControllerSelected = EventSystem.current.currentSelectedGameObject != null;
			if (!selectedObjectControllerSelected) {
				// A zero-length 2D raycast at the touch's world point works as a point hit test.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position), Vector2.zero);
				touchingRoulete = hit && hit.collider != null && hit.collider.tag == "roulette";
			}

		}

		if (touchingRoulete && roulette) {
			// The tap hint panel is hidden once, on the first spin.
			if (firstRotation) {
				firstRotation = false;
				(UIController.Instance.Manager as TUIManager).hideTapRoulettePanel ();
			}

			canRotate = false;
			BaseSoundManager.Instance.play(TSoundsIds.ROULETTE_STARTS);
			roulette.rotateRoulette();
		}
	}

	public void OnAnswerCorrect(CEvent e){

		// e.data is the gameOver flag that TGameManager.questionCorrect dispatches.
		bool gameOver = (bool)e.data;
		bool mustContinueInThisCategory = !gameOver && !GameController.Instance.Manager.IsOnlineMultiplayerGame;

		if(mustContinueInThisCategory){
			nowCanRotate ();
		}
	}
	
	public void OnAnswerFail(CEvent e){
		bool gameContinues = !(bool)e.data;
		if (gameContinues) {
			nowCanRotate ();
		}
	}

}
