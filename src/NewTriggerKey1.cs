/*
 * Holding Use while any collider overlaps this trigger activates both referenced objects; nothing
 * is deactivated here.
 */
using ControlFreak2;
using UnityEngine;

public class NewTriggerKey1 : MonoBehaviour
{

    public GameObject ObjTrigger;
    public GameObject ObjTrigger1;

    void OnTriggerStay(Collider other)
    {
        if (ControlFreak2.CF2Input.GetButton("Use"))
        {
            ObjTrigger.SetActive(true);
            ObjTrigger1.SetActive(true);
        }
    }
}
