/*
 * While any collider stays inside and Use is held, the first object is hidden and the other four
 * shown; OnTriggerStay repeats every physics step, but repeating leaves the same result.
 */
using ControlFreak2;
using UnityEngine;

public class NewTriggerExp : MonoBehaviour {

	public GameObject ObjTrigger;
	public GameObject ObjTrigger1;
	public GameObject ObjTrigger2;
	public GameObject ObjTrigger3;
	public GameObject ObjTrigger4;
	void OnTriggerStay (Collider other) {
		if ( CF2Input.GetButton("Use") ){
			ObjTrigger.SetActive(false);
			ObjTrigger1.SetActive(true);
			ObjTrigger2.SetActive(true);
			ObjTrigger3.SetActive(true);
			ObjTrigger4.SetActive(true);
		}
	}
}
