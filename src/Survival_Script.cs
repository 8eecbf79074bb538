/*
 * Spawns a cat at the spawner's position on a countdown and fades each new cat in from
 * transparent. The first cat appears once timer's initial 5 seconds run out, and later cats every
 * 2 seconds. Only the latest cat is tracked in newCat.
 */
using UnityEngine;
using GoogleMobileAds.Api;                                                 //  Google_Mobile_Ads_Script libraries
using GoogleMobileAds.Common;

public class Survival_Script : MonoBehaviour {
    public GameObject catSpawner;
    public GameObject cat;
    private GameObject newCat;
    public float timer = 5;
    private float opacity = 1f;


    //// This block spawns cats  ////
    void Update(){
        timer -= 1 * Time.deltaTime;

        if(timer <= 0){
            newCat = Instantiate(cat, catSpawner.transform.position, Quaternion.identity) as GameObject;
            timer = 2f;
            newCat.gameObject.GetComponent<Renderer>().material.color = new Color(newCat.gameObject.GetComponent<Renderer>().material.color.r, newCat.gameObject.GetComponent<Renderer>().material.color.g, newCat.gameObject.GetComponent<Renderer>().material.color.b, 0f);         //  Prepares cat to be transparent
            opacity = 0f;

            Enemy_Wandering_Script enemyScript = newCat.GetComponent<Enemy_Wandering_Script>();
            enemyScript.startDirections = true;                            //  Starts cats movements
        }

        // opacity starts at 1, so no fade runs before the first spawn; after a spawn it climbs by
        // about one per second, so the fade takes roughly one second, within the 2-second gap.
        if(timer > 0 && newCat != null && opacity < 1f){
            newCat.gameObject.GetComponent<Renderer>().material.color = new Color(newCat.gameObject.GetComponent<Renderer>().material.color.r, newCat.gameObject.GetComponent<Renderer>().material.color.g, newCat.gameObject.GetComponent<Renderer>().material.color.b, opacity);
            opacity += 1 * Time.deltaTime;
        }
    }
}
