/*
 * Swaps the cat's sprite between sitting and running whenever a countdown reaches zero, which
 * makes the cat look like it is running.
 */
using UnityEngine;

public class Cat_Animation_Script : MonoBehaviour {
	public Sprite Cat;   //The sprite for the sit down cat, useful for basic enemies.
	public Sprite catRunning;    //The sprite for the run cat, useful for basic enemies.
	public float Timer;    //How long in between each switch of cat sprites.

    /// <summary>
    /// Timer functionality.
    /// </summary>
	void Update () {
		//This is a timer to switch the sprites of the cat back and forth.
		Timer -= 1.0f * Time.deltaTime;
		if (Timer <= 0) {
			if(GetComponent<SpriteRenderer>().sprite == Cat){
				GetComponent<SpriteRenderer>().sprite = catRunning;
			}else {
				GetComponent<SpriteRenderer>().sprite = Cat;
			}
			// The countdown always restarts at 0.1 seconds, so the Inspector value of Timer only
			// sets the delay before the first swap.
			Timer = 0.1f;
		}
	}
}
