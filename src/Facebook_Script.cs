/*
 * Initializes the Facebook SDK at start, keeps this object alive across scene loads, and gives
 * other scripts entry points for login, logout, photo upload and feed posting. FBLogin leads
 * through LoginCallBack and OnLoggedIn to a first-name request whose callback sets the main menu's
 * facebookLoggedIn flag. FBLoginOther takes a parallel path that re-enables the GUI on the object
 * named "Horsey". The posting callbacks report back through Horsey_Script fields. Most callbacks
 * set Time.timeScale back to 1, and several find scene objects by name when they run.
 */
using UnityEngine;
using Facebook;
using System.Collections.Generic;

public class Facebook_Script : MonoBehaviour {

    private string facebookName = string.Empty;
    public bool IncludeFeedProperties = false;
    public string FeedToId = string.Empty;
    public string FeedLink = "https://feed.example/profile";
    public string FeedLinkName = "Feed Horsey Scoring";
    public string FeedLinkCaption = string.Empty;
    public string FeedLinkDescription = string.Empty;
    public string FeedPicture = string.Empty;
    public string FeedMediaSource = string.Empty;
    public string FeedActionName = string.Empty;
    public string FeedActionLink = string.Empty;
    public string FeedReference = string.Empty;
    public bool loggedIn = false;

    /// <summary>
    /// Passed as the properties argument of FB.Feed; nothing in this class adds entries, so it is
    /// sent empty.
    /// </summary>
    private Dictionary<string, string[]> feedProperties = new Dictionary<string, string[]>();

    void Start() {
        // SetInit runs once the SDK is ready, and OnHideUnity runs when the SDK hides or shows the
        // game.
        FB.Init(SetInit, OnHideUnity);
        // Keeps this object through scene changes, so login and post callbacks that arrive later
        // still reach it.
        DontDestroyOnLoad(gameObject);
    }

    private void SetInit() {
        print("FB Init Done");
        if (FB.IsLoggedIn)
        {
            print("FB logged in");
        }
        else
        {
            print("We aren't logged in");
            
        }
    }

    public void FBLogin() {
        Mainmenu_Script menu = Camera.main.GetComponent<Mainmenu_Script>();
        // Requests both permissions in one comma-separated scope string.
        FB.Login("email,publish_actions", LoginCallBack);
    }

    public void FBLoginOther()
    {
        FB.Login("email,publish_actions", LoginCallBackOther);
    }

    private void LoginCallBack(FBResult result) {
        print("call back");
        // Sets the time scale back to 1 whether or not login succeeded.
        Time.timeScale = 1f;
        if (FB.IsLoggedIn) {
            OnLoggedIn();
        }
        else {
            print("failed to log in");
        }
    }

    private void LoginCallBackOther(FBResult result)
    {
        print("call back");
        Time.timeScale = 1f;
        if (FB.IsLoggedIn)
        {
            OnLoggedInOther();
        }
        else
        {
            print("failed to log in");
        }
    }

    private void LoginCallBackName(FBResult result) {
        if (result.Error != null) {
            print("error");
        }
        else if (!FB.IsLoggedIn) {
            print("not logged in");
        }
        else {
            // Finds the camera by the name "Main_Camera", not through Camera.main as FBLogin and
            // FBLogout do.
            Mainmenu_Script menu = GameObject.Find("Main_Camera").GetComponent<Mainmenu_Script>();
            menu.facebookLoggedIn = true;
        }
    }

    private void LoginCallBackNameOther(FBResult result)
    {
        if (result.Error != null)
        {
            print("error");
        }
        else if (!FB.IsLoggedIn)
        {
            print("not logged in");
        }
        else
        {
        }
    }

    private void OnLoggedIn() {
        print("Logged in. ID: " + FB.UserId);
        Time.timeScale = 1f;
        loggedIn = true;
        // Requests only the first_name field, and LoginCallBackName handles the response.
        FB.API("/me?fields=first_name", HttpMethod.GET, LoginCallBackName);
    }

    private void OnLoggedInOther()
    {
        print("Logged in. ID: " + FB.UserId);
        Time.timeScale = 1f;
        loggedIn = true;
        // Needs a scene object named "Horsey" that carries Horsey_Script.
        Horsey_Script horsey = GameObject.Find("Horsey").GetComponent<Horsey_Script>();
        horsey.enableGUI = true;
        FB.API("/me?fields=first_name", HttpMethod.GET, LoginCallBackNameOther);
    }

    void OnHideUnity(bool isGameShown) {
        // The time scale is set back to 1 only when the game is shown again; hiding the game
        // leaves it unchanged.
        if (!isGameShown) {

        }
        else {
            Time.timeScale = 1f;
        }
    }

    public void FBFeed(WWWForm form)
    {
        // Posts the form built by the caller to the user's photos edge; the result arrives in
        // FBFeedCallBack.
        FB.API("/me/photos", HttpMethod.POST, FBFeedCallBack, form);
    }

    void FBFeedCallBack(FBResult result)
    {
        Time.timeScale = 1f;
        Horsey_Script horsey = GameObject.Find("Horsey").GetComponent<Horsey_Script>();
        // The GUI is re-enabled before the error check, so it comes back on both failure and
        // success.
        horsey.enableGUI = true;
        if (result.Error != null) {
            print(result.Error.ToString());
            horsey.postingError = true;
            horsey.postingErrorString = result.Error.ToString();
        }
        else {
            horsey.postingSuccess = true;
        }
    }

    public void FBFeeder() {
        // Overwrites the link name and action name with the description, so set
        // FeedLinkDescription before calling.
        FeedLinkName = FeedLinkDescription;
        FeedActionName = FeedLinkDescription;
        FB.Feed(
            toId: FeedToId,
            link: FeedLink,
            linkName: FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: FeedLinkDescription,
            picture: FeedPicture,
            mediaSource: FeedMediaSource,
            actionName: FeedActionName,
            actionLink: FeedActionLink,
            reference: FeedReference,
            properties: feedProperties,
            callback: LogCallback
        );
    }

    void LogCallback(FBResult result)
    {
        Time.timeScale = 1f;
        Horsey_Script horsey = GameObject.Find("Horsey").GetComponent<Horsey_Script>();
        horsey.enableGUI = true;
        if (result.Error != null) {
            print("Error sending out message to facebook");
            horsey.postingError = true;
            horsey.postingErrorString = result.Error.ToString();
        }
        else {
            // On success, unlike FBFeedCallBack, no flag is set on Horsey.
            print("No errors upon sending messagwe");
        }
    }

    public void FBLogout() {
        Mainmenu_Script menu = Camera.main.GetComponent<Mainmenu_Script>();
        // Clears the menu flag and the local flag before calling FB.Logout, and then sends the
        // menu back to home.
        menu.facebookLoggedIn = false;
        loggedIn = false;
        FB.Logout();
        Time.timeScale = 1f;
        menu.home = true;
    }
}
