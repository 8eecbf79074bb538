/*
 * Runs one cat boss each frame. It counts down the bullet and apple timers, spawns green apples
 * and homing bullets in a pattern chosen by level, and loses one health each time another script
 * sets takingDamage. When health reaches zero, it opens a rift and fades into it, then sets the
 * horse's End flag. The value -100 in health marks a boss that is defeated and fading, and it
 * gates most branches. A linked boss2 shares both hits and defeat, and levels 8 and 12 also drive
 * the tundra spawner and fire-boss cats.
 */
using UnityEngine;

public class Boss_Script : MonoBehaviour {

	//Golden apple
	public GameObject goldenApple;

	//Green apple
	public GameObject greenApple;

	//Holds the new green apple
	private GameObject newApple;

	//Holds the new green apple
	private GameObject newApple2;

	//Appleholder
	public GameObject appleSpawner;

	//Appleholder
	public GameObject appleSpawner2;

	//Let's you know what level you're on
	public int level = 2;

	//Cat that stalks you
	public GameObject cat;

	//Cat bullet
	public GameObject bullet;

	//Holds the new cat bullet
	private GameObject newBullet;	

	//Cool off time for bullets
	public float timer;

	//Timer for green apple
	public float appleTimer;

	//Health for the boss
	public float health;

	//Speed for the bullet
	public float bulletSpeed;

	//Rift that spawns after the boss is defeated
	public GameObject hellsGate;

	//Holds the rift
	private GameObject newGate;

	//Number we will use to lower alpha
	private float opacity;

	//So we can set the horsey in the script
	public GameObject horsey;

	//When the boss takes damage
	public bool takingDamage;

	//When this is equal to 0 or less, we can say takingDamage
	private float damageTimer;

	//Duration of damaged colour
	private float damageCounter = 1f;

	//So we can kill another boss
	public GameObject boss2;

	//Holds the spawner used by the tundra boss
	public GameObject etc;

	//For the fire spirit devil
	public bool catsAreOut;

	//True until the first green apple has spawned
	private bool starting = true;

