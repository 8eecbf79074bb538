/*
 * Fades this object's material in from fully transparent over about one second, then disables the
 * component so Update stops running.
 */
using UnityEngine;

public class spawnerApple_Script : MonoBehaviour {
    private float opacity;


	// Use this for initialization
	void Start () {
        opacity = 0;
	}
	
	// Update is called once per frame
	void Update () {
        opacity += 1 * Time.deltaTime;

        // Only alpha changes; red, green and blue are copied from the current material color.
        gameObject.GetComponent<Renderer>().material.color = new Color(gameObject.GetComponent<Renderer>().material.color.r, gameObject.GetComponent<Renderer>().material.color.g, gameObject.GetComponent<Renderer>().material.color.b, opacity);

        if(opacity >= 1){
            enabled = false;
        }

	}
}
