/*
 * Defines a component with no behaviour; its Start and Update hooks are empty.
 */
using UnityEngine;

public class NewMFTextTrigger : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
