using UnityEngine;
using GoogleMobileAds.Api;                                                 //  Google_Mobile_Ads_Script libraries
using GoogleMobileAds.Common;

/// <summary>
/// Persists across scenes and owns sound settings, per-terrain level progress and the handoff of
/// level data to a freshly spawned collider on every scene load.
/// </summary>
public class Options_Script : MonoBehaviour {
    public bool End;                                                       //  End boolean
    public bool horseyDead;                                                //  If the horsey dies
    public bool miscSound;                                                 //  Miscellanous sound boolean
    public AudioClip misc;                                                 //  Miscellanous sound audioClip file
    public AudioClip dead;                                                 //  Dead sound audioClip file
    public AudioClip buttonClick;                                          //  Button click sound                                  
    public string sound = "";                                              //  String to check if sound is on
    public bool soundBool = true;                                          //  Sound Boolean
    public int levelMax;                                                   //  Max amount of levels, used to move on levels
    public string terrainType = "";                                        //  Which terrain we use
    public GameObject collider;                                            //  The GameObject that moves from level to level
    public int enabler;                                                    //  Int used to enable in OnLevelWasLoaded
    public bool newestLevel;                                               //  A boolean used to determine if we truly beat the newest level
    public bool survival;                                                  //  A boolean used to set to survival mode
    public bool boss;                                                      //  A boolean used to set to boss mode
    private int bossLevel;                                                 //  The level of which boss mode is at
    public bool levelSelect;                                               //  Boolean used to enable a moving background and to allow to level to be changed within the level
    public Texture2D joystick;                                             //  The jetpack folder container
    private int choosingLevel;                                             //  Which level we are choosing
    private int terrainSpecificLevel;                                      //  Which level we are from on a specific terrain, 1-100, etc.
    public int additiveAmount;                                             //  The additive number from 0-100, for example; if we are in Level 1 of Challenge, our additive amount would be 169 and our general level would be 170


    void  OnApplicationQuit (){
	    // Only a windowed session stores its size, so a fullscreen session leaves the last
	    // windowed resolution in place.
	    if(PlayerPrefs.GetInt("Screenmanager Is Fullscreen mode") == 0){
		    PlayerPrefs.SetInt("Screen Manager Resolution Width", Screen.width);
		    PlayerPrefs.SetInt("Screen Manager Resolution Height", Screen.height);
	    }
    }
    
    /////  Starts by dont destroying the background on load, as well as get the amount of levelMax the player has completed  ///// 
	void Start () {
	    // Handheld platforms are locked to landscape; desktop and editor keep whatever orientation
	    // they have.
	    if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.BB10Player){
		    Screen.orientation = ScreenOrientation.LandscapeLeft;
    	}

        // Must run before any scene change, or OnLevelWasLoaded never fires and progress held in
        // fields is lost.
        DontDestroyOnLoad(gameObject);
	    levelMax = PlayerPrefs.GetInt("levelMax");
	    sound = PlayerPrefs.GetString("sound");
	
	    // A levelMax of 0 or 1 means no level past the first is cleared, so the tutorial is shown
	    // again.
	    if(levelMax > 1){
		    PlayerPrefs.SetString("TutorialFinished", "True");
	    }
	    else{
		    PlayerPrefs.SetString("TutorialFinished", "");
	    }
	
