/*
 * Wraps Google Play Games sign-in, achievements, leaderboards and a one-time upload of the
 * player's email through a single instance kept across scene loads. Authenticate configures and
 * activates the Play Games platform as Social.Active and signs in. The achievement and score calls
 * check Authenticated first and only log when signed out, while the two UI methods start sign-in
 * instead. GetPlayerEmail starts SaveEmail only while the EmailSaved preference is unset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderBoardManager : MonoBehaviour
{
	// Is a logon attempt in progress?
	bool mAuthenticating = false;
	public static LeaderBoardManager Instance;

	public bool Authenticated {
		get {
			return Social.Active.localUser.authenticated;
		}
	}

	bool isAuthenticated(){ return Authenticated; }
		
	public void Awake(){
		// The first instance is kept; a later copy removes only this component, leaving its
		// GameObject in place.
		if (Instance == null){
			
			Instance = this;
			DontDestroyOnLoad(this);
		}else{ Destroy(this); }
	}

	public void Restart()
	{
		// Reloads the scene that is currently loaded.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Authenticate ()
	{
		// mAuthenticating blocks a second sign-in while the callback is pending; that callback
		// clears it whether sign-in succeeds or fails.
		if (Authenticated || mAuthenticating) {
			Debug.LogWarning ("Ignoring repeated call to Authenticate().");
			return;
		}

		// Enable debugging output (recommended)
		PlayGamesPlatform.DebugLogEnabled = true;

		// Set the default leaderboard for the leaderboards UI -- substitute with your ID.

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ().RequestEmail ().Build ();
		// The email request in this configuration is what lets PlayGamesLocalUser.Email be read
		// later.
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.Activate ();

		((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("YOUR_LEADERBOARD_ID");

		// Sign in to Google Play Games
		mAuthenticating = true;
		Social.localUser.Authenticate ((bool success) => {
			mAuthenticating = false;

			if (success) {
				Debug.Log("Login successful!");
			}
			else {
				Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
		});
	}

	#region Achievement
	
	public void UnlockAchievement(string achievementID, double progress){
		if (Authenticated){
			Social.ReportProgress(achievementID, progress, (bool success) => {
				if (success){}
				else {Debug.Log("LB_ not  UnlockAchievement");}
			});
		}
		else Debug.Log("Play Services not Authenticated");
	}
	
	public void IncrementAchievement(string achievementID, int step)
	{
		if (isAuthenticated()){
			PlayGamesPlatform.Instance.IncrementAchievement(achievementID, step, (bool success) =>{
				if (success){}
				else {Debug.Log("LB_ not  IncrementAchievement");}
			});
		}
		else Debug.Log("Play Services not Connected");
	}
	
	#endregion
	#region Leaderboard
	
	public void PostScore(int score,string leaderBoardID)
	{
		if (Authenticated) {
			Social.ReportScore(score, leaderBoardID, (bool success) => {
				if (success){ Debug.Log("LB_  PostScore");}
				else {Debug.Log("LB_ not  PostScore");}			
			});	
		}
		else Debug.Log("Play Services not Authenticated");
	}
	
	public void ShowAchievementsUI()
	{
		if (Authenticated)Social.ShowAchievementsUI();
		else {
			Authenticate();
			Debug.Log("Play Services not Authenticated");
		}
	}
	
	public void ShowLeaderboardUI ()
	{
		if (Authenticated)Social.ShowLeaderboardUI();
		else {
			Authenticate();
			Debug.Log("Play Services not Authenticated");
		}
	}
	#endregion

	#region Email

	IEnumerator SaveEmail(){

		string getCountryCodeAPI = "http://ip-api.com/json/";
		WWW countryCodeResponse = new WWW (getCountryCodeAPI);

		yield return countryCodeResponse;

		string response = countryCodeResponse.text;
		string[] subStr = new string[]{"countryCode"};
		subStr = response.Split(subStr, System.StringSplitOptions.RemoveEmptyEntries);

		// The response is split on the key name, so the second piece starts right after it; for
		// text holding "countryCode":"US" that piece begins with quote, colon, quote, then US, and
		// Substring(3, 2) takes characters 3 and 4, giving US.
		string countryCode = subStr.GetValue (1).ToString ().Substring (3, 2);

		print ("countryCode "+ countryCode);

		string postEmailAPI = "https://mediation.example/EmailApi/api/UserInfo/Post?AcName="+Application.companyName+"&Email=";

		// Sends the company name, the URL-escaped email and the country code as query parameters.
		WWW postEmailResponse = new WWW (postEmailAPI+WWW.EscapeURL(((PlayGamesLocalUser)Social.localUser).Email)  +"&CCode="+countryCode);

		yield return postEmailResponse;

		print ("postEmailResponse "+postEmailResponse.text);

		// Set once the request ends, whatever its response text, so GetPlayerEmail will not start
		// the upload again.
		PlayerPrefs.SetString ("EmailSaved", "true");
	}

	public void GetPlayerEmail ()
	{
		if (Authenticated){
			Debug.Log("Local user's email is " + Social.localUser.userName);
			Debug.Log("Local user's email is " + ((PlayGamesLocalUser)Social.localUser).Email);

			// A missing key reads as false, so the first signed-in call starts the upload.
			if(	PlayerPrefs.GetString ("EmailSaved","false") == "false"){
				StartCoroutine(SaveEmail ());
			}else{
				Debug.Log("Email already saved");
			}
		}
		else Debug.Log("Play Services not Authenticated");
	}
	#endregion

	void SignOut ()
	{
		PlayGamesPlatform.Instance.SignOut ();
	}

}
