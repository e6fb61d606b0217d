/*
 * Any collider entering hides the first object, shows the other two, then destroys this trigger so
 * it fires only once.
 */
using UnityEngine;

public class New2TriggerSoldier : MonoBehaviour {

	public GameObject ObjTrigger;
	public GameObject ObjTrigger2;
	public GameObject ObjTrigger3;

	void OnTriggerEnter (Collider other) {
		ObjTrigger.SetActive(false);
		ObjTrigger2.SetActive(true);
		ObjTrigger3.SetActive(true);

        Destroy(gameObject);

	}
}
