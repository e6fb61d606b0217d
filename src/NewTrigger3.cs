/*
 * Any entering collider activates all three objects; the trigger is not destroyed, so each
 * re-entry activates them again.
 */
using UnityEngine;

public class NewTrigger3 : MonoBehaviour {

	public GameObject ObjTrigger;
	public GameObject ObjTrigger2;
	public GameObject ObjTrigger3;

	void OnTriggerEnter (Collider other) {
			ObjTrigger.SetActive(true);
			ObjTrigger2.SetActive(true);
			ObjTrigger3.SetActive(true);
    }
}
