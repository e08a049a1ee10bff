using UnityEngine;

/// <summary>
/// Whether the device has a network.
/// </summary>
public class InternetChecker : Singleton<InternetChecker> {

	public bool IsconnectedToInternet {
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
