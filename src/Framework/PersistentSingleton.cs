using UnityEngine;

/// <summary>
/// The first one is kept across scene loads; later copies destroy themselves.
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	protected virtual void Awake(){
		if (!instance) {
			instance = this as T;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}
}
