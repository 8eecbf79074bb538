/*
 * Carries menu and level settings from one scene into the next, then hands them to whichever
 * object touches it first and removes itself. Start keeps the object alive across scene loads and
 * gives the main camera a trigger BoxCollider, which lets OnTriggerStay see the camera. When the
 * camera touches it, it prepares the main menu script or adds Admob_Script, and tells the ad
 * script to show or hide. When "Horsey" touches it, it copies the options object, joystick,
 * terrain, mode flags and a computed level into Horsey_Script.
 */
using UnityEngine;

public class Collider_Script : MonoBehaviour {
	public GameObject ignoreObject;    //An object which this objects ignores when the game loads.
	public bool destroyOptions;    //Checks if we have to destroy the options (used to avoid duplicates).
	public bool survival;    //Checks if we're in the survival mode.
	public bool boss;    //Checks if we are in the boss mode.
	public int bossLevel;    //The boss level we are on, currently unused.
	public bool levelSelect;    //If we are in level select.
	public Texture2D joystick;    //The joystick texture to pass to the next level since this is the one loaded between scene changes.
	public int level;    //Which level we are on (in terms of menu scene changes).
	public int horseLevel;    //What horse level we are on.
	public string terrainType = string.Empty;    //What terrain type we are on.
	public int additiveAmount;    //Any amount we might have to add to level skips based on unlock progression and challenge mode possibilities.

    /// <summary>
    /// Instantiates this object and sets the collider to trigger mode.
    /// </summary>
		void Start () {
		// Without this, the object would be unloaded with the old scene, and its settings would
		// never reach the camera or the horse in the new one.
		DontDestroyOnLoad (this.gameObject);
		Camera.main.gameObject.AddComponent<BoxCollider> ();
		// GetComponent returns the first Collider on the camera, so the new box is the one made a
		// trigger only when the camera had no collider before.
		Camera.main.gameObject.GetComponent<Collider> ().isTrigger = true;  //We have to make the collider a trigger collider for it to function correctly.
	}

    /// <summary>
    /// A stay function to check if the player is in this trigger collider.
    /// </summary>
    /// <param name="Stay"></param> The collider trigger.
	void OnTriggerStay(Collider Stay) {
		// Any other object carrying this script keeps its settings but reacts to no contact.
		if (gameObject.name == "newCollider") {    //If this is a specific script.
			if (Stay.GetComponent<Collider> ().gameObject == Camera.main.gameObject) {    //This is to check when the collider and camera meet.
				if (level == 1) {    //If we are at the main menu.
					// The camera must already carry Mainmenu_Script on the menu level, or the
					// assignments below throw a NullReferenceException.
					Mainmenu_Script mms = Stay.GetComponent<Collider> ().gameObject.GetComponent<Mainmenu_Script> ();    //We retrieve the mainmenu script object.
					mms.optionsObject = ignoreObject;    //We pass the options object over for when we return.
					mms.levelSelect = levelSelect;    //We copy the level select boolean over.
					if (PlayerPrefs.GetString ("TypeOfTerrain") != string.Empty && PlayerPrefs.GetString ("TypeOfTerrain") != null) {   //If the environment type has been set.
						mms.setOptionsTerrain ();    //We set the options terrain type in the main menu.
					}
					if (mms.levelSelect) {    //If we have level select.
						mms.home = false;    //The home button is disabled.
					}
				} else {
					// Outside the menu a new Admob_Script is added each time, so the lookup below
					// finds one there. On the menu the camera must already have one.
					Camera.main.gameObject.AddComponent<Admob_Script> ();    //We add the admob script for AD functionality.
				}
				Admob_Script Adfunctionality = Camera.main.GetComponent<Admob_Script> ();    //We retrieve the Admob_Script object.
				if (level == 1) {
					Adfunctionality.displayAd = true;    //We show AD since this should be main menu.
				} else {
					Adfunctionality.hideAd = true;    //We hide AD since this is game mode.
				}
				// Destroy takes effect at the end of the frame, so the Horsey and Boss checks
				// below still run in this same call.
				Destroy (this.gameObject);    //We destroy this object since we don't need it anymore.
			}
			if (Stay.GetComponent<Collider> ().name == "Horsey") {    //If the player is in contact with this object.
				Horsey_Script horseyObject = Stay.GetComponent<Collider> ().gameObject.GetComponent<Horsey_Script> ();    //We retrieve the horsey script object.
				horseyObject.optionsObject = ignoreObject;    //Save the objecty in there for future use.
				horseyObject.joystickBackground = joystick;   //We save the joystick into there, options hides the joystick for Android (as we use accelerometer and not the joystick) and for the main menu.
				// Each mode branch below overwrites this default with a larger offset. For
				// example, survival on "Tundra" with additiveAmount 1 and horseLevel 60 gives
				// level 60 - 54 = 6.
				horseyObject.level = horseLevel - 1;    //We set the level for the horse.
				horseyObject.terrainType = terrainType;    //We set the terrain type for the horse.
				if (survival) {
					horseyObject.survival = true;    //We set survival to true.
					// A zero or negative additiveAmount selects the largest offset whatever the
					// terrain. Terrain names are matched exactly and are case-sensitive.
					if (additiveAmount <= 0) {    //If the number is less than or equal to 0.
						horseyObject.level = horseLevel - 91 ;    //Then we do what's required.
					} else if(terrainType.Equals("Challenge")){
						horseyObject.level = horseLevel - 19;    //Do what's required.
					}else if (terrainType.Equals("Tundra")) {
						horseyObject.level = horseLevel - 54;    //Do what's required.
					} else {
						horseyObject.level = horseLevel - 55;   //Do what's required.
					}
					// PlayerPrefs.GetString returns an empty string for a missing key, so time
					// trial stays off unless the stored value is exactly "True".
					if (PlayerPrefs.GetString ("TimeTrial").Equals ("True")) {    //If time trials is enabled.
						horseyObject.timeTrialable = true;    //We pass on time trialable to the horse object.
					}
				} else if (boss) {
					horseyObject.boss = true;    //We set boss to be true.
					if (additiveAmount <= 0) {    //If the number is less than or equal to 0.
						horseyObject.level = horseLevel - 100;    //Thhen we do what's required.
					} else if(terrainType.Equals("Challenge")){    
						horseyObject.level = horseLevel - 28;    //Do what's required.
					}else if (terrainType.Equals("Tundra")) {
						horseyObject.level = horseLevel - 63;    //Do what's required.
					} else {
						horseyObject.level = horseLevel - 64;   //Do what's required.
					}
					if (PlayerPrefs.GetString ("TimeTrial").Equals ("True")) {    //If time trials is enabled.
						horseyObject.timeTrialable = true;    //We pass on time trialable to the horse object.
					}
				}
				Destroy (this.gameObject);    //We destroy the collider object.
			}
			if (Stay.GetComponent<Collider> ().name == "Boss") {
				Boss_Script boss = Stay.GetComponent<Collider> ().gameObject.GetComponent<Boss_Script> ();    //We retrieve the boss script object.
			}
		}
	}
}
