using UnityEngine.SceneManagement;

/// <summary>
/// The game's sections, each a scene of the same name.
/// </summary>
public enum GameSection {
	LOAD_SCREEN
}

/// <summary>
/// Loads a section's scene; the scene is named as the section.
/// </summary>
public class ScreenLoaderVisualIndicator : Singleton<ScreenLoaderVisualIndicator> {

	public void LoadScene(GameSection section, bool showIndicator, bool unloadCurrent){
		SceneManager.LoadScene (section.ToString ());
	}
}
