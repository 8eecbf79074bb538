/*
 * Runs the player character of a top-down level: it moves the character from keyboard, gamepad or
 * an on-screen joystick, handles pickups, goal, ice and deaths, and draws the timer, pause menu
 * and end-of-level screen with immediate-mode GUI. FixedUpdate turns input into moveDirection and
 * moves the Rigidbody, while Update advances timers, pause state, sprite animation, death and
 * respawn, and end-screen navigation. Trigger callbacks change shared state such as End, Dead,
 * onIce and the clocks, and horseyScoring turns that state into a score and ends the level. OnGUI
 * then saves best results to PlayerPrefs and offers level select or a Facebook_Script login and
 * post. Scene loads and ad changes go through the options object and the camera's Admob_Script.
 */
using UnityEngine;
using System.Collections;

public class Horsey_Script : MonoBehaviour {
	Transform Horsey;
	public bool Dead = false;
	public Transform startBox;
	/// <summary>
	/// Shared countdown with two uses: the 0.1 s sprite-swap interval while walking, and after
	/// horseyScoring sets it to 2, the time before a dead character respawns.
	/// </summary>
	public float Timer;
	/// <summary>
	/// Debounce for pause, apple pickup and touch selection; it decreases in horseyTimer by a fixed
	/// amount per frame rather than by deltaTime.
	/// </summary>
	float inputTimer;
	float randomNumber;
	public int horseyDeaths = 0;
	public float horseyTime = 0;
	public float horseyScore = 0;
	public bool End = false;
	/// <summary>
	/// Best possible score for the level; horseyScoring subtracts penalties from it.
	/// </summary>
	public float horseyBase_Score;
	/// <summary>
	/// widthStart and heightStart start at the screen size and give the moving corner of the box
	/// that slides across the end screen.
	/// </summary>
	bool displayGUI;
	string displayDeaths = "0";
	string displayTime = "0";
	string displayScore = "0";
	/// <summary>
	/// The top-left corner of the on-screen joystick is Screen.width/6 square in GUI space,
	/// measured from the top, and this is its centre; touch input is measured against it.
	/// </summary>
	bool checkLevel = true;
	string timeTrialCompletionText = "Yes";
	public float timeTrialTime = 10;
	public GUIStyle customStyle;
	public Color color;
	public Color Color_Rate;
	/// <summary>
	/// Counts the ice trigger colliders the character overlaps, so leaving one of two adjacent ice
	/// tiles does not end sliding.
	/// </summary>
	public float Current_Color;
	public Texture2D backgroundGUI;
	/// <summary>
	/// (100,100,100) marks that no apple spawn point has been found yet.
	/// </summary>
	string horseyStatus;
	/// <summary>
	/// A helper cube placed at random spots and raycast from to find apple spawn points and
	/// fireball start positions.
	/// </summary>
	bool Pause = false;
	public Texture2D pauseTexture;
	public Texture2D pauseTexture_Highlighted;
	/// <summary>
	/// Stays null until a fireball spawns, and again once Unity has destroyed it, which lets Update
	/// spawn the next one.
	/// </summary>
	public Texture2D resumeTexture;
	public Texture2D resumeTexture_Highlighted;
	/// <summary>
	/// One-shot latch for the end-screen buttons: login, post and Level Select act only while it is
	/// true.
	/// </summary>
	Texture2D currentTexture;
	Texture2D currentSprite;
	/// <summary>
	/// Set for one frame by OnGUI when a touch ends on the end screen, so a tap counts as a click;
	/// Update clears it every frame before OnGUI runs.
	/// </summary>
	public Texture2D Level_Select;
	public Texture2D Level_Select_Highlighted;
	public Texture2D guiBackground_Smaller;
	public bool enableGUI = true;
	public float speed = 6.0f;
	public float baseSpeed = 6.0f;
	public bool Moving;
	public Sprite standardHorsey;
	public Sprite movingHorsey;
	public float immunityTime;
	Vector3 moveDirection = Vector3.zero;
	public Transform horseyLeft;
	public Transform horseyRight;
	public GameObject optionsObject;
	public string terrainType = "";
	bool right = true;
	bool left = true;
	bool up = true;
	bool down = true;
	public bool survival = false;
	public bool boss;
	public GameObject bossKitty;
	public GameObject LAZER;
	bool selecting = false;
	bool mobile = false;
	float widthStart;
	float heightStart;
	public Texture2D joystickBackground;
	public Texture2D joystickCircle;
	Vector2 touchPosition = new Vector2(0,0);
	bool rightJoystick = false;
	bool loadALevel;
	public bool loadingTheLevel = false;
	public int level;
	bool joy = false;
	bool onIce = false;
	Vector3 previousLocation;
	float iceTimer;
	bool startIceMovement;
	int iceConnections;
	Vector3 appleSpawnPosition;
	public GameObject raycastObject;
	Ray ray;
	RaycastHit hit;
	bool spawnable;
	float appleSpawnerTime = 0.0f;
	bool timeTrial = false;
	public bool timeTrialable = false;
	bool appleTimeable = false;
	GameObject fireBall;

	public bool postingError = false;
	public bool postingSuccess = false;
	public string postingErrorString = "";

