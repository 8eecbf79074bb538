/*
 * Moves a spinning fireball along one world axis chosen by randomNumber and destroys it once
 * despawnTimer runs out. It kills Horsey only after 0.15 s of unbroken overlap, and only when
 * Horsey has no immunity left and is neither ended nor dead.
 */
using UnityEngine;

public class FireBall_Script : MonoBehaviour {

    public int randomNumber = 0;
    public float despawnTimer = 1.5f;
    private float speed = 8f;
    private float deathTimer = .15f;
    private bool gottenTimer = false;

	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        // The ball spins at 500 degrees per second. Translate works in world space, so the travel
        // direction stays put while the sprite turns.
        transform.Rotate(new Vector3(0f, 0f, 500f) * Time.deltaTime);

        // Counts down in seconds; at 60 fps the default 1.5 s lasts about 90 frames.
        despawnTimer -= 1f * Time.deltaTime;

        if (despawnTimer <= 0f) {
            Destroy(gameObject);
        }
        // 0 moves up, 1 right, 2 left and 3 down; any other value only spins in place until it
        // despawns.
        if (randomNumber == 0) {
            transform.Translate(new Vector3(0f, speed, 0f) * Time.deltaTime, Space.World);
        }
        else if (randomNumber == 1) {
            transform.Translate(new Vector3(speed, 0f, 0f) * Time.deltaTime, Space.World);
        }
        else if (randomNumber == 2) {
            transform.Translate(new Vector3(speed * -1, 0f, 0f) * Time.deltaTime, Space.World);
        }
        else if (randomNumber == 3) {
            transform.Translate(new Vector3(0f, speed * -1, 0f) * Time.deltaTime, Space.World);
        }
	}

    void OnTriggerStay(Collider Stay) {
        if (Stay.GetComponent<Collider>().name == "Horsey") {
            // Counts down only while Horsey stays inside, so a 0.15 s brush past does not kill.
            deathTimer -= 1f * Time.deltaTime;

            if (deathTimer <= 0f) {
                Horsey_Script horsey = Stay.GetComponent<Collider>().gameObject.GetComponent<Horsey_Script>();
                if (horsey.immunityTime <= 0f && (!horsey.End) && (!horsey.Dead)) {
                    horsey.Dead = true;
                    horsey.Timer = 1f;
                    horsey.horseyDeaths += 1;
                    horsey.Moving = false;
                    horsey.GetComponent<SpriteRenderer>().sprite = horsey.standardHorsey;
                    // Leaves the timer expired, so later frames of the same overlap check the kill
                    // conditions at once.
                    deathTimer = 0f;
                }
            }
        }
    }

    void OnTriggerExit(Collider Exit) {
        if (Exit.GetComponent<Collider>().name == "Horsey") {
            // Leaving the trigger restores the full grace period for the next contact.
            deathTimer = .15f;
        }
    }
}
