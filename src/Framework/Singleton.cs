using UnityEngine;

/// <summary>
/// The scene's T, or a new GameObject holding a T when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			if (!instance) {
				instance = FindObjectOfType<T> () ?? new GameObject (typeof(T).Name).AddComponent<T> ();
			}
			return instance;
		}
	}
}