	    // A missing key returns an empty string, so a first run starts with sound on.
	    if(sound.Equals("Sound on") || sound.Equals("") || sound.Equals(null)){
		    soundBool = true;
	    }
	    else{
		    soundBool = false;
	    }

    }
		
	
	/////  When a level is loaded we make sure the horsey dosent get destroyed on death and we check to see if its truly the newestLevel, amongst other things  ///
	///// NOTE: We use 100 as our levelMax, because there are 100 levels per different terrain   ///////////  Ex: Terrain =/= "" is typically for normal level mode
	void OnLevelWasLoaded (int level) {
		enabler++;
		End = false;

        // Kept separately because boss stages on the default terrain shift it down by 100, e.g.
        // scene 103 becomes boss level 3.
        bossLevel = level;

        // Scene 1 reloads progress for the current terrain, because each terrain stores its own
        // levelMax under terrainType plus "levelMax".
        if(level == 1){
            levelMax = PlayerPrefs.GetInt(terrainType + "levelMax");
        }


        // A stored 0 is treated as a fresh start, so level 1 is always unlocked.
        if(levelMax == 0){                                                 //  This block resets levelMax, incase they delete the instance, or have a different power level cheat                                                                              
		    levelMax++;
		    PlayerPrefs.SetInt(terrainType + "levelMax", levelMax);
		    PlayerPrefs.GetInt(terrainType + "levelMax");
        }

        if(terrainType.Equals("")){
            additiveAmount = 0;

            // Default terrain: scenes 92 to 100 are survival, 101 and above are boss stages.
            if(level >= 92 && level < 101){
                survival = true;
            } else if(level >= 101){
                boss = true;
                bossLevel -= 100;
            }

        } else if(terrainType.Equals("Tundra")){
            additiveAmount = 103;                                                                                //  103

            // Tundra scenes 158 to 166 are survival, 167 and above are boss.
            if(level >= 158 && level <= 166){
                survival = true;
            } else if(level >= 167){
                boss = true;
            }
        } else if(terrainType.Equals("Challenge")){
            // Challenge scenes 189 to 197 are survival, 198 and above are boss.
            if(level >= 189 && level <= 197){
                survival = true;
            } else if(level >= 198){
                boss = true;
            }

            additiveAmount = 169;
        } else if(terrainType.Equals("Fire")){
            additiveAmount = 200;

            // Fire scenes 256 to 264 are survival, 265 and above are boss.
            if(level >= 256 && level <= 264){
                survival = true;
            } else if(level >= 265){
                boss = true;
            }
        }


		// The next unplayed level is levelMax plus 1 plus the terrain offset, e.g. Tundra with
		// levelMax 4 matches scene 108.
		if(level == levelMax + 1 + additiveAmount){                        //  This block determines if the player has beaten the newest level, if so, we give the bonus, be sure to add any new levelTypes
		    newestLevel = true;
	    }
		
		choosingLevel = level;

        // Runs last so the collider gets the level, offset and mode flags set above.
        optionsCollision();
	}


	////  Does sound things if sound is on///
	void Update () {
		// Progress is handled before sound so the win is saved in the same frame End is set.
		endingLevel();
        sounds();

		if(sound.Equals("Sound on")){
			GetComponent<AudioSource>().mute = false;
		}
		else{
			GetComponent<AudioSource>().mute = true;
		}
	}


    ////  If the horsey does a soundbased effect   ////
	void sounds(){
		if(soundBool){
			if(miscSound){
				GetComponent<AudioSource>().PlayOneShot(misc, 1F);
				miscSound = false;
			}
			
			if(horseyDead){
				GetComponent<AudioSource>().PlayOneShot(dead, 1F);
				horseyDead = false;
			}
		}
		
		// Writes and saves the setting every frame, so soundBool is the source of truth and any
		// other value in sound is overwritten.
		if(soundBool){
			sound = "Sound on";
			PlayerPrefs.SetString("sound", "Sound on");
			PlayerPrefs.Save();
		}

        if(!soundBool){
            sound = "Sound off";
            PlayerPrefs.SetString("sound", "Sound off");
            PlayerPrefs.Save();
        }
	}


	////  This is if the player beats the current level, we increment levelMax
	void endingLevel () {
        // Only a win on the newest level unlocks another; replaying older levels changes nothing.
        if(End && newestLevel){
            Horsey_Script horSc = GameObject.Find("Horsey").GetComponent<Horsey_Script>();

            // A win with no time trial time left gives no unlock and leaves End set, so the check
            // runs again next frame.
            if(horSc.timeTrialTime > 0){
		        levelMax++;
		        PlayerPrefs.SetInt(terrainType + "levelMax", levelMax);
		        PlayerPrefs.SetString("TutorialFinished", "True");
		        PlayerPrefs.Save();
		        End = false;
		        newestLevel = false;
	        }
        }
	}


    ////  Dosent really do anything but they were required within the GoogleMobileAds_Script SDK, so need to be left in here ////
	void OnBannerClicked(){
		
	}

	void OnBannerLoaded(){
		
	}

    private void optionsCollision()	{
        // A new collider is made for every loaded scene; the found name "newCollider" lets other
        // scripts find it.
        GameObject newCollider = Instantiate(collider, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Collider_Script colliderScript = newCollider.GetComponent<Collider_Script>();

        colliderScript.ignoreObject = gameObject;
        newCollider.name = "newCollider";
	    colliderScript.levelSelect = levelSelect;
        colliderScript.joystick = joystick;

        colliderScript.level = choosingLevel;
        colliderScript.additiveAmount = additiveAmount;

        // The else branch is reached only when additiveAmount is negative, which none of the
        // terrains above set.
        if(additiveAmount >= 0){
            colliderScript.horseLevel = choosingLevel;
        }
        else{
            colliderScript.horseLevel = 1 + (choosingLevel - additiveAmount);
        }

        colliderScript.terrainType = terrainType;


        // Flags are cleared once passed on so the next scene starts in normal mode unless set
        // again.
        if(survival){
            survival = false;
            colliderScript.survival = true;
        } else if(boss){
            boss = false;
            colliderScript.boss = true;
            colliderScript.bossLevel = bossLevel;
        }
	}

}