	/// <summary>
	/// The huge step makes MoveTowards land exactly on the origin, so touching Bounds snaps the
	/// boss back to (0,0,0).
	/// </summary>
	void OnTriggerEnter(Collider Enter) {
		
		if (Enter.GetComponent<Collider>().name == "Bounds"){
			
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, 0), 100000f);

		}

	}

	// Use this for initialization
	void Start () {

		Horsey_Script horseyScript;
		
		// Registers this boss on the horse as bossKitty, so horsey must be assigned before Start.
		horseyScript = horsey.GetComponent<Horsey_Script>();

		horseyScript.bossKitty = gameObject;

		opacity = 0.001f;



	}
	
	// Update is called once per frame
	void Update () {

		// Runs before takingDamage is cleared later in this Update, so it still sees the hit and
		// the health from before the hit.
		boss8f();

		timer -= 1 * Time.deltaTime;

		// The apple countdown runs only while no apple exists, or before the first one, so a new
		// apple comes 5 s after the last one is gone. Level 3 also gets the extra decrement below,
		// so its 5 s timer empties in 2.5 s.
		if (newApple == null || starting == true){

		appleTimer -= 1 * Time.deltaTime;

		}

		if (level == 3){

			appleTimer -= 1 * Time.deltaTime;

		}

		damageTimer -= 1 * Time.deltaTime;

		// Level 3 apples spawn invisible and are redrawn at the growing opacity every frame until
		// the boss is beaten.
		if (newApple != null && level == 3 && health > 0){
			
			newApple.GetComponent<Renderer> ().material.color = new Color(1f, 1f, 1f, opacity);
			
		}

		if (newApple2 != null && level == 3 && health > 0){
			
			newApple2.GetComponent<Renderer> ().material.color = new Color(1f, 1f, 1f, opacity);
			
		}

		if (newApple != null && level == 2){

			newApple.transform.Translate(3 * Time.deltaTime, 0, 0);

		}

		if (newApple != null || newApple2 != null){

			if (level == 3){
				// Opacity rises by 1 per second while apples exist, so the apples are fully
				// visible about 1 s after spawning.
				if (health >= 0 && health != -100 && opacity < 1){
					
					opacity += 1 * Time.deltaTime;
				}

			}

		}		
		else if (newApple == null && newApple2 == null && level == 3 && opacity == 0){
				
			appleTimer = 5;
			
		}

		// Only one branch of this chain runs per frame, so bullets fire only on frames where no
		// apple spawns. Levels 3, 8 and 12 never drop an apple at the boss position. An apple
		// spawn also delays the next bullet by 0.5 s.
		if (appleTimer <= 0 && health > 0 && level != 3 && level != 8 && level != 12){

			newApple = Instantiate(greenApple, transform.position, Quaternion.identity)as GameObject;

			timer = 0.5f;

			appleTimer = 5;

			newApple.name = "Green_Apple";

			starting = false;

		}
		else if (appleTimer <= 0 && health > 0 && level == 3 && newApple == null && newApple2 == null){

			// Level 3 spawns a pair of apples, one at each spawner, and resets opacity to 0 so
			// both fade in together.
			newApple = Instantiate(greenApple, appleSpawner.transform.position, Quaternion.identity)as GameObject;

			newApple2 = Instantiate(greenApple, appleSpawner2.transform.position, Quaternion.identity)as GameObject;

			newApple.GetComponent<Renderer> ().material.color = new Color(1f, 1f, 1f, opacity);

			newApple2.GetComponent<Renderer> ().material.color = new Color(1f, 1f, 1f, opacity);

			newApple.name = "Green_Apple";
			
			newApple2.name = "Green_Apple";

			opacity = 0;

			appleTimer = 5;

			starting = false;
			
		}
		else if (timer <= 0 && health > 0 && level != 3){

			// Level 3 never fires bullets. On level 4, bullets start only once health is down to 3
			// or less.
			if (level != 4){

			newBullet = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
				
			// Fires one shot per second.
			timer = 1;

				Bullet_Script BulletScript;
				
				BulletScript = newBullet.GetComponent<Bullet_Script>();

				// The bullet chases the horse's transform, not a fixed point.
				BulletScript.target = horsey.transform;

				newBullet.name = "Bullet";

			}
			else if (level == 4 && health <= 3){

				newBullet = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
				
				timer = 1;
				
				Bullet_Script BulletScript;
				
				BulletScript = newBullet.GetComponent<Bullet_Script>();
				
				BulletScript.target = horsey.transform;

				newBullet.name = "Bullet";

			}
			else if (level == 8){
				
				newBullet = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
				
				timer = 0.2f;
				
				Bullet_Script BulletScript;
				
				BulletScript = newBullet.GetComponent<Bullet_Script>();
				
				BulletScript.target = horsey.transform;
				
				newBullet.name = "Bullet";

			}

		}

		// While a level 8 bullet still exists, the timer is pinned at 0.2, so the next shot comes
		// 0.2 s after that bullet is destroyed.
		if (level == 8 && newBullet != null){
			
			timer = 0.2f;

		}

		// Defeat runs once, because health is pinned to -100. The rift spawns a single time, the
		// fade starts from the boss's current alpha, and the collider becomes a trigger.
		if (health <= 0 && health != -100) {
			
			newGate = Instantiate(hellsGate, new Vector3 (0, 0, -1), Quaternion.identity)as GameObject;
			
			newGate.name = "Hells_Gate";
			
			health = -100;

			opacity = gameObject.GetComponent<Renderer> ().material.color.a;

			gameObject.GetComponent<Collider> ().isTrigger = true;
			
		}
		else if (health == -100){

			if (newApple != null){

			newApple.GetComponent<Renderer> ().material.color = new Color (0f, 0f, 0f, 0);

			}

			// Hands defeat and the same rift to the linked boss, so both fade into one gate.
			if (boss2 != null){

			Boss_Script boss2Script;

			boss2Script = boss2.GetComponent<Boss_Script> ();

			boss2Script.health = -100;

			boss2Script.newGate = newGate;

			}

			if (newApple2 != null){
				
				newApple2.GetComponent<Renderer> ().material.color = new Color (0f, 0f, 0f, 0);
				
			}
			
			gameObject.GetComponent<Renderer> ().material.color = new Color(1f, 1f, 1f, opacity);

			Enemy_Wandering_Script wanderingScript;

			wanderingScript = gameObject.GetComponent<Enemy_Wandering_Script>();

			// Requires an Enemy_Wandering_Script on this object. Its speed moves the boss toward
			// the rift, and disabling it stops the wandering movement.
			transform.position = Vector3.MoveTowards(transform.position, newGate.transform.position, wanderingScript.speed * Time.deltaTime);

			wanderingScript.enabled = false;


			// Starting from alpha 1, the fade takes about 1 s. After that, End is set on the horse
			// every frame.
			opacity -= 1 * Time.deltaTime;
			
			if (opacity <= 0){

			Horsey_Script horseyScript;
			
			horseyScript = horsey.GetComponent<Horsey_Script>();
				
			horseyScript.End = true;

			}

		}

		// Each flag turns the sprite red for damageCounter (1 s) through damageTimer and costs one
		// health, unless the boss is already defeated.
		if (takingDamage){

			boss12f();

			GetComponent<SpriteRenderer>().color = Color.red;

			damageTimer = damageCounter;

			takingDamage = false;

			if (health != -100){

				health--;

			}

			if (boss2 != null){
				
				Boss_Script boss2Script;
				
				boss2Script = boss2.GetComponent<Boss_Script>();
				
				// The hit is passed on only when the other boss has finished its red period.
				// Because this boss has just set its own damageTimer to 1, a boss2 that links back
				// cannot return the hit, so damage does not bounce between the two.
				if (boss2Script.damageTimer < 0){
					
					boss2Script.takingDamage = true;
				}


			}
		}

		if (damageTimer <= 0){

			GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);

		}

	}

	//Tundra
	private void boss8f(){

		// On level 8, each hit restarts the tundra spawner from zero, and the spawn cap grows as
		// health falls. Health 4 or more gives 5, health 3 gives 6, health 2 gives 7, and lower
		// health leaves the cap as it was.
		if (level == 8 && takingDamage == true){

			Tundra_Boss4_Script script;
			
			script = etc.GetComponent<Tundra_Boss4_Script>();

			script.startSpawning = true;

			script.spawnedAmount = 0;

			script.hellsGate.Play();

			script.hellsGate.loop = true;

			if (health >= 4){
			
			script.spawnCap = 5;

			}
			else if (health == 3){
				
				script.spawnCap = 6;
				
			}
			else if (health == 2){
				
				script.spawnCap = 7;
				
			}


		}

	}

	//Fire
	private void boss12f(){

		// Spawns a fire-boss cat on each hit, except when the health before the hit is 1, 0 or
		// -100.
		if (level == 12 && takingDamage == true && health != -100 && health != 0 && health != 1){

			FireBoss4_Script script;

			script = gameObject.GetComponent<FireBoss4_Script>();

			script.spawnCat();

		}

	}

}
