/*
 * Drives the subscription scene, which logs in to Gamedonia in its Start and writes what it
 * fetches to the console, and shows an e-mail form. subscriptions counts the stored
 * "Subscriptions" records, so each test can check whether a click added one. startWithPassword
 * sets the login password after the scene loads but before its first Step, so the login uses it.
 * The last test changes the static internet reachability and puts it back in a finally block,
 * because later tests read the same value.
 */
using System.Collections;
using Gamedonia.Backend;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The subscription scene: the backend login that fetches proposed questions, and the e-mail form.
/// </summary>
public class SubscriptionTests {

	private static int subscriptions(){
		int found = -1;
		// found stays -1 unless the search calls back before the method returns.
		GamedoniaData.Search ("Subscriptions", "{}", 1000, (success, data) => found = data.Count);
		return found;
	}

	/// <summary>
	/// Builds the scene with LoggerManager's password set before its Start logs in.
	/// </summary>
	private static string startWithPassword(string password){
		UnityHost.Reset ();
		PlayerPrefs.DeleteAll ();
		Scenes.register ();
		UnityHost.LoadScene ("subscription");
		UnityHost.Set (Object.FindObjectOfType<LoggerManager> (), "password", password);
		// Only the first Step runs LoggerManager's Start and its login, so its output is the login
		// log.
		return output (UnityHost.Step);
	}

	[Fact]
	public void theLoginFetchesTheProposedQuestions(){
		// With this password the login succeeds, and the fetched proposed question is written to
		// the log.
		string log = startWithPassword ("YOUR_PASSWORD");
		Assert.Contains ("pq001|1|¿En qué año cayó el muro de Berlín?|1989|1991|1985|1979", log);
		Assert.True (Object.FindObjectOfType<LoggerManager> ().IsLogged);
	}

	[Fact]
	public void unknownCredentialsLogTheErrorAndFetchNothing(){
		string log = startWithPassword ("wrong");
		Assert.Contains ("Gamedonia error: invalid credentials for player@mail.example", log);
		Assert.DoesNotContain ("pq001", log);

		// The backend then refuses the subscription: the load screen loads at once.
		exec ("type EmailInput ana@correo.example");
		// Called without exec, so its return value is not asserted once the click has loaded
		// another scene.
		Commands.exec ("click AcceptButton");
		// With no login the backend refuses the subscription, so the main menu loads at once and
		// no subscription pref is saved.
		Assert.NotNull (obj ("MainMenu"));
		Assert.False (PlayerPrefs.HasKey (SuscriptionWin.PP_SUSCRIPTION));
	}

	[Fact]
	public void anInvalidEmailShowsTheErrorAndSendsNothing(){
		start ("subscription");
		int before = subscriptions ();
		// Each address fails the check: it is empty, has no @, contains a space, or has more than
		// one @.
		foreach (string email in new[] { "", "ana.correo.example", "ana maria@correo.example", "ana@@correo.example", "ana@b@correo.example" }) {
			exec ("type EmailInput " + email);
			exec ("click AcceptButton");
			Assert.NotNull (obj ("ErrorLabel"));
			Assert.Null (obj ("SendingPopup"));
		}
		// No rejected address adds a record.
		Assert.Equal (before, subscriptions ());
	}

	[Fact]
	public void aValidEmailIsSentThenTheLoadScreenLoads(){
		start ("subscription");
		int before = subscriptions ();
		exec ("type EmailInput x");
		exec ("click AcceptButton");
		// A bad address first shows the error. The valid mixed-case one that follows clears it and
		// is sent.
		exec ("type EmailInput ANA@Correo.Example");
		Commands.exec ("click AcceptButton");
		Assert.Null (obj ("ErrorLabel"));
		Assert.Equal (before + 1, subscriptions ());
		Assert.Equal (1, PlayerPrefs.GetInt (SuscriptionWin.PP_SUSCRIPTION));
		Assert.NotNull (obj ("SendingPopup"));
		Assert.NotNull (obj ("SuccessPopup"));
		// The main menu has not loaded after 5.5 s but has after 6.5 s.
		UnityHost.Run (5.5f);
		Assert.Null (obj ("MainMenu"));
		UnityHost.Run (1);
		Assert.NotNull (obj ("MainMenu"));
	}

	[Fact]
	public void cancelLoadsTheLoadScreenAtOnce(){
		start ("subscription");
		Commands.exec ("click CancelButton");
		Assert.NotNull (obj ("MainMenu"));
		Assert.Null (obj ("SuscriptionWin"));
	}

	[Fact]
	public void aSubscribedOrOfflineStartSkipsTheWindow(){
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt (SuscriptionWin.PP_SUSCRIPTION, 1);
		// A saved subscription skips the form and loads the main menu at once.
		start ("subscription", clearPrefs: false);
		Assert.NotNull (obj ("MainMenu"));

		// With no connection the form is skipped too, even with prefs cleared.
		Application.internetReachability = NetworkReachability.NotReachable;
		try {
			start ("subscription");
			Assert.NotNull (obj ("MainMenu"));
		} finally {
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
