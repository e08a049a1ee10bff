using UnityEngine;
using System.Collections;
using Gamedonia.Backend;
using Gamedonia.Backend.Models;
/// <summary>
/// This class handles all methods for Gamedonia facebook and normal login
///This class is a singleton and is persistent.
/// 
///This class has an event to notify when the user is correctly logged into Gamedonia.
/// 
///
/// </summary>

public class LoggerManager : PersistentSingleton<LoggerManager>{

	private string email = "player@mail.example";   //email of the user (could be provided in a field)
	private string password = "YOUR_PASSWORD"; //password (could be provided too)
	

	private string errorMsg = string.Empty;
	private string statusMsg = string.Empty;

	private string fbUserName;
	private string fbUserId;
	private bool isLogged = false;

	//here you should provide your Gamedonia's application FacebookID
	const string FB_APP_ID = "YOUR_FACEBOOK_APP_ID";
	

	//The following event notifies if the user is correctly logged into Gamedonia.
	//The Unity event system could be used providing HandlerEvents for the received notifications 
	private static System.Action logoutCallback;
	/// <summary>
	/// The empty delegate lets the event be raised without a null check.
	/// </summary>
	public static event System.Action OnLoggedSuccessful = delegate { };

	void Start()
	{
		// The status message is set here, but the e-mail login below is still attempted.
		if(GamedoniaBackend.INSTANCE == null){
			statusMsg = "Missing Api Key/Secret. Check the README.txt for more info.";
		}
		LoginNormal();
	}
	
	public bool IsLogged {
		get {
			return isLogged;
		}
	}
	// ==================================================
	// Facebook:
	// With the Facebook native binding for Unity you can login easily with Facebook in IOS/Android
	// Be sure to copy the Gamedona facebook binding into your project before login into facebook
	// Start the Facebook session with the same READ_PERMISSIONS you declare for the <fb:login-button> for consistency
	// ==================================================
	static string[] READ_PERMISSIONS = { "read_stream", "read_friendlists" };

	protected override void Awake(){
		base.Awake ();
	}
	
	private void OnFacebookOpenSession(bool success, bool userCancelled, string message)
	{
		if (success)
		{
			statusMsg = "Recovering Facebook profile...";
			// Facebook order: open session, fetch /me, authenticate with Gamedonia, update the
			// profile, then OnLogin.
			FacebookBinding.RequestWithGraphPath("/me", null, "GET", OnFacebookMe);
		}
		else
		{
			errorMsg = "Unable to open session with Facebook";
		}
	}

	private void OnLogin(bool success)
	{
		// On success this raises OnLoggedSuccessful; on failure the backend's last error is logged
		// and isLogged keeps its value.
		statusMsg = string.Empty;
		if (success)
		{
			isLogged = true;
			OnLoggedSuccessful();
		}
		else
		{
			errorMsg = GamedoniaBackend.getLastError().ToString();
			Debug.Log (errorMsg);
		}
	}
	
	/**
	 * Call to login with Facebook via Gamedonia see github
	 * https://github.com/Gamedonia/plugin-unity/tree/master/gamedonia for the source code
	 * https://forum.gamedonia.com for a forum support
	 */
	private void loginWithFace(){
		if(!Application.isEditor){
			statusMsg = "Initiating Facebook session...";
			FacebookBinding.OpenSessionWithReadPermissions(READ_PERMISSIONS, OnFacebookOpenSession, true);
		}else{
			errorMsg = "Facebook won't work on Unity Editor, try it on a device.";
		}
	}
	
	public void LoginNormal () {
		// The e-mail is lowercased before it is sent.
		GamedoniaUsers.LoginUserWithEmail (email.ToLower() , password, OnLogin);
	}
	
	private void OnFacebookLogin(bool success)
	{
		if (success)
		{
			var data = new System.Collections.Generic.Dictionary<string, object>{
				{"nickname", fbUserName},
				{"registerDate", System.DateTime.Now}
			};
			// If the user has logged in with Facebook,update the Gamedonia user profile with his/her facebook nickname 
			GamedoniaUsers.UpdateUser (data, OnLogin, false);
		}
		else
		{
			errorMsg = GamedoniaBackend.getLastError().ToString();
			Debug.Log (errorMsg);
			
		}
	}

	private void OnFacebookMe(System.Collections.IDictionary data)
	{
		statusMsg = "Initiating Gamedonia session...";

		// "as string" gives null when the value is not a string, and that null is sent on as
		// fb_uid.
		fbUserId = data["id"] as string;
		fbUserName = data["name"] as string;
		
		Debug.Log("fbuid: " + fbUserId );
		
		var opts = new System.Collections.Generic.Dictionary<string, object>{
			{"fb_uid", fbUserId},
			{"fb_access_token", FacebookBinding.GetAccessToken()}
		};
		GamedoniaUsers.Authenticate(GamedoniaBackend.CredentialsType.Facebook, opts, OnFacebookLogin);
	}


}
