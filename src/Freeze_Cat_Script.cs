using UnityEngine;

/// <summary>
/// First hit freezes a cat into a wall-tagged obstacle; a second hit after the immunity second
/// kills it and may drop a green apple.
/// </summary>
public class Freeze_Cat_Script : MonoBehaviour {

	// bool to tell if the cat has been frozen or not
	private bool freezing = true;

	private bool frozen;
	

	// General variables for Sprites
	public Sprite frozenCat;
	public bool hasApple;
	private bool dying;
	public GameObject boss;

	// Holds the green appleGO for respawning an apple
	public GameObject greenApple;
	public GameObject newApple;

	// Variables to heop with opacity changes when cat is killed or when respawning an apple
	private float immunityTime;
	float opacity = 1;
	private float appleOpacity ;
	private bool spawningApple;

	// Use this for initialization
	void Start () {
		// The one second of immunity at spawn stops a bullet from hitting the cat straight away.
		immunityTime = 1;
	}
	
	// Update is called once per frame
	void Update () {
		killCat();
		spawnApple();
		if (immunityTime > 0) {
			immunityTime -= 1 * Time.deltaTime;
		}
	}

	// On Trigger Enter to determin what hit the cat


	void OnTriggerEnter(Collider Enter){
			// If the cat is frozen and hits the bullet, the cat will die, the apple shoot from the cat and the cat sprite will be removed
		if (Enter.GetComponent<Collider>().name == "Bullet" && frozen && immunityTime <= 0) {
			Bullet_Script otherScript = Enter.GetComponent<Collider>().gameObject.GetComponent<Bullet_Script>();
			// Zeroing the bullet timer uses up the bullet on impact.
			otherScript.timer = 0;
			if (hasApple){
				newApple = Instantiate(greenApple,transform.position,Quaternion.identity) as GameObject;
				spawningApple = true;
				// Clearing hasApple ensures a cat drops at most one apple.
				hasApple = false;
			}
				// makes cat fade out and die
			dying = true;
			// Going back to a trigger means the fading cat no longer blocks movement.
			GetComponent<Collider>().isTrigger = true;
			gameObject.name = "ZOMG NOT A CAT NO MORE YOUZ DEAD!";
		}

			// If the cat is unfrozen and hit by the bullet, the cat will freeze and the bullet will break
		if(Enter.GetComponent<Collider>().name == "Bullet" && !frozen && immunityTime <= 0){
			frozen = true;
			freezeCat();
			Bullet_Script otherScript = Enter.GetComponent<Collider>().gameObject.GetComponent<Bullet_Script>();
			otherScript.timer = 0;
			// Restarting immunity stops the same or the next bullet from killing the cat in the
			// same moment it freezes.
			immunityTime = 1;
		}
	}

	  //Function to freeze the cat
	void freezeCat(){
		gameObject.GetComponent<SpriteRenderer>().sprite = frozenCat;
		Enemy_Wandering_Script wanderingScript = gameObject.GetComponent<Enemy_Wandering_Script>();
		wanderingScript.enabled = false;
		Cat_Animation_Script animationScript = gameObject.GetComponent<Cat_Animation_Script>();
		animationScript.enabled = false;
		GetComponent<Collider>().isTrigger = false;
		// The Wall tag and solid collider make the frozen cat act like an obstacle.
		gameObject.tag = "Wall";
		wanderingScript.frozen = true;
	}

	// Function to control the killing of cat
	void killCat(){
		if (dying) {
			GetComponent<Renderer>().material.color = new Vector4(1,1,1, opacity);
			// Opacity drops by one per second, so the cat fades out over about one second and is
			// then destroyed.
			opacity -= 1 * Time.deltaTime;
			if (opacity <= 0){
				Destroy(gameObject);
			}
		}
	}

	// Function to respawn the apple
	void spawnApple(){
		if (spawningApple) {
			if(newApple!= null){
				newApple.gameObject.name = "Green_Apple";
				newApple.GetComponent<Renderer>().material.color = new Vector4(1,1,1, appleOpacity);
			}
			// The apple fades in from transparent over about one second.
			appleOpacity += 1 * Time.deltaTime;
			if (appleOpacity > 1){
				spawningApple = false;
			}

		}
	}

}
