/*
 * Moves one enemy every frame. A wandering cat takes one of eight fixed directions chosen at
 * random, while a cat with a follower name heads straight for the player. randomNumber picks up,
 * down, right, left, up-right, up-left, down-right or down-left. Each move records the axes it
 * uses in the direction flags and sets numberArray to the directions allowed next. A wall trigger
 * sets startDirections, pushes the cat back along its recorded axes and turns it, and the next
 * Update draws a new direction from that list. Contact time with the horse builds in deathTimer
 * until it is long enough to kill.
 */
using UnityEngine;

public class Enemy_Wandering_Script : MonoBehaviour {
	private Vector2 moveDirection;    //The direction to move in, unused in this script.
	/// <summary>
	/// Starts true, so the first Update draws from all eight directions. If it is cleared in the
	/// Inspector, the starting randomNumber of 1 makes the cat move up until it hits a wall.
	/// </summary>
	public bool startDirections = true;    //If we have to make new directions for the cat.
	private float randomNumber = 1;   //What random number we have gotten.
	private bool Down;    //If the cat is moving down.
	private bool Up;    //If the cat is moving up.
	private bool Right;   //If the cat is moving right.
	private bool Left;    //If the cat is moving left.
	/// <summary>
	/// Holds direction codes 1 to 8 that the next draw may pick from.
	/// </summary>
	private int[] numberArray = new int[8];   //The directions the cat might be able to take next, all are false the moment a direction is taken.
	public float speed;    //The speed the cat is moving at.
	private int randomMax;    //Currently unused variable, was used for debugging.
	private float deathTimer;    //What amount of time the horse had to be in the cat collider for it to die (prevents constant deaths).
	public bool frozen;    //If the cat is frozen due to a terrain type.
	private bool following;    //If the cat is following the player.
	private GameObject target;    //The player.

    /// <summary>
    /// Instantiates the cat, and if it's a following cat, it finds the player object so it can follow it.
    /// </summary>
	void Start() {
		numberArray [0] = 1;
		numberArray [1] = 2;
		numberArray [2] = 3;
		numberArray [3] = 4;
		numberArray [4] = 5;
		numberArray [5] = 6;
		numberArray [6] = 7;
		numberArray [7] = 8;
		// Names must match exactly, so a renamed or suffixed copy wanders instead of following.
		if (gameObject.name.Equals ("Ghost_Cat") || gameObject.name.Equals ("Ghastly_Cat") || gameObject.name.Equals ("Follower")) {  //If this cat is a follower type.
			following = true;    //We set following to true.
			// A follower needs an active object named Horsey when Start runs. Otherwise target
			// stays null and the follow path in Update throws.
			target = GameObject.Find ("Horsey");   //Find the player.
		}
	}

