/*
 * Spins a bullet and moves it toward its target each frame. Once its timer runs out, the bullet
 * becomes harmless, fades over about 1 s and destroys itself. The horse must stay inside the
 * trigger for 0.25 s without leaving before the bullet kills it, and leaving resets that grace
 * period.
 */
using UnityEngine;

public class Bullet_Script : MonoBehaviour {

	//When this is 0, it goes boom
	private float deathTimer = 0.25f;

	//Who is the bullet going to chase after
	public Transform target;

	//Speed that the bullet will go
	public float speed;

	//For the player
	public GameObject horsey;

	//Our timer to tell the bullet when to die
	public float timer = 2;

	//Number used to make the bullets fade
	private float opacity = 1;

	//If the bullet is harmless
	private bool harmless; 

	void Start(){

		SpriteRenderer s = GetComponent<SpriteRenderer>();
		
		s.sortingOrder = 1;

		harmless = false;

	}


	// Update is called once per frame
	void Update () {

		transform.Rotate(new Vector3(0, 0, 500) * 
		                 Time.deltaTime);

		// Only objects named Bullet, as Boss_Script names them at spawn, count down and fade.
		if (gameObject.name == "Bullet"){
			
			timer -= 1 * Time.deltaTime;
			
		}

		//Bullet updates its coordinates based on the target's

		if (target != null){

		transform.position = 
				Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

		}

		//When the timer runs out, fade the bullet away and destroy it
		if (timer <= 0){

		gameObject.GetComponent<Renderer> ().material.color = new Color(1, 1, 1, opacity);
			
		// A fading bullet can no longer kill the horse.
		harmless = true;

		opacity -= 1 * Time.deltaTime;

			if (opacity <= 0){

			Destroy (gameObject);

			}
		}
	
}

	void OnTriggerStay(Collider Stay){
		
		if (Stay.GetComponent<Collider>().name == "Horsey"){

			deathTimer -= 1 * Time.deltaTime;

			if (deathTimer <= 0){

			if (harmless == false){

			Horsey_Script horseyScript;

			horseyScript = horsey.GetComponent<Horsey_Script>();

				// Kills only a horse that is not immune, not already dead and not at the level's
				// end. The kill sets its death timer, counts the death, stops its movement and
				// resets its sprite.
				if (horseyScript.immunityTime <= 0 && horseyScript.End == false && horseyScript.Dead == false){
					horseyScript.Dead = true;
					
					horseyScript.Timer = 1;
			
					horseyScript.horseyDeaths += 1;

					horseyScript.Moving = false;

					horseyScript.GetComponent<SpriteRenderer>().sprite = horseyScript.standardHorsey;

					deathTimer = 0;

				}
			}
		}
	}
}

	void OnTriggerExit(Collider Exit){
		
		if (Exit.GetComponent<Collider>().name == "Horsey"){

			// Leaving the trigger restores the full 0.25 s grace period.
			deathTimer = 0.25f;

		}
		
	}
}
