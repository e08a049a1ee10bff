// Plain stand-ins for outside services that can't run here: the Facebook sign-in binding (no session
// can be opened), the Android immersive-mode plug-in (SA_Singleton, ImmersiveMode), the ad service
// (AdsHandler) and the audio output (BaseSoundManager). Each logs what it was asked to do.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookBinding {
	public static void OpenSessionWithReadPermissions(string[] permissions, Action<bool, bool, string> callback, bool allowLoginUI){
		callback(false, false, "Facebook is not available here");
	}

	public static void RequestWithGraphPath(string path, Dictionary<string, object> parameters, string method, Action<IDictionary> callback){
		Debug.Log("FacebookBinding: no session for " + path);
	}

	public static string GetAccessToken(){
		return string.Empty;
	}
}

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	public static T instance {
		get { return FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>(); }
	}
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode> {
	public void EnableImmersiveMode(){
		Debug.Log("ImmersiveMode: enabled");
	}
}

public class AdsHandler : MonoBehaviour {
	public static AdsHandler Instance {
		get { return FindObjectOfType<AdsHandler>() ?? new GameObject("AdsHandler").AddComponent<AdsHandler>(); }
	}

	public void showRandomGameplayInterstitialOrVideoAd(){
		Debug.Log("AdsHandler: showing " + (UnityEngine.Random.Range(0, 2) == 0 ? "interstitial" : "video") + " ad");
	}
}

public class BaseSoundManager : MonoBehaviour {
	public static BaseSoundManager Instance {
		get { return FindObjectOfType<BaseSoundManager>() ?? new GameObject("BaseSoundManager").AddComponent<BaseSoundManager>(); }
	}

	public void play(string id){
		Debug.Log("Sound: " + id);
	}
}
