/*
 * While a collider tagged Player stays inside and Use is held, the referenced object is
 * deactivated.
 */
using ControlFreak2;
using UnityEngine;

public class NewTrigger2 : MonoBehaviour {

	public GameObject ObjTrigger;

	void OnTriggerStay (Collider other) {
		if ( CF2Input.GetButton("Use") && other.GetComponent<Collider>().tag == "Player"){
			ObjTrigger.SetActive(false);
		}
	}
}
