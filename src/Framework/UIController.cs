/// <summary>
/// Reaches the scene's UI manager.
/// </summary>
public class UIController : Singleton<UIController> {

	public UIBaseManager Manager {
		get { return FindObjectOfType<UIBaseManager> (); }
	}
}
