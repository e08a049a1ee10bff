using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns a click of the Button beside it into a press, run when the button can be pressed.
/// </summary>
public class UIBaseButton : MonoBehaviour {

	protected Button button;

	public virtual void Awake(){
		button = GetComponent<Button> ();
		button.onClick.AddListener (press);
	}

	private void press(){
		if (canPress ()) {
			doPress ();
		}
	}

	protected virtual bool canPress(){
		return button.interactable;
	}

	protected virtual void doPress(){ }
}
