/// <summary>
/// Reaches the scene's game manager.
/// </summary>
public class GameController : Singleton<GameController> {

	public BaseGameManager Manager {
		get { return FindObjectOfType<BaseGameManager> (); }
	}
}
