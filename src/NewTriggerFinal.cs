/*
 * While any collider overlaps and Use is held, the first object is hidden and the other two are
 * shown.
 */
using ControlFreak2;
using UnityEngine;

public class NewTriggerFinal : MonoBehaviour {

	public GameObject ObjTrigger;
	public GameObject ObjTrigger1;
	public GameObject ObjTrigger2;

	void OnTriggerStay (Collider other) {
		if ( CF2Input.GetButton("Use") ){
			ObjTrigger.SetActive(false);
			ObjTrigger1.SetActive(true);
			ObjTrigger2.SetActive(true);
		}
	}
}
