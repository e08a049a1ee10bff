using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Gamedonia.Backend;

/// <summary>
/// Window that handles users subscription to avoid losing them due to the game not being on sale.
/// It contains an input field to put the user's e-mail and display errors if so should occur.
/// It also inserts the subscription into the database so it can be consulted later.
/// </summary>
public class SuscriptionWin : UIBaseWindow {
    /// <summary>
    /// PlayerPrefs key in which we will save whether the user has already subscribed.
    /// </summary>
    public const string PP_SUSCRIPTION = "pp_subscription_new_version";
    
    /// <summary>
    /// User's mail.
    /// </summary>
    [SerializeField] private InputField ipEmail;
    
    /// <summary>
    /// Error label.
    /// </summary>
    [SerializeField] private Text lbError;
    
    /// <summary>
    /// The popup sending.
    /// </summary>
    [SerializeField] private UIBaseWindow popupSending;
    
    /// <summary>
    /// The popup success.
    /// </summary>
    [SerializeField] private UIBaseWindow popupSuccess;
    
    /// <summary>
    /// Execution will start from here.
    /// </summary>
    public override void Awake () {
        base.Awake();
        
        // && binds tighter than ||, so the window is skipped when offline, or when the key exists
        // and is non-zero.
        if(!Singleton<InternetChecker>.Instance.IsconnectedToInternet ||
				PlayerPrefs.HasKey (PP_SUSCRIPTION) && 
				PlayerPrefs.GetInt (PP_SUSCRIPTION) != 0){
			Singleton<UIController>.Instance.Manager.close (this, true);
            Singleton<ScreenLoaderVisualIndicator>.Instance.LoadScene (GameSection.LOAD_SCREEN, false, true);
		}
    }
    
    /// <summary>
    /// Sends the form to the database.
    /// </summary>
    public void acceptSuscription(){
		// The pattern is anchored with \A and \Z, so the whole input must be an address.
		// IgnoreCase admits upper-case letters that the pattern lists only as a-z.
		bool match = System.Text.RegularExpressions.Regex.IsMatch(ipEmail.text, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		if (match) {
			lbError.gameObject.SetActive (false);

			var data = new System.Collections.Generic.Dictionary<string, object> {
				{"email", ipEmail.text}
			};

			// The sending popup opens before the request, so it stays up while the callback is
			// pending.
			Singleton<UIController>.Instance.Manager.open (popupSending, true, true);

			GamedoniaData.Create ("Subscriptions", data, (success, dict) => {
				if (success) {
					// The flag is stored only on success, so after a failure or a cancel the
					// window is shown again on the next start.
					PlayerPrefs.SetInt (PP_SUSCRIPTION, 1);
					Singleton<UIController>.Instance.Manager.waitForOpen (popupSuccess, 0.1f);

					StartCoroutine (waitForChangeScene ());
				} else {
                    Singleton<ScreenLoaderVisualIndicator>.Instance.LoadScene (GameSection.LOAD_SCREEN, false, true);
				}
			});
		} else {
			lbError.gameObject.SetActive (true);
		}
    }
    
    /// <summary>
    /// Cancels suscription.
    /// </summary>
    public void cancelSuscription(){
		// We go to the next scene.
        Singleton<ScreenLoaderVisualIndicator>.Instance.LoadScene (GameSection.LOAD_SCREEN, false, true);
    }
    
    /// <summary>
    /// Waits for change scene.
    /// </summary>
    /// <returns>The delay.</returns>
    public IEnumerator waitForChangeScene(){
        // This leaves the success popup on screen for 8 seconds before moving on.
        yield return new WaitForSeconds(8.0f);
        
        // We go to the next scene after a while.
        Singleton<ScreenLoaderVisualIndicator>.Instance.LoadScene (GameSection.LOAD_SCREEN, false, true);
    }
}
