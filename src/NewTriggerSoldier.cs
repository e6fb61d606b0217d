/*
 * Holding Use while any collider overlaps this trigger hides the first object and shows the
 * second, with no tag check.
 */
using ControlFreak2;
using UnityEngine;

public class NewTriggerSoldier : MonoBehaviour
{

    public GameObject ObjTrigger;
    public GameObject ObjTrigger2;

    void OnTriggerStay(Collider other)
    {
        if (ControlFreak2.CF2Input.GetButton("Use"))
        {
            ObjTrigger.SetActive(false);
            ObjTrigger2.SetActive(true);
        }
    }
}
