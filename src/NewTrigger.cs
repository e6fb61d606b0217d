/*
 * Any entering collider activates both referenced objects; the trigger then destroys itself, so it
 * fires once.
 */
using ControlFreak2;
using UnityEngine;

public class NewTrigger : MonoBehaviour {

	public GameObject ObjTrigger;
	public GameObject ObjTrigger2;

	void OnTriggerEnter (Collider other) {
			ObjTrigger.SetActive(true);
			ObjTrigger2.SetActive(true);
        Destroy(gameObject);

    }
}
