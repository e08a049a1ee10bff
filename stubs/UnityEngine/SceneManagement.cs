// Stand-in for Unity's SceneManager: the named scene is built at the end of the frame by the builder the
// host registered (UnityHost.RegisterScene). Unity can't run here.
namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene(string sceneName){
			UnityHost.requestScene(sceneName);
		}
	}
}