    /// <summary>
    /// Updates the cat, innumerable if else statements to move the cat to the correct location.
    /// </summary>
	void Update () {
		if (startDirections) {    //If we have to randomize directions, first move.
			// Random.Range with ints excludes its maximum, so index always falls inside the
			// current list. After an upward move the list is {2,3,4,7,8}, so a wall hit while
			// moving up never picks up or an upward diagonal again.
			int index = UnityEngine.Random.Range (0,numberArray.Length);    //Randomize the directions.
			randomNumber = numberArray [index];    //Set the values.
			// Every wandering branch below replaces numberArray in the same frame, so this full
			// list lasts only for a following cat.
			numberArray = new int[8];    //Reset the direction values.
			numberArray [0] = 1;
			numberArray [1] = 2;
			numberArray [2] = 3;
			numberArray [3] = 4;
			numberArray [4] = 5;
			numberArray [5] = 6;
			numberArray [6] = 7;
			numberArray [7] = 8;
		}
		// Right and left moves run in world space, so they keep their direction once the cat is
		// turned 180 degrees about y.
		if (randomNumber == 1 && !following) {    //The if statements are to move the cat in the relative directions.
			transform.Translate(Vector3.up * Time.deltaTime * speed);
			Up = true;
			Down = false;
			Left = false;
			Right = false;
			numberArray = new int[5];
			numberArray [0] = 2;
			numberArray [1] = 3;
			numberArray [2] = 4;
			numberArray [3] = 7;
			numberArray [4] = 8;
		} else if (randomNumber == 2 && !following) {
			transform.Translate(Vector3.down * Time.deltaTime * speed);
			Down = true;
			Up = false;
			Left = false;
			Right = false;
			numberArray = new int[5];
			numberArray [0] = 1;
			numberArray [1] = 3;
			numberArray [2] = 4;
			numberArray [3] = 5;
			numberArray [4] = 6;
		} else if (randomNumber == 3 && !following) {
			transform.Translate(Vector3.right * Time.deltaTime * speed, Space.World);
			Right = true;
			Down = false;
			Left = false;
			Up = false;
			numberArray = new int[5];
			numberArray [0] = 1;
			numberArray [1] = 2;
			numberArray [2] = 4;
			numberArray [3] = 6;
			numberArray [4] = 8;
		} else if (randomNumber == 4 && !following) {
			transform.Translate(Vector3.left * Time.deltaTime * speed, Space.World);
			Left = true;
			Right = false;
			Down = false;
			Up = false;
			numberArray = new int[5];
			numberArray [0] = 1;
			numberArray [1] = 2;
			numberArray [2] = 3;
			numberArray [3] = 5;
			numberArray [4] = 7;
		} else if (randomNumber == 5 && !following) {
			// A diagonal moves the full speed along each axis, so its true speed is about 1.41
			// times speed. For example, speed 2 gives about 2.83 units per second.
			transform.Translate(Vector3.up * Time.deltaTime * speed);
			transform.Translate(Vector3.right * Time.deltaTime * speed, Space.World);
			Right = true;
			Up = true;
			Down = false;
			Left = false;
			numberArray = new int[3];
			numberArray [0] = 2;
			numberArray [1] = 4;
			numberArray [2] = 8;
		}
		else if (randomNumber == 6 && !following) {
			transform.Translate(Vector3.up * Time.deltaTime * speed);
			transform.Translate(Vector3.left * Time.deltaTime * speed, Space.World);
			Left = true;
			Up = true;
			Down = false;
			Right = false;
			numberArray = new int[3];
			numberArray [0] = 2;
			numberArray [1] = 3;
			numberArray [2] = 7;
		}
		else if (randomNumber == 7 && !following) {
			transform.Translate(Vector3.down * Time.deltaTime * speed);
			transform.Translate(Vector3.right * Time.deltaTime * speed, Space.World);
			Right = true;
			Down = true;
			Up = false;
			Left = false;
			numberArray = new int[3];
			numberArray [0] = 1;
			numberArray [1] = 4;
			numberArray [2] = 6;
		}
		else if (randomNumber == 8 && !following) {
			transform.Translate(Vector3.down * Time.deltaTime * speed);
			transform.Translate(Vector3.left * Time.deltaTime * speed, Space.World);
			Left = true;
			Down = true;
			Up = false;
			Right = false;
			numberArray = new int[3];
			numberArray [0] = 1;
			numberArray [1] = 3;
			numberArray [2] = 5;
		}
		// Clearing startDirections keeps a wanderer on one direction until a wall sets it again. A
		// follower leaves it unchanged, so a stale true just redraws harmlessly every frame.
		if (!following) {
			startDirections = false;
		} else {
			// MoveTowards never overshoots, moving at most speed times deltaTime each frame. The
			// facing is then set from the horizontal gap, and an equal x keeps the current
			// rotation.
			transform.position = Vector3.MoveTowards(transform.position,target.transform.position, speed * Time.deltaTime);
			if (transform.position.x - target.transform.position.x > 0) {    //If the cat is to the right of the player.
				if (transform.eulerAngles.y == 0) {    //If the cat isn't turned around.
					transform.rotation = Quaternion.Euler(0,180,0);    //We flip the cat so it faces the correct way.
				}
			}else if (transform.position.x - target.transform.position.x < 0) {    //If the cat is left of the player.
				if (transform.eulerAngles.y != 0) {    //If the cat is turned around.
					transform.rotation = Quaternion.identity;    //We return the cats presumably previous rotational values.
				}
			}
		}
	}

