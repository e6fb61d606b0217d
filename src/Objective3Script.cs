/*
 * Runs the same aim-and-collect loop for "Key"-tagged objects, labelled as PDAs, and changes three
 * trigger objects on completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;

public class Objective3Script : MonoBehaviour
{

	public Texture2D textureIcon;

	public GUIStyle keyFont;

	public GUIStyle fontToUse;

	public GameObject ObjTrigger;

	public GameObject Obj2Trigger;
	public GameObject Obj3Trigger;

	private bool looking = false;

	private int collectedKeys;

	public AudioClip pickupSound;

	private GameObject[] keys;

	private int maxKeys;

	private bool keyCollected = false;

	private bool once = false;

	private bool once2 = false;

	private void Awake()
	{
		this.keys = GameObject.FindGameObjectsWithTag("Key");
		this.maxKeys = this.keys.Length;
	}

	private void Update()
	{
		RaycastHit raycastHit;
		if (Physics.Raycast(base.transform.position, base.transform.forward, out raycastHit, 5f))
		{
			if (raycastHit.transform.tag == "Key")
			{
				this.looking = true;
				if (CF2Input.GetButton("Use"))
				{
					AudioSource.PlayClipAtPoint(this.pickupSound, base.transform.position);
					this.keyCollected = true;
					UnityEngine.Object.Destroy(raycastHit.transform.gameObject);
					// once is cleared when OnGUI next starts GUIcountdown, so holding Use adds at
					// most one to the count per Update before the following OnGUI. The hit object
					// is then already destroyed by the next frame.
					if (!this.once)
					{
						this.once = true;
						this.collectedKeys++;
					}
				}
			}
			else
			{
				this.looking = false;
			}
		}
		else
		{
			this.looking = false;
		}
	}

	private void OnGUI()
	{
		if (this.looking)
		{
			// The icon's top-left corner sits at screen centre, as a width/20 square: 1920 wide
			// gives 96 px. Integer division runs before the conversion to float.
			GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2, Screen.width / 20, Screen.width / 20), this.textureIcon);
		}
		if (this.keyCollected)
		{
			GUI.Label(new Rect(Screen.width / 100, Screen.height / 10, Screen.width, Screen.height), "Collected " + this.collectedKeys + "/" + this.maxKeys + " PDAs", this.fontToUse);
			// OnGUI can run several times a frame and keeps running while the label shows, so many
			// GUIcountdown coroutines pile up. The earliest one hides the label about 3 s after
			// the pickup, and a pending one can hide a later pickup's label early.
			base.StartCoroutine(this.GUIcountdown());
		}
		if (this.collectedKeys == this.maxKeys && !this.keyCollected && !this.once2)
		{
			GUI.Label(new Rect(Screen.width / 100, Screen.height / -10, Screen.width, Screen.height), "All PDAs Collected. Get Out Of Here!", this.fontToUse);
			base.StartCoroutine(this.waitForObj());
			// Both coroutines restart on every OnGUI call until once2 turns true 3 s after the
			// first one, so several waitForObj copies run and each applies the same trigger
			// states.
			base.StartCoroutine(this.GUIcountdown2());
		}
	}

	private IEnumerator GUIcountdown()
	{
		this.once = false;
		yield return new WaitForSeconds(3f);
		this.keyCollected = false;
	}

	private IEnumerator GUIcountdown2()
	{
		yield return new WaitForSeconds(3f);
		this.once2 = true;
	}

	private IEnumerator waitForObj()
	{
		yield return new WaitForSeconds(1f);
		this.ObjTrigger.SetActive(true);
		this.Obj2Trigger.SetActive(true);
		this.Obj3Trigger.SetActive(false);
	}
}