	/// <summary>
	/// Set-up: records the screen size for the end-screen slide, creates the raycast helper cube
	/// far off-screen, swaps the character's colliders for one fixed box, picks skin sprites and
	/// places the joystick.
	/// </summary>
	void Start () {
		widthStart = Screen.width;
		heightStart = Screen.height;
		raycastObject = Instantiate (Resources.Load ("Cube"), new Vector3 (100, 100, 0), Quaternion.identity) as GameObject;
		if (PlayerPrefs.GetString ("TimeTrial").Equals ("True")) {
			timeTrial = true;
		} else {
			timeTrial = false;
		}

		checkLevel = true;
		// Any colliders set up in the editor are disabled so only the box added next decides hits.
		foreach (Collider c in GetComponents<Collider>()) {
			c.enabled = false;
		}
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		collider.center = new Vector3 (-0.02f, 0, 0);
		collider.size = new Vector3 (.8f, .6f, .2f);
		GetComponent<SpriteRenderer> ().sortingOrder = 3;


		// Skin indexes 1 to 3 load matching sprite pairs from Resources; any other value keeps the
		// sprites assigned in the inspector.
		if (PlayerPrefs.GetInt ("HorseySkinIndex") == 1) {
			standardHorsey = Resources.Load<Sprite> ("Fire/Fire_Horsey");
			movingHorsey = Resources.Load<Sprite> ("Fire/Fire_Horsey_Walk");
		} else if (PlayerPrefs.GetInt ("HorseySkinIndex") == 2) {
			standardHorsey = Resources.Load<Sprite> ("Dark/Dark_Horsey");
			movingHorsey = Resources.Load<Sprite> ("Dark/Dark_Horsey_Walk");
		} else if (PlayerPrefs.GetInt ("HorseySkinIndex") == 3) {
			standardHorsey = Resources.Load<Sprite> ("Tundra/Ice_Horsey");
			movingHorsey = Resources.Load<Sprite> ("Tundra/Ice_Horsey_Walk");
		}
		previousLocation = transform.position;
		Horsey = transform;
		color = Color.white;
		color.a = 0;
		// Alpha rate 0.6 per second: the end-screen text, starting at alpha 0, fades in over about
		// 1.7 seconds.
		Color_Rate = new Color (0, 0, 0, .6F);
		Time.timeScale = 1;
		Input.multiTouchEnabled = true;
		// Handheld platforms always get the joystick; on other platforms it appears only when the
		// joystick preference names a side.
		if (Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.BlackBerryPlayer || 
			Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.WP8Player) {
			mobile = true;
		}
		if (mobile) {
			joy = true;
			if (PlayerPrefs.GetString ("joystick").Equals ("Right Joystick")) {
				rightJoystick = true;
				touchPosition = new Vector2 (Screen.width - Screen.width / 5 + Screen.width / 6 / 2, Screen.height - Screen.width / 5 + Screen.width / 6 / 2);
			} else {
				rightJoystick = false;
				touchPosition = new Vector2 (Screen.width / 5 - Screen.width / 6 + Screen.width / 6 / 2, Screen.height - Screen.width / 5 + Screen.width / 6 / 2);
			}
		} else {
			if (PlayerPrefs.GetString ("joystick").Equals ("Left Joystick") || PlayerPrefs.GetString ("joystick").Equals ("Right Joystick")) {
				joy = true;
				if (PlayerPrefs.GetString ("joystick").Equals ("Right Joystick")) {
					rightJoystick = true;
					touchPosition = new Vector2 (Screen.width - Screen.width / 5 + Screen.width / 6 / 2, Screen.height - Screen.width / 5 + Screen.width / 6 / 2);
				} else {
					rightJoystick = false;
					touchPosition = new Vector2 (Screen.width / 5 - Screen.width / 6 + Screen.width / 6 / 2, Screen.height - Screen.width / 5 + Screen.width / 6 / 2);
				}
			}
		}
		PlayerPrefs.SetInt ("levelSelect", 0);

	}