    /// <summary>
    /// Prevents wall clipping, if the cat hits a wall, this will move it back to within the boundaries of the game and make the cat create a new direction.
    /// </summary>
    /// <param name="Enter"></param> The wall collider.
	void OnTriggerEnter(Collider Enter) {
		if (Enter.GetComponent<Collider>().tag == "Wall") {    //If the wall has the tag wall.
			// Only Ghost_Cat toggles here, so each wall it enters switches it between chasing and
			// wandering. When it starts wandering, it draws from all eight directions, because the
			// follow path leaves numberArray full.
			if (gameObject.name.Equals("Ghost_Cat")) {    //If the cat is a ghost cat.
				if (following) {              //Added later, ghost is capable of entering walls and following the player.
					following = false;
				} else {
					following = true;
				}
			}
			// The flags were set by the last wander move. A following cat never sets them, so it
			// gets no push-back.
			startDirections = true;    //We change the directions since we hit a wall.
			// A diagonal sets two flags, so it is pushed back on both axes. The Boss name gets a
			// 0.5 push instead of 0.1.
			if (Left) {
				if (gameObject.name != "Boss") {
					transform.Translate (0.1f, 0, 0, Space.World);    //Move back into map.
				} else {
					transform.Translate(0.5f,0,0,Space.World);     //Move back into map since boss is bigger.
				}
				if (transform.eulerAngles.y != 0) {    //If the cat is turned around.
					transform.rotation = Quaternion.identity;  //If the cat is turned around, turn him back around.
				}
			}
			if (Right) {
				if (gameObject.name != "Boss") {
					transform.Translate (-0.1f, 0, 0, Space.World);     //Move back into map.
				} else {
					transform.Translate(-0.5f,0,0,Space.World);     //Move back into map since boss is bigger.
				}
				if (transform.eulerAngles.y == 0) {      //If the cat isn't turned around.
					transform.rotation = Quaternion.Euler(0,180,0);     //Turn the cat around so it's facing the right way.
				}
			}
			if (Down) {
				if (gameObject.name != "Boss") {
					transform.Translate (0, 0.1f, 0);     //Move back into map.
				} else {
					transform.Translate(0,0.5f,0);    //Move back into map since boss is bigger.
				}
			}
			if (Up) {
				if (gameObject.name != "Boss") {
					transform.Translate (0, -0.1f, 0);    //Move back into map.
				} else {
					transform.Translate(0,-0.5f,0);    //Move back into map since boss is bigger.
				}
			}
			// Clearing the flags means this push is applied once per wall contact, until the next
			// move sets them again.
			Down = false;      //We reset the direction statements.
			Up = false;
			Right = false;
			Left = false;
		}
	}

    /// <summary>
    /// A stay function, which means that whenever it's in the cats collider, it will kill the player.
    /// </summary>
    /// <param name="Stay"></param> The collider for the player.
	void OnTriggerStay(Collider Stay){
		// A frozen cat pauses deathTimer without resetting it, so any time already built up still
		// counts after it thaws.
		if (Stay.GetComponent<Collider> ().name == "Horsey" && !frozen) {   //If the player has hit the cat collider.
			deathTimer += 1 * Time.deltaTime;      //We use this to prevent insta kill.
			// At 60 frames per second, this takes about 15 frames of continuous overlap.
			if (deathTimer >= 0.25f) {         //If the cat stays in contact with the player for longer than 0.25 seconds.
				Horsey_Script horseyScript = Stay.GetComponent<Collider>().gameObject.GetComponent<Horsey_Script> (); //We retrieve the horsey script object.
				// deathTimer keeps growing while the horse is immune. The kill then lands on the
				// first frame after immunity ends if contact continues.
				if (horseyScript.immunityTime <= 0f && !horseyScript.End && ! horseyScript.Dead) {      //If the player has no immunity time left and the player isn't in the process of ending the level. (So the game doesn't bug like that.)
					horseyScript.Dead = true;    //We call the function to call the penultimate death animation.
					deathTimer = 0f;    //We reset the death timer.
					horseyScript.Timer = 1f;   //We call the penultimate death animation.
					horseyScript.horseyDeaths++;    //We increase the death counter by 1.
					horseyScript.Moving = false;    //We stop the player from moving when touching the collider.
					horseyScript.GetComponent<SpriteRenderer>().sprite = horseyScript.standardHorsey;    //We change the sprite back to the sit down sprite.
				}
			}
		}
	}


    /// <summary>
    /// This is to reset the death timer if the player stops being in contact with the collider.
    /// </summary>
    /// <param name="Exit"></param> The collider object.
	void OnTriggerExit(Collider Exit){
		if (Exit.GetComponent<Collider> ().name == "Horsey") {    //If the player is touching this collider.
			// The timer resets only when the horse leaves this collider, so separate brief touches
			// never add up to a kill.
			deathTimer = 0f;     //Reset the timer, the datetimer functionality for the death didn't work, so looping an if statement.
		}
	}
}
