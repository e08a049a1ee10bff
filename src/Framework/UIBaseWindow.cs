using UnityEngine;

/// <summary>
/// A window is its GameObject: open means active.
/// </summary>
public class UIBaseWindow : MonoBehaviour {

	public bool IsOpen {
		get { return gameObject.activeSelf; }
	}

	public virtual void Awake(){ }

	public virtual void Update(){ }

	public virtual void open(){
		gameObject.SetActive (true);
	}

	public virtual void close(){
		gameObject.SetActive (false);
	}
}
