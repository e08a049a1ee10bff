/*
 * Opens and closes windows by calling their own open and close. The overload with closeOthers and
 * animated, and the immediately flag, take the same plain path. The delayed versions run a
 * coroutine on this manager that waits the given seconds and then acts.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Opens and closes the scene's windows, now or after a delay.
/// </summary>
public class UIBaseManager : MonoBehaviour {

	public virtual void Awake(){ }

	public virtual void Update(){ }

	public void open(UIBaseWindow window){
		window.open ();
	}

	public void open(UIBaseWindow window, bool closeOthers, bool animated){
		open (window);
	}

	public void close(UIBaseWindow window, bool immediately = false){
		window.close ();
	}

	public void waitForOpen(UIBaseWindow window, float seconds){
		StartCoroutine (waitAndDo (seconds, () => open (window)));
	}

	public void waitForClose(UIBaseWindow window, float seconds){
		StartCoroutine (waitAndDo (seconds, () => close (window)));
	}

	private IEnumerator waitAndDo(float seconds, System.Action action){
		yield return new WaitForSeconds (seconds);

		action ();
	}
}
