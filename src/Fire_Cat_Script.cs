/*
 * Makes a cat die when it touches a gate named "HellsGateGO" and leaves a green apple in its
 * place. On contact it stops the gate looping and turns off both colliders and its wandering AI.
 * Each Update, Die fades the cat out over about a second, then clears the boss's catsAreOut flag
 * and destroys the cat. Meanwhile spawnApple creates one "Green_Apple" at the cat's position and
 * fades it in.
 */
using UnityEngine;

public class Fire_Cat_Script : MonoBehaviour {

    public GameObject greenApple;
    public GameObject boss;

    private float opacity = 1f;
    private GameObject gate;
    private ParticleSystem hellsGate;
    private bool dying = false;
    private bool spawningApple = false;
    private GameObject newApple;
    private float appleOpacity = 0f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Die();
	    spawnApple();
	}

    void OnTriggerEnter(Collider Enter) {
        if (Enter.GetComponent<Collider>().name.Equals("HellsGateGO")) {
            gate = Enter.gameObject;
            hellsGate = gate.GetComponent<ParticleSystem>();
            hellsGate.loop = false;
            dying = true;
            // After renaming and untagging, anything that matches the cat by its old name or tag
            // no longer finds it.
            gameObject.name = "HELPZ IM DYINGZ";

            gameObject.tag = "Untagged";

            Enemy_Wandering_Script ai = gameObject.GetComponent<Enemy_Wandering_Script>();
            ai.enabled = false;

            spawningApple = true;
            // With both colliders off, no further trigger events arrive, so this block runs only
            // once per cat.
            gate.GetComponent<Collider>().enabled = false;
            gameObject.GetComponent<Collider>().enabled = false;
        }
    }

    void Die() {
        if (dying) {
            opacity -= 1f * Time.deltaTime;
            gameObject.GetComponent<Renderer>().material.color = new Color(gameObject.GetComponent<Renderer>().material.color.r, gameObject.GetComponent<Renderer>().material.color.g, gameObject.GetComponent<Renderer>().material.color.b, opacity);
            // The boss flag is cleared before Destroy, while the cat still exists.
            if (opacity <= 0f) {
                Boss_Script boss_Script = boss.GetComponent<Boss_Script>();
                boss_Script.catsAreOut = false;
                Destroy(gameObject);
            }
        }
    }

    void spawnApple() {
        // The flag is cleared after the first instance, so each death makes a single apple.
        if (spawningApple && newApple == null) {
            newApple = Instantiate(greenApple, gameObject.transform.position, Quaternion.identity) as GameObject;
            newApple.name = "Green_Apple";
            spawningApple = false;
            // The fade starts from transparent when the apple appears; before that the counter
            // rises freely, and this reset discards that growth.
            appleOpacity = 0f;
        }

        if (newApple != null) {
            // The name is set again every frame for as long as this cat exists.
            newApple.gameObject.name = "Green_Apple";
            newApple.GetComponent<Renderer>().material.color = new Color(newApple.GetComponent<Renderer>().material.color.r, newApple.GetComponent<Renderer>().material.color.g, newApple.GetComponent<Renderer>().material.color.b, appleOpacity);
        }
        appleOpacity += 1f * Time.deltaTime;
        if (appleOpacity > 1f)
        {
            spawningApple = false;
        }
    }
}
