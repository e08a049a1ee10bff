using UnityEngine;

public class InternetChecker : Singleton<InternetChecker> {

	public bool IsconnectedToInternet {
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
