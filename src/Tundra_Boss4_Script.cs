/*
 * Spawns cats one second apart while startSpawning is true, fading each in from transparent, until
 * spawnedAmount reaches spawnCap. At that point it stops spawning and turns off looping on
 * hellsGate. The countdown runs even while startSpawning is false, so if spawning starts after
 * timer has already reached zero, the first cat spawns at once.
 */
using UnityEngine;
using GoogleMobileAds.Api;                                                 //  Google_Mobile_Ads_Script libraries
using GoogleMobileAds.Common;

public class Tundra_Boss4_Script : MonoBehaviour {
    public GameObject catSpawner;
    public GameObject cat;
    private GameObject newCat;
    public float timer = 5;
    private float opacity = 1f;
    public bool startSpawning;
    public int spawnedAmount;
    public int spawnCap;
    private int appleCat;
    public ParticleSystem hellsGate;


    void Start () {
	
	}
	
	void Update () {
        timer -= 1 * Time.deltaTime;

        if(startSpawning && timer <= 0){
            newCat = Instantiate(cat, catSpawner.transform.position, Quaternion.identity) as GameObject;
            timer = 1f;
            newCat.gameObject.GetComponent<Renderer>().material.color = new Color(newCat.gameObject.GetComponent<Renderer>().material.color.r, newCat.gameObject.GetComponent<Renderer>().material.color.g, newCat.gameObject.GetComponent<Renderer>().material.color.b, 0f);
            opacity = 0f;

            Enemy_Wandering_Script enemyScript = newCat.GetComponent<Enemy_Wandering_Script>();
            enemyScript.startDirections = true;

            // The check happens before the increment, so only the third cat (spawnedAmount 2) gets
            // hasApple set.
            if(spawnedAmount == 2){
                Freeze_Cat_Script freeCatsScript = newCat.GetComponent<Freeze_Cat_Script>();
                freeCatsScript.hasApple = true;
            }
            spawnedAmount++;
        }

        if(timer > 0 && newCat != null && opacity < 1f){
            newCat.gameObject.GetComponent<Renderer>().material.color = new Color(newCat.gameObject.GetComponent<Renderer>().material.color.r, newCat.gameObject.GetComponent<Renderer>().material.color.g, newCat.gameObject.GetComponent<Renderer>().material.color.b, opacity);
            opacity += 1 * Time.deltaTime;
        }

        // Checked every frame, so a spawnCap of 0 or less switches spawning off on the first
        // frame; with loop off, hellsGate stops repeating after its current cycle.
        if(spawnedAmount >= spawnCap){
            startSpawning = false;
            hellsGate.loop = false;
        }
	}
}
