/*
 * Spawns a cat named "Follower" at catSpawner, fades it in, and places a hells gate at a random
 * corner. spawnCat does nothing until timer has run out, and a successful call sets it to 1 s.
 * Each call also drops a decorative gate at the origin with looping and its collider turned off.
 * It then sets startSpawning, so the next Update places a collidable gate named "HellsGateGO" at
 * one of four corners. Fire_Cat_Script looks for that name.
 */
using UnityEngine;

public class FireBoss4_Script : MonoBehaviour {

    public GameObject catSpawner;
    public GameObject cat;
    private float timer = 0f;
    private GameObject newCat;
    private float opacity = 1f;
    public ParticleSystem hellsGate;
    public ParticleSystem hellsGate2;
    private bool takingDamage = true;
    public bool startSpawning = false;
    public GameObject hellsGate2GO;
    private GameObject hellsGatenew;
    private bool noLooping = false;

	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        timer -= 1f * Time.deltaTime;

        if (newCat != null) {
            if (opacity < 1f) {
                // Alpha is written first and raised afterwards; from 0 at 1 per second, the
                // fade-in takes about one second.
                newCat.GetComponent<Renderer>().material.color = new Color(newCat.GetComponent<Renderer>().material.color.r, newCat.GetComponent<Renderer>().material.color.g, newCat.GetComponent<Renderer>().material.color.b, opacity);
                opacity += 1f * Time.deltaTime;
            }
        }
        if (startSpawning) {
            // Cleared at once, so each spawnCat call places exactly one corner gate.
            startSpawning = false;
            // The int overload leaves out the upper bound and yields 0 to 3, which matches the
            // four corners (±5, ±2).
            int i = Random.Range(0, 4);
            if (i == 0) {
                hellsGatenew = Instantiate(hellsGate2GO, new Vector3(-5f, 2f, 0), Quaternion.identity) as GameObject;
            }
            else if (i == 1)
            {
                hellsGatenew = Instantiate(hellsGate2GO, new Vector3(5f, 2f, 0), Quaternion.identity) as GameObject;
            }
            else if (i == 2)
            {
                hellsGatenew = Instantiate(hellsGate2GO, new Vector3(-5f, -2f, 0), Quaternion.identity) as GameObject;
            }
            else if (i == 3)
            {
                hellsGatenew = Instantiate(hellsGate2GO, new Vector3(5f, -2f, 0), Quaternion.identity) as GameObject;
            }
            else {
                print("Glitchy");
            }
            if (hellsGatenew != null) {
                hellsGatenew.name = "HellsGateGO";
            }
        }
	}

    public void spawnCat() {
        if (timer <= 0f) {
            // Replacing newCat stops the fade of any earlier cat that had not fully appeared.
            newCat = null;
            opacity = 0f;
            newCat = Instantiate(cat, catSpawner.transform.position, Quaternion.identity) as GameObject;
            newCat.name = "Follower";
            newCat.GetComponent<Renderer>().material.color = new Color(newCat.GetComponent<Renderer>().material.color.r, newCat.GetComponent<Renderer>().material.color.g, newCat.GetComponent<Renderer>().material.color.b, opacity);
            hellsGatenew = Instantiate(hellsGate2GO, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            // The origin gate plays once and cannot trigger a cat, because its collider is off and
            // its name differs from the name Fire_Cat_Script checks.
            hellsGatenew.GetComponent<ParticleSystem>().loop = false;
            hellsGatenew.GetComponent<Collider>().enabled = false;
            hellsGatenew.name = "Not Really Worth talking about";
            // The origin gate is left to itself, and the field is freed for the corner gate placed
            // next frame.
            hellsGatenew = null;
            startSpawning = true;
            timer = 1f;
        }
    }
}
