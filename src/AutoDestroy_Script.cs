/*
 * Destroys any green apple that enters this object's trigger.
 */
using UnityEngine;

public class AutoDestroy_Script : MonoBehaviour {

	void OnTriggerEnter(Collider Enter) {

		if (Enter.GetComponent<Collider>().name == "Green_Apple"){

		Destroy(Enter.gameObject);

		}

	}
}
