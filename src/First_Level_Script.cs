/*
 * Shows an in-game tutorial overlay and holds gameplay almost still until the player has clicked
 * through it. Start picks a mobile or desktop wording from the runtime platform. Update counts
 * each click, button press or touch end into tutNumber, which OnGUI uses to choose the caption and
 * picture for the current step. When the count reaches 9, OnGUI clears tut, and the next Update
 * restores normal time and destroys this object. Captions are drawn only while the horse script's
 * End flag is false.
 */
using UnityEngine;

public class First_Level_Script : MonoBehaviour {

	// Variables for the Information to display
	public GUIStyle customStyle;
	public Texture2D backgroundGUI;

	public GameObject horsey;

	public Texture2D red;
	public Texture2D gold;
	public Texture2D water;

	public Texture2D catChase;

	public Texture2D level;

	public Texture2D horseySwitch;
	public Texture2D timeTrialPic;

	// Checker for platform
	private bool mobile;


	// Use this for initialization
	void Start () {
		// Resets the inspector values so each run begins at step -1, the screen that explains how
		// to advance.
		tut = true;
		tutNumber = -1;
		// Changes GUI if the user is on a mobile platform
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.BlackBerryPlayer) {
			mobile = true;
		}
			
	}

	public bool tut = true;
	private int tutNumber = -1;
	
	// Update is called once per frame
	void Update () {

		// Touch is checked only when none of these inputs fired this frame, so the step advances
		// at most once per frame.
		if (Input.GetMouseButtonUp(0) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyUp(KeyCode.Space)) {
			tutNumber++;
		}
		else if (Input.touchCount >  0){
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				tutNumber++;
			}
		}
		if(tut){
			// This near-zero scale stops scaled gameplay movement, while Update and OnGUI keep
			// running and can still read input.
			Time.timeScale = 0.00000000000000000001f;
		}
		if(!tut){
			Time.timeScale = 1;
			// Destroying the object ends the tutorial for this scene, so no later input is
			// counted.
			Destroy(gameObject);
		}
	}
	
	// Controls the Tutorial GUI
	void OnGUI () {
		// horsey must carry a Horsey_Script, since its End flag is read below.
		Horsey_Script horseScript = horsey.GetComponent<Horsey_Script>();
			if (tut) {
			// The empty full-screen box covers the scene behind the tutorial.
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
		}



		if (!horseScript.End && tut ) {
				

			// Font size follows screen width, so a 1500-pixel-wide screen gives size 20.
			customStyle.fontSize = Screen.width / 75;
			customStyle.alignment = TextAnchor.MiddleCenter;
			customStyle.normal.textColor = Color.white;
			customStyle.wordWrap = true;

			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height/5),backgroundGUI);

			if (tutNumber == -1 && mobile) {
				// Each caption starts at one eighth of the width and spans about three quarters of
				// it (width / 1.335), which keeps it centred in the top fifth drawn above.
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "Touch the screen",customStyle);
			}
			if (tutNumber == -1 && !mobile) {
				GUI.Box (new Rect(Screen.width/8, 0, Screen.width/1.335f, Screen.height/5), "Use either the Mouse Click - Space Bar - or specific buttons on your controller to move through these messages",customStyle);
			}

			// The steps run in numeric order, not in the order they appear here: 0 is the welcome,
			// then 1 water, 2 cats, 3 red apples, 4 golden apple, 5 level select, 6 time trial, 7
			// skins and 8 the closing line.
			if (tutNumber == 0) {
				GUI.Box(new Rect(Screen.width/8, 0,Screen.width/1.335f, Screen.height/5), "Welcome to the tutorial\nRead the information before playing please",customStyle);
			}
			
			if (tutNumber == 4 && mobile) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5),"Move your horsey to the golden apple by using the joystick on the corner of your screen",customStyle);

				// Each picture fills about the middle 56% of the width (1/4.5 to roughly 0.78) and
				// runs from about 26% to 93% of the height.
				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),gold); 
			}
			if (tutNumber == 4 && !mobile) {
				GUI.Box (new Rect(Screen.width/8, 0, Screen.width/1.335f, Screen.height/5), "Move your horsey to the golden apple by using the directional pad or Joystick",customStyle);

				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),gold); 
			}

			if (tutNumber == 3) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "Eat red apples to decrease your time",customStyle);

				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),red); 		
			}

			if (tutNumber == 1) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "Horsey cant swim",customStyle);

				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),water); 
			}

			if (tutNumber == 2) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "Cats are evil and horsey is allergic to cat fur",customStyle);

				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),catChase); 
			}

			if (tutNumber == 5 && mobile) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "Tap the level you want to play once to load up the high scores The second tap or pressing and holding will enter the level",customStyle);

				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),level); 
			}

			if (tutNumber == 5 && !mobile) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "Highlighting the level you want to play will load up the high scores and clicking on the level will enter the level",customStyle);

				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),level); 
			}

			if (tutNumber == 6) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "Tap the Time Trial button in level select\nTo toggle time trial",customStyle);
				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),timeTrialPic); 
			}

			if (tutNumber == 7) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "To change your horse skin to suit your style\njust click your horse in the main menu",customStyle);
				GUI.DrawTexture(new Rect(Screen.width/4.5f,Screen.height/3.85f,Screen.width/1.8f, Screen.height/1.5f),horseySwitch); 
			}

			if (tutNumber == 8) {
				GUI.Box(new Rect(Screen.width/8,0,Screen.width/1.335f, Screen.height/5), "What are you waiting for this horsey needs some feed",customStyle);
			}

			if (tutNumber == 9) {
				// Only the flag is cleared here, and Update undoes the freeze on the next frame.
				tut = false;
			}
				
		}
	}
}
