/*
 * While any collider stays inside and Use is held, the first object is shown and the second
 * hidden, with no tag check.
 */
using ControlFreak2;
using UnityEngine;

public class NewTrigger2a : MonoBehaviour {

	public GameObject ObjTrigger;
	public GameObject ObjTrigger2;

	void OnTriggerStay (Collider other) {
		if ( CF2Input.GetButton("Use") ){
			ObjTrigger.SetActive(true);
			ObjTrigger2.SetActive(false);
		}
	}
}