	/// <summary>
	/// Moves the character on the physics step: it builds moveDirection from axes or a touch,
	/// applies it with MovePosition and zeroes velocity so collisions never leave residual drift.
	/// </summary>
	void FixedUpdate(){
		if (!End && !Dead) {
			float previousX = moveDirection.x;
			float previousY = moveDirection.y;
			// Off ice, input sets the velocity every step. On ice, new input is taken only once
			// the slide has stopped, and it launches a slide at full speed along each pressed
			// axis, which lasts until iceMovement clears it.
			if (!onIce || (moveDirection.x == 0 && moveDirection.y == 0)) {
				if (!onIce) {
					moveDirection = new Vector3 (speed * Input.GetAxis ("Horizontal"), speed * Input.GetAxis ("Vertical"), 0);
				} else if (onIce) {
					if (Input.GetAxis ("Horizontal") > 0) {
						moveDirection.x = speed;
					}
					if (Input.GetAxis ("Horizontal") < 0) {
						moveDirection.x = speed * -1;
					}
					if (Input.GetAxis ("Vertical") > 0) {
						moveDirection.y = speed;
					}
					if (Input.GetAxis ("Vertical") < 0) {
						moveDirection.y = speed * -1;
					}
				}
			}
			if (Input.touchCount > 0) {
				if (!onIce || (moveDirection.x == 0 && moveDirection.y == 0)) {
					float percentageX = 0;
					float percentageY = 0;
					Moving = true;
					if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (0).phase == TouchPhase.Stationary) {
						// The touch y is flipped into GUI space so it matches touchPosition, which
						// was computed from the top of the screen.
						Vector2 fingerPosition = new Vector2 (Input.GetTouch (0).position.x, Screen.height - Input.GetTouch (0).position.y);
						if (Input.GetTouch (0).position.x > touchPosition.x) {
							// Facing is done by turning 180 degrees about y: facing right is y=180
							// and facing left is y=0.
							if (transform.rotation.eulerAngles.y == 0) {
								transform.rotation = Quaternion.Euler (0, 180, 0);
							}
						} else {
							if (transform.rotation.eulerAngles.y != 0) {
								transform.rotation = Quaternion.Euler (0, 0, 0);
							}
						}
						Vector3 wantedPosition = Camera.main.ScreenToWorldPoint (new Vector3 (touchPosition.x, touchPosition.y, Camera.main.transform.position.z));
						wantedPosition.x = wantedPosition.x * 1.0f;
						Vector3 currentPosition = Camera.main.ScreenToWorldPoint (new Vector3 (fingerPosition.x, fingerPosition.y, Camera.main.transform.position.z));
						currentPosition.x = currentPosition.x * 1.0f;

						// The offset from the joystick centre in world units is clamped to [-1,1]
						// on each axis, so a finger 0.5 units right gives x speed 3 at speed 6,
						// and anything beyond 1 unit gives full speed.
						percentageX = (currentPosition.x - wantedPosition.x);
						if (percentageX > 1) {
							percentageX = 1;
						} else if (percentageX < -1) {
							percentageX = -1;
						}

						// Both points came from GUI-space y, so world y is inverted; negating both
						// terms makes a finger above the stick move the character up.
						percentageY = (((currentPosition.y) * -1) - ((wantedPosition.y) * -1));
						if (percentageY > 1) {
							percentageY = 1;							
						} else if (percentageY < -1) {
							percentageY = -1;
						}

						moveDirection = new Vector3 (speed * percentageX, speed * percentageY, 0);
					}
					if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {
						Moving = false;
					}
				}
			}
			// Time.deltaTime inside FixedUpdate is the fixed step, so moveDirection is in units
			// per second.
			GetComponent<Rigidbody> ().MovePosition (GetComponent<Rigidbody>().position + moveDirection * Time.deltaTime);
			GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			if (!onIce) {
				if (0 < Mathf.Abs (moveDirection.x) || 0 < Mathf.Abs (moveDirection.y)) {
					// When both axis magnitudes are shrinking and neither is at full speed, the
					// axes are easing back after release, so desktop input counts as stopped. On
					// mobile only the touch phases change Moving.
					if ((Mathf.Abs (previousX) > Mathf.Abs (moveDirection.x) && Mathf.Abs (previousY) > Mathf.Abs (moveDirection.y)) && Mathf.Abs (moveDirection.x) != speed && Mathf.Abs (moveDirection.y) != speed) {
						if (!mobile) {
							Moving = false;
						}
					} else {
						if (moveDirection.x != 0 || moveDirection.y != 0) {
							Moving = true;
						}
					}
				} else {
					if (!mobile) {
						Moving = false;
					}
				}
			}
		}
		GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
	}

	/// <summary>
	/// Does the scene change requested by Update on the end screen, after every Update has run for
	/// this frame.
	/// </summary>
	void LateUpdate(){
		if (loadingTheLevel) {
			loadingTheLevel = false;
			Options_Script options = optionsObject.GetComponent<Options_Script> ();
			options.newestLevel = false;
			Time.timeScale = 1;
			Application.LoadLevel ("Main_Menu");
		}
	}

	/// <summary>
	/// Per-frame logic. Fireball and apple spawning and the ice launch run first; the shared
	/// timers, pause toggling, facing and walk animation follow; then the time-trial expiry, death
	/// spin and respawn, and end-screen confirmation.
	/// </summary>
	void Update(){
		if (fireBall == null && terrainType.Equals ("Fire")) {
			spawnFireBall ();
		}
		spawnApple();
		// Must run before the next FixedUpdate so that a slide started by OnTriggerEnter gets its
		// full-speed direction.
		horseyOnIce ();
		selecting = false;
		horseyTimer ();
		Pausef ();
		// Both countdowns use scaled time, so they freeze while the game is paused.
		immunityTime -= 1.0f * Time.deltaTime;
		if (appleTimeable) {
			appleSpawnerTime -= 1.0f * Time.deltaTime;
		}
		// While paused, gamepad button 0 or 1 goes to level select and asks the ad script to hide
		// and destroy its ad.
		if (Time.timeScale == 0) {
			if (Input.GetKeyDown (KeyCode.JoystickButton0) || Input.GetKeyDown (KeyCode.JoystickButton1)) {
				Options_Script options = optionsObject.GetComponent<Options_Script> ();
				options.levelSelect = true;
				Admob_Script ads = Camera.main.gameObject.GetComponent<Admob_Script> ();
				ads.hideAd = true;
				ads.destroyAd = true;
				ads.returnObject = this.gameObject;
			}
		}
		if (Input.GetKeyDown (KeyCode.JoystickButton7) || Input.GetKeyDown (KeyCode.JoystickButton9) || Input.GetKeyUp (KeyCode.Space)) {
			// Only one pause toggle is allowed per half second; inputTimer still counts down while
			// paused because it is not scaled by time.
			if (End == false && inputTimer <= 0) {
				Pause = true;
				inputTimer = 0.5f;
			}
		}
		if (Dead == false && End == false) {
			if (Input.GetAxis ("Horizontal") > 0) {
				if (transform.rotation.eulerAngles.y == 0) {
					transform.rotation = Quaternion.Euler (0, 180, 0);
				}
			} else if (Input.GetAxis ("Horizontal") < 0) {
				if (transform.rotation.eulerAngles.y != 0) {
					transform.rotation = Quaternion.Euler (0, 0, 0);
				}
			}
			// Walking alternates the two sprites every 0.1 s, counted down through Timer by Wait.
			if (Moving == true) {
				Wait ();
				if (Timer <= 0) {
					Timer = .1f;
					if (GetComponent <SpriteRenderer> ().sprite == standardHorsey) {
						GetComponent <SpriteRenderer> ().sprite = movingHorsey;
					} else {
						GetComponent <SpriteRenderer> ().sprite = standardHorsey;
					}
				}
			} 
			if (!Moving && !Dead) {
				Timer = .1f;
				GetComponent<SpriteRenderer> ().sprite = standardHorsey;
			}
		}
		//timer stuff
		if (timeTrialTime <= 0) {
			Dead = true;
			horseyScoring ();
		}
		// While dead the character spins about y at 4000 degrees per second and cannot move. In
		// survival, any death ends the run by scoring the time survived.
		if (Dead) {
			if (Timer == 1) {
				Options_Script options = optionsObject.GetComponent<Options_Script> ();
				options.horseyDead = true;
			}
			Wait ();
			Horsey.RotateAround (Horsey.transform.position, Vector3.up, 4000 * Time.deltaTime);
			moveDirection *= 0;
			if (survival) {
				horseyScoring ();
			}
		}
		// Respawn happens once Timer has run out. MoveTowards with a 3000 maximum step jumps
		// straight to startBox. The short immunity, which is longer on boss levels, and the
		// cleared ice state keep the old slide from carrying over.
		if (Dead && Timer < 0) {
			Dead = false;
			Horsey.position = Vector2.MoveTowards (transform.position, startBox.position, 3000);
			Horsey.rotation = Quaternion.identity;
			immunityTime = 0.5f;
			onIce = false;
			iceConnections = 0;
			startIceMovement = false;
			if (boss) {
				immunityTime = 1.0f;
			}
		}
		// On the end screen, a confirm button requests level select and a return to Main_Menu,
		// which LateUpdate carries out.
		if (End == true) {
			if (Input.GetKeyDown (KeyCode.JoystickButton0) || Input.GetKeyDown (KeyCode.JoystickButton1) || Input.GetKeyUp (KeyCode.Space)) {
				Options_Script options = optionsObject.GetComponent<Options_Script> ();
				options.levelSelect = true;
				Admob_Script ads = Camera.main.GetComponent<Admob_Script> ();
				ads.hideAd = true;
				ads.destroyAd = true;
				ads.returnObject = this.gameObject;
				loadingTheLevel = true;
			}
		}
	}

	/// <summary>
	/// Draws all screens. During play it shows the joystick, HUD timer and pause menu. After End it
	/// first slides a box in while saving results, then shows the stats panel and the buttons.
	/// </summary>
	void OnGUI() {
		customStyle.fontSize = Screen.width / 50;
		customStyle.alignment = TextAnchor.MiddleCenter;

		if (joy && !End) {
			if (rightJoystick) {
				GUI.DrawTexture (new Rect (Screen.width - Screen.width / 5, Screen.height - Screen.width / 5, Screen.width / 6, Screen.width / 6), joystickBackground);
			} else if (!rightJoystick) {
				GUI.DrawTexture (new Rect (Screen.width / 5 - Screen.width / 6, Screen.height - Screen.width / 5, Screen.width / 6, Screen.width / 6), joystickBackground);
			}
		}
		customStyle.normal.textColor = Color.white;
		if (End == true) {
			Admob_Script ads = Camera.main.GetComponent<Admob_Script>(); 
			// First phase: the box corner moves from the bottom-right toward the top-left at half
			// the screen size per second (1200 px wide moves 600 px/s, reaching -100 after about
			// 2.2 s). Stats are formatted and best results are saved while it moves.
			if (widthStart >= -100) {
				GUI.Box (new Rect (widthStart, heightStart, Screen.width * 2, Screen.height * 2), "");
				widthStart -= Screen.width / 2f * Time.deltaTime;
				heightStart -= Screen.height / 2f * Time.deltaTime;
				convertStats ();
				Options_Script options = optionsObject.GetComponent<Options_Script> ();
				// Any pending offset is subtracted from level once and then reset to zero, so
				// later passes leave level alone.
				if (options.additiveAmount >= 0) {
					level -= options.additiveAmount;
					options.additiveAmount = 0;
				}
				if (survival) {
					PlayerPrefs.SetFloat (options.terrainType + "SurvivalDeaths" + level.ToString (), horseyDeaths);
					// Survival keeps the longest time; a stored value of zero or less means no
					// record yet.
					if (horseyTime > PlayerPrefs.GetFloat (options.terrainType + "SurvivalTime" + level.ToString ()) || PlayerPrefs.GetFloat (options.terrainType + "SurvivalTime" + level.ToString ()) <= 0) {
						PlayerPrefs.SetFloat (options.terrainType + "SurvivalTime" + level.ToString (), horseyTime);
					}
					if (timeTrial) {
						PlayerPrefs.SetString (options.terrainType + "TimeTrialSurvival " + level.ToString (), timeTrialCompletionText);
					}
				} else if (boss && timeTrialTime > 0) {
					horseyScoring ();
					// A boss record is replaced by a higher score, or by an equal score with a
					// shorter time.
					if (horseyScore > PlayerPrefs.GetFloat (options.terrainType + "BossScore" + level.ToString ())) {
						PlayerPrefs.SetFloat (options.terrainType + "BossDeaths" + level.ToString (), horseyDeaths);
						PlayerPrefs.SetFloat (options.terrainType + "BossTime" + level.ToString (), horseyTime);
						PlayerPrefs.SetFloat (options.terrainType + "BossScore" + level.ToString (), horseyScore);
					} else {
						if (horseyScore == PlayerPrefs.GetFloat (options.terrainType + "BossScore" + level.ToString ()) && PlayerPrefs.GetFloat (options.terrainType + "BossTime" + level.ToString ()) > horseyTime) {
							PlayerPrefs.SetFloat (options.terrainType + "BossDeaths" + level.ToString (), horseyDeaths);
							PlayerPrefs.SetFloat (options.terrainType + "BossTime" + level.ToString (), horseyTime);
							PlayerPrefs.SetFloat (options.terrainType + "BossScore" + level.ToString (), horseyScore);
						}
					}
					if (timeTrial) {
						PlayerPrefs.SetString (options.terrainType + "TimeTrialBoss " + level.ToString (), timeTrialCompletionText);
					}
				} else if (timeTrialTime > 0) {
					// A classic record is replaced outright by a higher score. An equal score
					// replaces only time and deaths, and only when it was faster with no more
					// deaths.
					if (horseyScore > PlayerPrefs.GetFloat (options.terrainType + "Score" + level.ToString ())) {
						PlayerPrefs.SetFloat (options.terrainType + "Deaths" + level.ToString (), horseyDeaths);
						PlayerPrefs.SetFloat (options.terrainType + "Time" + level.ToString (), horseyTime);
						PlayerPrefs.SetFloat (options.terrainType + "Score" + level.ToString (), horseyScore);
					} 
					if (horseyScore == PlayerPrefs.GetFloat (options.terrainType + "Score" + level.ToString ()) && horseyTime < PlayerPrefs.GetFloat (options.terrainType + "Time" + level.ToString ()) && horseyDeaths <= PlayerPrefs.GetFloat (options.terrainType + "Deaths" + level.ToString ())) {
						PlayerPrefs.SetFloat (options.terrainType + "Time" + level.ToString (), horseyTime);
						PlayerPrefs.SetFloat (options.terrainType + "Deaths" + level.ToString (), horseyDeaths);
					}
					if (timeTrial) {
						PlayerPrefs.SetString (options.terrainType + "TimeTrialClassic " + level.ToString (), timeTrialCompletionText);
					}
				}
			} else {
				// Second phase, once the box has slid past -100: it tells the options script the
				// level ended and draws the title, status line and stats, with text fading in
				// through color.
				Options_Script options = optionsObject.GetComponent<Options_Script> ();
				options.End = true;
				GUI.Box (new Rect (-100, -100, Screen.width * 2, Screen.height * 2), "");
				color.a += Color_Rate.a * Time.deltaTime;
				customStyle.normal.textColor = color;
				GUI.DrawTexture (new Rect (Screen.width / 5.7F, Screen.height / 30f, Screen.width / 1.55f, Screen.height / 6.3f), backgroundGUI);
				if (survival == false && !boss) {
					GUI.Box (new Rect (Screen.width / 5.7F, Screen.height / 35f, Screen.width / 1.55f, Screen.height / 6.3f), "" + terrainType + " classic level " + level, customStyle);
				} else if (survival == true) {
					GUI.Box (new Rect (Screen.width / 5.7F, Screen.height / 35f, Screen.width / 1.55f, Screen.height / 6.3f), "" + terrainType + " survival level " + level, customStyle);
				} else if (boss) {
					GUI.Box (new Rect (Screen.width / 5.7F, Screen.height / 35f, Screen.width / 1.55f, Screen.height / 6.3f), "" + terrainType + " boss level " + level, customStyle);
				}
				GUI.DrawTexture (new Rect (Screen.width / 5.7F, Screen.height / 5.2f, Screen.width / 1.55f, Screen.height / 2.275f), backgroundGUI);
				customStyle.normal.background = null;

				customStyle.alignment = TextAnchor.UpperCenter;
				GUI.Box (new Rect (Screen.width / 4f, Screen.height / 4f, Screen.width / 2f, Screen.height / 2f), horseyStatus, customStyle);
				customStyle.alignment = TextAnchor.UpperLeft;
				if (!timeTrial) {
					GUI.Box (new Rect (Screen.width / 4f, Screen.height / 3, Screen.width / 2, Screen.height / 3), "Horsey Deaths: " + displayDeaths + "", customStyle);
					GUI.Box (new Rect (Screen.width / 4f, Screen.height / 2.4f, Screen.width / 2, Screen.height / 3), "Horsey Time: " + displayTime + "", customStyle);
					GUI.Box (new Rect (Screen.width / 4f, Screen.height / 2f, Screen.width / 2, Screen.height / 4), "Horsey Score: " + displayScore + "", customStyle);
				} else {
					GUI.Box (new Rect (Screen.width / 4f, Screen.height / 3f, Screen.width / 2, Screen.height / 3), "Horsey Deaths: " + displayDeaths + "", customStyle);
					GUI.Box (new Rect (Screen.width / 4f, Screen.height / 2.5f, Screen.width / 2, Screen.height / 3), "Horsey Time: " + displayTime + "", customStyle);
					GUI.Box (new Rect (Screen.width / 4f, Screen.height / 2.15f, Screen.width / 2, Screen.height / 3), "Horsey Score: " + displayScore + "", customStyle);
					GUI.Box (new Rect (Screen.width / 4f, Screen.height / 1.9f, Screen.width / 2, Screen.height / 3), "Time left: " + timeTrialTime.ToString ("0") + "", customStyle);
				}
				customStyle.alignment = TextAnchor.MiddleCenter;

				// Mouse and touch y are flipped to GUI space.
				Vector2 pointerPosition = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
				if (Input.touchCount > 0) {
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						pointerPosition = new Vector2 (Input.GetTouch (0).position.x, Screen.height - Input.GetTouch (0).position.y);
					}
					if (Input.GetTouch (0).phase == TouchPhase.Ended && inputTimer <= 0) {
						pointerPosition = new Vector2 (Input.GetTouch (0).position.x, Screen.height - Input.GetTouch (0).position.y);
						selecting = true;
						inputTimer = 0.5f;
					}
				}
				Facebook_Script script = GameObject.Find ("Facebook Object").GetComponent<Facebook_Script> ();
				// The left half of the button row signs in to Facebook_Script; it highlights and
				// responds only while not logged in.
				if (pointerPosition.x >= Screen.width / 500f
				    && pointerPosition.x <= Screen.width / 500 + Screen.width / 2f
				    && pointerPosition.y >= Screen.height / 1.6f
				    && pointerPosition.y <= Screen.height / 1.6f + Screen.height / 6.3f
				    && !script.loggedIn) {
					
					customStyle.normal.textColor = Color.red;
					if (Input.GetMouseButtonUp (0) || selecting) {
						if (enableGUI) {
							script.FBLoginOther ();
							enableGUI = false;
						}
					}
				} else {
					customStyle.normal.textColor = color;
				}
				GUI.DrawTexture (new Rect (Screen.width / 500f, Screen.height / 1.6f, Screen.width / 2f, Screen.height / 6.3f), backgroundGUI);
				if (script.loggedIn) {
					GUI.Box (new Rect (Screen.width / 500f, Screen.height / 1.6f, Screen.width / 2f, Screen.height / 6.3f), "Signed into Facebook", customStyle);
				} else {
					GUI.Box (new Rect (Screen.width / 500f, Screen.height / 1.6f, Screen.width / 2f, Screen.height / 6.3f), "Sign into Facebook", customStyle);
				}
				customStyle.normal.textColor = Color.white;
				if (pointerPosition.x >= Screen.width / 2 && pointerPosition.x <= Screen.width / 2 + Screen.width / 2 && pointerPosition.y >= Screen.height / 1.6f && pointerPosition.y <= Screen.height / 1.6f + Screen.height / 6.3f) {
					customStyle.normal.textColor = Color.red;
					// The right half posts a screenshot. It needs a login, an unused enableGUI and
					// no earlier post result, because postingError and postingSuccess decide the
					// label shown below.
					if (Input.GetMouseButtonUp (0) || selecting) {
						if (script.loggedIn == true && enableGUI == true) {
							if (postingError == false && postingSuccess == false) {
								enableGUI = false;
								StartCoroutine ("readingPixels");
							}
						}
					}
				} else {
					customStyle.normal.textColor = color;
				}

				GUI.DrawTexture (new Rect (Screen.width / 2f, Screen.height / 1.6f, Screen.width / 2f, Screen.height / 6.3f), backgroundGUI);
				if (!postingError && postingSuccess) {
					GUI.Box (new Rect (Screen.width / 2f, Screen.height / 1.6f, Screen.width / 2f, Screen.height / 6.3f), "Posted to Facebook", customStyle);
				} else if (postingError && !postingSuccess) {
					GUI.Box (new Rect (Screen.width / 2f, Screen.height / 1.6f, Screen.width / 2f, Screen.height / 6.3f), "Posting error", customStyle);
					GUI.Box (new Rect (0, 0, 300, 100), postingErrorString);
				} else {
					GUI.Box (new Rect (Screen.width / 2f, Screen.height / 1.6f, Screen.width / 2f, Screen.height / 6.3f), "Post to Facebook", customStyle);
				}
				customStyle.normal.textColor = Color.white;


				if (pointerPosition.x >= Screen.width / 5.6f
					&& pointerPosition.x <= Screen.width / 5.6f + Screen.width / 1.6f
					&& pointerPosition.y >= Screen.height / 1.25f
					&& pointerPosition.y <= Screen.height / 1.25 + Screen.height / 6.3f) {
					
					customStyle.normal.textColor = Color.red;
				} else {
					customStyle.normal.textColor = color;
				}
				GUI.DrawTexture (new Rect (Screen.width / 5.7F, Screen.height / 1.25f, Screen.width / 1.55f, Screen.height / 6.3f), backgroundGUI);
				GUI.Box (new Rect (Screen.width / 5.7F, Screen.height / 1.25f, Screen.width / 1.55f, Screen.height / 6.3f), "Level Select", customStyle);
				customStyle.normal.textColor = color;
				if (pointerPosition.x >= Screen.width / 5.6f
					&& pointerPosition.x <= Screen.width / 5.6f + Screen.width / 1.6f
					&& pointerPosition.y >= Screen.height / 1.25f
					&& pointerPosition.y <= Screen.height / 1.25 + Screen.height / 6.3f) {
					
					if (Input.GetMouseButtonUp (0) || selecting) {
						if (enableGUI) {
							ads.hideAd = true;
							ads.destroyAd = true;
							ads.returnObject = this.gameObject;
							selecting = false;
							options.levelSelect = true;
						}
					}
				} 
			}
		}
		// HUD during play: a clock in the top-right corner, plus the pause menu and pause icon.
		if (!End) {
			Vector2 mousePosition = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (!timeTrial) {
				// In classic mode the clock turns red at 10 seconds, where horseyScoring starts
				// taking off time penalties. In time trial it turns red with 10 seconds left.
				if (horseyTime >= 10 && !survival && !boss) {
					customStyle.normal.textColor = Color.red;
				} else {
					customStyle.normal.textColor = Color.green;
				}
				GUI.DrawTexture (new Rect (Screen.width / 1.05f, 0, Screen.width / 20, Screen.height / 12), backgroundGUI);
				GUI.Box (new Rect (Screen.width / 1.047f, 0, Screen.width / 21, Screen.height / 13), "" + horseyTime.ToString ("###0"), customStyle);
			} else {
				if (timeTrialTime <= 10) {
					customStyle.normal.textColor = Color.red;
				} else {
					customStyle.normal.textColor = Color.green;
				}
				GUI.DrawTexture (new Rect (Screen.width / 1.05f, 0, Screen.width / 20, Screen.height / 12), backgroundGUI);
				GUI.Box (new Rect (Screen.width / 1.047f, 0, Screen.width / 21, Screen.height / 13), "" + timeTrialTime.ToString ("###0"), customStyle);
			}
			customStyle.normal.textColor = Color.white;

			// Paused menu: the lower box goes to level select, and the upper box resumes by
			// restoring the time scale and hiding the ad.
			if (Time.timeScale == 0) {
				if (mousePosition.x >= Screen.width / 5.7F
					&& mousePosition.x <= Screen.width / 5.7F + Screen.width / 1.55f
					&& mousePosition.y >= Screen.height / 1.8f
					&& mousePosition.y <= Screen.height / 1.8 + Screen.height / 3f) {

					customStyle.normal.textColor = Color.red;
					if (Input.GetMouseButtonUp (0) || selecting) {
						selecting = false;
						Admob_Script ads = Camera.main.gameObject.GetComponent<Admob_Script> ();
						ads.hideAd = true;
						ads.destroyAd = true;
						ads.returnObject = this.gameObject;
						Options_Script options = optionsObject.GetComponent<Options_Script> ();
						options.levelSelect = true;
					}
				}
				GUI.Box (new Rect (-100, -100, Screen.width * 2, Screen.height * 2), "");
				GUI.DrawTexture (new Rect (Screen.width / 5.7F, Screen.height / 1.8f, Screen.width / 1.55f, Screen.height / 3f), currentSprite);
				customStyle.alignment = TextAnchor.MiddleCenter;
				GUI.Box (new Rect (Screen.width / 5.7F, Screen.height / 1.8f, Screen.width / 1.55f, Screen.height / 3f), "Level Select", customStyle);
				customStyle.normal.textColor = Color.white;
				if (mousePosition.x >= Screen.width / 5.7F
					&& mousePosition.x <= Screen.width / 5.7F + Screen.width / 1.55f
					&& mousePosition.y >= Screen.height / 8
					&& mousePosition.y <= Screen.height / 8 + Screen.height / 3f) {

					customStyle.normal.textColor = Color.red;
					if (Input.GetMouseButtonUp (0) || selecting) {
						selecting = false;
						Admob_Script ads = Camera.main.gameObject.GetComponent<Admob_Script> ();
						ads.hideAd = true;
						ads.destroyAd = true;
						Time.timeScale = 1;
					}
				} 
				GUI.DrawTexture (new Rect (Screen.width / 5.7F, Screen.height / 8f, Screen.width / 1.55f, Screen.height / 3f), currentSprite);
				GUI.Box (new Rect (Screen.width / 5.7F, Screen.height / 8, Screen.width / 1.55f, Screen.height / 3f), "Resume", customStyle);
				customStyle.normal.textColor = Color.white;

				if (Time.timeScale != 0) {
					GUI.DrawTexture (new Rect (0, 0, Screen.width / 22, Screen.height / 14), currentTexture);
				}
				// The textures used by the next GUI pass are set after drawing, so a change shows
				// one pass later.
				currentSprite = backgroundGUI;
				currentTexture = resumeTexture;
			} else {
				GUI.DrawTexture (new Rect (0, 0, Screen.width / 22, Screen.height / 14), currentTexture);
				currentTexture = pauseTexture;
			}
			// The pause icon occupies the top-left W/22 by H/14. Clicking or tapping it requests a
			// toggle, which Pausef applies in the next Update.
			if (mousePosition.x >= 0
				&& mousePosition.x <= Screen.width / 22
				&& mousePosition.y >= 0
				&& mousePosition.y <= Screen.height / 14) {
				if (Time.timeScale == 0) {
					currentTexture = null;
				} else {
					currentTexture = pauseTexture_Highlighted;
				}
				if (Input.GetMouseButtonUp (0) && inputTimer <= 0) {
					Pause = true;
					inputTimer = 0.5f;
				} else if (selecting && inputTimer <= 0) {
					Pause = true;
					inputTimer = 0.5f;
					selecting = false;
				}
						
			}
		}
	}

	/// <summary>
	/// Reacts to triggers by the first three characters of the other object's name, which must
	/// therefore be at least three long. The goal, apples and boss pickups need the options object,
	/// but ice is handled without it.
	/// </summary>
	void OnTriggerEnter(Collider Enter) {
		if (optionsObject != null) {
			Options_Script options = optionsObject.GetComponent<Options_Script> ();
			// Touching the goal removes it and scores, which also ends the level.
			if (Enter.GetComponent<Collider> ().name.Substring (0, 3) == "Gol" && End == false && Dead == false) {
				Destroy (Enter.GetComponent<Collider> ().gameObject);
				horseyScoring ();
				options.miscSound = true;
			}
			// Apples, including those named by spawnApple, take time off or add time. The 0.2 s
			// debounce stops two overlapping apples counting in one touch, and in
			// time-trial-capable levels a pickup starts the respawn countdown.
			if (Enter.GetComponent<Collider> ().name.Substring (0, 3) == "Hor" && End == false && Dead == false && inputTimer <= 0) {
				Destroy (Enter.GetComponent<Collider> ().gameObject);
				inputTimer = 0.2f;
				reduceTime ();
				options.miscSound = true;
				if (timeTrialable) {
					appleTimeable = true;
				}
			}

			// This pickup spawns LAZER at the origin slightly toward the camera and marks the boss
			// as taking damage.
			if (Enter.GetComponent<Collider> ().name.Substring (0, 3) == "Gre" && End == false && Dead == false) {
				GameObject lazor = (GameObject)Instantiate (LAZER, new Vector3 (0, 0, -1), Quaternion.identity);
				Boss_Script boss = bossKitty.GetComponent<Boss_Script> ();
				boss.takingDamage = true;
				Destroy (Enter.GetComponent<Collider> ().gameObject);
			}
		}

		// The first overlapping ice collider starts a slide, and Moving is cleared so the walk
		// animation stops while sliding.
		if (Enter.GetComponent<Collider> ().name.Substring (0, 3) == "Ice" && End == false && Dead == false) {
			Moving = false;
			onIce = true;
			if (iceConnections == 0) {
				startIceMovement = true;
			}
			iceConnections += 1;
		}
	}

	/// <summary>
	/// Ice ends only when the last overlapping ice collider is left; the count is clamped at zero
	/// so it never goes negative.
	/// </summary>
	void OnTriggerExit (Collider Exit) {
		if (Exit.GetComponent<Collider> ().name.Substring (0, 3) == "Ice" && End == false && Dead == false) {
			iceConnections -= 1;
			if (iceConnections <= 0) {
				iceConnections = 0;
				Moving = true;
				onIce = false;
			}
		}
	}

	/// <summary>
	/// Called only while physically touching something, so the stuck-check runs while the character
	/// is pressed against a wall.
	/// </summary>
	void OnCollisionStay(Collision Stay) {
		iceMovement ();
	}

	/// <summary>
	/// Counts Timer down by scaled time; Update calls it for the walk animation and while dead.
	/// </summary>
	public void Wait () {
		Timer -= 1.0f * Time.deltaTime;
	}

	/// <summary>
	/// Sets horseyScore and horseyStatus by mode, then ends the level. Classic example: base 100, 2
	/// deaths, 20 s gives 100 - 2 - (20 - 5) = 83, AMAZING HORSEY. With no deaths and at most 10 s
	/// the score is the full base, PERFECT HORSEY.
	/// </summary>
	public void horseyScoring() {
		if (survival) {
			horseyScore = horseyTime;
			horseyStatus = "SURVIVAL HORSEY";
		} else if (boss) {
			if (timeTrialTime > 0) {
				// Boss levels take off two points per death and ignore time.
				horseyScore = horseyBase_Score - (horseyDeaths * 2);
				horseyStatus = "BOSS DEFEATED";
			} else {
				horseyScore = 0;
				horseyStatus = "Out of Time";
			}
		} else if (!survival && !boss) {
			if (timeTrialTime > 0) {
				if (horseyDeaths == 0 && horseyTime <= 10)
                {
					horseyScore = horseyBase_Score;
					horseyStatus = "PERFECT HORSEY";
				} else {							
					// Under 10 s only deaths count. At 10 s or more, each second beyond 5 also
					// costs a point, so the penalty jumps by 5 at the 10 s mark.
					if (horseyTime < 10) {
						horseyScore = horseyBase_Score - horseyDeaths;
					} else {
						horseyScore = horseyBase_Score - horseyDeaths - (horseyTime - 5);
					}
					if (horseyScore <= 99 && horseyScore >= 80) {
						horseyStatus = "AMAZING HORSEY";
					} else if (horseyScore < 80 && horseyScore >= 60) {
						horseyStatus = "GOOD HORSEY";
					} else if (horseyScore < 60 && horseyScore >= 40) {
						horseyStatus = "AVERAGE HORSEY";
					} else if (horseyScore < 40 && horseyScore >= 20) {
						horseyStatus = "BAD HORSEY";
					} else if (horseyScore < 20) {
						horseyStatus = "RAGE HORSEY";
					}
				}
				// Heavy penalties cannot give a negative score.
				if (horseyScore < 0) {
					horseyScore = 0;
				}
			} else if (timeTrial && timeTrialTime <= 0) {
				horseyScore = 0;
				horseyStatus = "Out of Time";
			}
		}
		// Timer 2 holds the end screen, and a pending respawn, for two seconds; the standing
		// sprite stops any walk frame.
		Timer = 2;
		End = true;
		GetComponent <SpriteRenderer> ().sprite = standardHorsey;
	}


	/// <summary>
	/// The play clock and the time-trial countdown stop once End is set. inputTimer drops 0.016 per
	/// frame even while paused, so 0.5 takes about 31 frames.
	/// </summary>
	void horseyTimer () {
		if (!End) {
			horseyTime += 1.0f * Time.deltaTime;
			inputTimer -= 0.016f;
			if (timeTrial) {
				timeTrialTime -= 1 * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// An apple takes 5 seconds off the elapsed time in classic levels, which can push it below
	/// zero, and adds 5 seconds of time-trial time in time trial.
	/// </summary>
	void reduceTime () {
		if (!timeTrial) {
			if (!survival && !boss) {
				horseyTime -= 5;
			}
		} else {
			if (!survival && !boss) {
				horseyTime -= 5;
			}
			timeTrialTime += 5;
		}
	}

	/// <summary>
	/// Applies a pause request: it toggles the time scale between 0 and 1 and shows the ad when
	/// pausing or hides it when resuming.
	/// </summary>
	void Pausef() {
			if (Pause) {
				Admob_Script ads = Camera.main.GetComponent<Admob_Script> ();
				if (Time.timeScale == 0) {
					ads.hideAd = true;
					Time.timeScale = 1;
				} else {
					ads.displayAd = true;
					Time.timeScale = 0;
				}
				Pause = false;
		}
	}

	/// <summary>
	/// Raycasts up and down from the two side points and left and right from two heights, with
	/// limits 0.1 up, 0.8 down, 0.7 left and 0.6 right. A direction is blocked when either hit is
	/// within its limit and reopened only when both are beyond it. A missed ray leaves the flag as
	/// it was.
	/// </summary>
	void horseyMovement_Prevention () {
		RaycastHit firstHit;
		RaycastHit secondHit;

		if (Physics.Raycast (horseyLeft.position, Vector3.up, out firstHit) && firstHit.distance <= 0.1f) {
			up = false;
		}

		if (Physics.Raycast (horseyRight.position, Vector3.up, out secondHit)) {
			if (secondHit.distance <= 0.1f) {
				up = false;
			} else if (firstHit.distance > 0.1f && secondHit.distance > 0.1f) {
				up = true;
			}
		}

		if (Physics.Raycast (horseyLeft.position, Vector3.down, out firstHit) && firstHit.distance <= 0.8f) {
			down = false;
		}

		if (Physics.Raycast (horseyRight.position, Vector3.down, out secondHit)) {
			if (secondHit.distance <= 0.8f) {
				down = false;
			} else if (firstHit.distance > 0.8f && secondHit.distance > 0.8f) {
				down = true;
			}
		}

		if (Physics.Raycast (transform.position + new Vector3 (0, .3995f, 0), Vector3.left, out firstHit) && firstHit.distance <= 0.7f) {
			left = false;
		}

		if (Physics.Raycast (transform.position + new Vector3 (0, -.3995f, 0), Vector3.left, out secondHit)) {
			if (secondHit.distance <= 0.7f) {
				left = false;
			} else if (firstHit.distance > 0.7f && secondHit.distance > 0.7f) {
				left = true;
			}
		}

		if (Physics.Raycast (transform.position + new Vector3 (0, .3995f, 0), Vector3.right, out firstHit) && firstHit.distance <= 0.6f) {
			right = false;
		}

		if (Physics.Raycast (transform.position + new Vector3 (0, -.35f, 0), Vector3.right, out secondHit)) {
			if (secondHit.distance <= 0.6f) {
				right = false;
			} else if (firstHit.distance > 0.6f && secondHit.distance > 0.6f) {
				right = true;
			}
		}
	}

	IEnumerator Waiting () {
		yield return 0;
	}

	/// <summary>
	/// Ice stuck-check: every 0.2 s the position is saved. If the character has not moved since the
	/// last save, as when it is pressed against a wall, moveDirection is cleared so FixedUpdate
	/// will take a new direction.
	/// </summary>
	void iceMovement () {
		if (onIce) {
			iceTimer -= 1 * Time.deltaTime;
			if (previousLocation == transform.position) {
				moveDirection.x = 0;
				moveDirection.y = 0;
			}
			if (iceTimer <= 0) {
				iceTimer = 0.2f;
				previousLocation = transform.position;
			}
		}
	}

	/// <summary>
	/// Turns the entry velocity into a slide along its dominant axis at full speed. For example (2,
	/// -5) becomes (2, -6), since y dominates, and a zero vector becomes a downward slide.
	/// </summary>
	void horseyOnIce () {
		if (startIceMovement) {
			startIceMovement = false;
			if (Mathf.Abs (moveDirection.x) > Mathf.Abs (moveDirection.y)) {
				if (moveDirection.x > 0) {
					moveDirection.x = speed;
				} else {
					moveDirection.x = speed * -1;
				}
			} else {
				if (moveDirection.y > 0) {
					moveDirection.y = speed;
				} else {
					moveDirection.y = speed * -1;
				}
			}
		}
	}

	/// <summary>
	/// Formats the end-screen numbers. The "#" format gives an empty string for values that round
	/// to zero, so near-zero and non-positive values are written as "0" directly.
	/// </summary>
	void convertStats () {
		if (horseyDeaths <= 0) {
			displayDeaths = "0";
		} else {
			displayDeaths = horseyDeaths.ToString ();
		}

		if (horseyTime <= 0.5f && horseyTime >= -0.4999999f) {
			displayTime = "0";
		} else if (horseyTime <= -1 && horseyTime >= -0.5f) {
			displayTime = "-1";
		} else {
			displayTime = horseyTime.ToString ("#");
		}

		if (horseyScore <= 0) {
			displayScore = "0";
		} else {
			displayScore = horseyScore.ToString ("#");
		}
	}

	/// <summary>
	/// Spawns a replacement apple at the last found point once the 2 s cooldown after a pickup has
	/// run out. Until a point is found, it keeps searching with the helper cube.
	/// </summary>
	void spawnApple () {
		if (spawnable && appleSpawnerTime <= 0 && timeTrialable && appleSpawnPosition != new Vector3 (100, 100, 100)) {
			GameObject bittenApple = (GameObject)Instantiate (Resources.Load ("Horsey_Apple"), new Vector3 (appleSpawnPosition.x, appleSpawnPosition.y, 0), Quaternion.identity);
			// The name has to start with "Hor" for OnTriggerEnter to treat it as an apple.
			bittenApple.name = "Horsey_Apple";
			bittenApple.gameObject.GetComponent<Renderer>().material.color = new Color(gameObject.GetComponent<Renderer>().material.color.r, gameObject.GetComponent<Renderer>().material.color.g, gameObject.GetComponent<Renderer>().material.color.b, 0);
		
			appleSpawnerTime = 2;
			appleTimeable = false;
			spawnable = false;
			// Resetting to the sentinel forces a new search before the next apple.
			appleSpawnPosition = new Vector3 (100, 100, 100);
		} else if (!spawnable && timeTrialable) {
			moveRaycastObject ();
		}
	}

	/// <summary>
	/// Jumps the helper cube to a random whole-number point, x from -5 to 5 and y from -2 to 2, and
	/// raycasts along this object's forward axis. It tries again at once after hitting a wall, a
	/// non-spawnable object or the character, and accepts only an untagged object named Cube. With
	/// no hit it waits for the next frame.
	/// </summary>
	void moveRaycastObject () {
		raycastObject.transform.position = Vector3.MoveTowards (raycastObject.transform.position, new Vector3 (Random.Range (-5, 6), Random.Range (-2, 3), -1), 1000);
		if (Physics.Raycast (raycastObject.transform.position, transform.TransformDirection (Vector3.forward), out hit)) {
			if (hit.collider.tag.Equals ("Wall") || hit.collider.tag.Equals ("NonSpawnable") || hit.collider.name.Equals ("Horsey")) {
				moveRaycastObject ();
			} else if (hit.collider.name.Equals ("Cube") && hit.collider.gameObject.tag.Equals ("Untagged")) {
				spawnable = true;
				appleSpawnPosition = hit.point;
			} else {
				moveRaycastObject ();
			}
		}
	}

	/// <summary>
	/// Starts a fireball just off one edge: 0 is the bottom, 1 the left, 2 the right and 3 the top.
	/// The side is passed on to the fireball, whose vertical paths get a 1.5 s lifetime and
	/// horizontal ones 2 s.
	/// </summary>
	void spawnFireBall () {
		int randomNumber = Random.Range (0, 4);
		if(randomNumber == 0) {
			raycastObject.transform.position = Vector3.MoveTowards (raycastObject.transform.position, new Vector3 (Random.Range (-5, 6), -6, 0), 1000);
		} else if (randomNumber == 1) {
			raycastObject.transform.position = Vector3.MoveTowards (raycastObject.transform.position, new Vector3 (-8, Random.Range (-4, 4), 0), 1000);
		} else if (randomNumber == 2) {
			raycastObject.transform.position = Vector3.MoveTowards (raycastObject.transform.position, new Vector3 (8, Random.Range (-4, 4), 0), 1000);
		} else if (randomNumber == 3) {
			raycastObject.transform.position = Vector3.MoveTowards (raycastObject.transform.position, new Vector3 (Random.Range (-5, 6), 6, 0), 1000);
		} else {
			print (randomNumber);
		}
		fireBall = (GameObject)Instantiate (Resources.Load ("FireBall"), raycastObject.transform.position, Quaternion.identity);
		FireBall_Script scr = fireBall.GetComponent<FireBall_Script> ();
		scr.randomNumber = randomNumber;
		if (randomNumber == 0 || randomNumber == 3) {
			scr.despawnTimer = 1.5f;
		} else if (randomNumber == 1 || randomNumber == 2) {
			scr.despawnTimer = 2;
		}
	}

	/// <summary>
	/// Waits for the end of the frame so the GUI has been drawn before capturing the whole screen
	/// to a PNG. It then builds a mode-specific caption and hands the image form to Facebook_Script
	/// for posting.
	/// </summary>
	IEnumerator readingPixels() {
		yield return new WaitForEndOfFrame ();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D texture = new Texture2D (width, height, TextureFormat.RGB24, false);
		texture.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		texture.Apply ();
		byte[] screenshot = texture.EncodeToPNG ();
		// The texture is only needed for encoding, so it is destroyed right away rather than left
		// for the garbage collector.
		Destroy (texture);
		string screenshotTitle = "FeedHorsey_Scores.png";
		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddBinaryData (screenshotTitle, screenshot);
		Facebook_Script facebook = GameObject.Find ("Facebook Object").GetComponent<Facebook_Script> ();
		if (!survival && !boss) {
			facebook.FeedLinkDescription = "I just scored " + horseyScore + " on " + terrainType + " level " + level + " in Feed Horsey!";
		} else if (survival) {
			facebook.FeedLinkDescription = "I just survived " + horseyScore + " seconds on " + terrainType + " survival level " + level + " in Feed Horsey!";
		} else if (boss) {
			facebook.FeedLinkDescription = "I just beat " + terrainType + " boss " + level + " in " + horseyTime + " seconds with " + horseyDeaths + " deaths in Feed Horsey!";
		}
		facebook.FeedLinkCaption = "Feed Horsey";
		enableGUI = false;
		facebook.FBFeed (wwwForm);
	}
}
