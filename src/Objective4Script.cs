/*
 * Runs the same aim-and-collect loop for "Key"-tagged objects, labelled as teddy bears, and
 * activates three trigger objects on completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;

public class Objective4Script : MonoBehaviour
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
		// The array is only used for its length, so the objects collected later do not need to
		// stay in it.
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
			GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2, Screen.width / 20, Screen.width / 20), this.textureIcon);
		}
		if (this.keyCollected)
		{
			GUI.Label(new Rect(Screen.width / 100, Screen.height / 10, Screen.width, Screen.height), "Collected " + this.collectedKeys + "/" + this.maxKeys + " Teddy Bears", this.fontToUse);
			base.StartCoroutine(this.GUIcountdown());
		}
		if (this.collectedKeys == this.maxKeys && !this.keyCollected && !this.once2)
		{
			// Screen.height / -10 is negative, for example -108 at 1080 pixels high. The rect
			// therefore starts above the top edge, unlike the tally label, which is placed at
			// +height/10.
			GUI.Label(new Rect(Screen.width / 100, Screen.height / -10, Screen.width, Screen.height), "All Teddy Bears Collected. Now Find Your Son !!!", this.fontToUse);
			base.StartCoroutine(this.waitForObj());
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
		this.Obj3Trigger.SetActive(true);
	}
}
