using UnityEngine;

/// <summary>
/// The main menu's script on the camera "Main_Camera". The options collider hands it the options
/// object and the level select flag, and the ad script tells it when the level may load.
/// </summary>
public class Mainmenu_Script : MonoBehaviour {
	public GameObject optionsObject;    //The options object, passed over by the options collider.
	public bool levelSelect;    //If we came back to level select.
	public bool home = true;    //If the home screen is shown.
	public bool facebookLoggedIn;    //If the player is signed into Facebook.
	public bool loadingTheLevel;    //Set by the ad script once the banner is gone, so the level can load.

    /// <summary>
    /// Gives the options object the terrain stored under "TypeOfTerrain"; Options_Script works out
    /// that terrain's levels on the next load.
    /// </summary>
	public void setOptionsTerrain () {
		Options_Script options = optionsObject.GetComponent<Options_Script> ();    //We retrieve the options script object.
		options.terrainType = PlayerPrefs.GetString ("TypeOfTerrain");    //We set the stored terrain.
	}
}
