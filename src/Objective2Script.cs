/*
 * Counts pickups of objects tagged "Key" that the player aims at within 5 units and presses Use
 * on, shows a running tally, and announces completion once every tagged object found at load has
 * been taken. Update casts the ray, reads input and sets flags, while OnGUI draws from those flags
 * and starts coroutines that clear them after a delay. Update, OnGUI and the coroutines all write
 * the once, keyCollected and once2 flags, so the order of those writes decides what gets counted
 * and shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;

public class Objective2Script : MonoBehaviour
{

	public Texture2D textureIcon;

	public GUIStyle keyFont;

	public GUIStyle fontToUse;

	public GameObject ObjTrigger;

	public GameObject Obj1Trigger;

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
		// The total is fixed at Awake. With no tagged objects it is 0, so the completion branch in
		// OnGUI is met from the first frame.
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
			GUI.Label(new Rect(Screen.width / 100, Screen.height / 10, Screen.width, Screen.height), "Collected " + this.collectedKeys + "/" + this.maxKeys + " Keycards", this.fontToUse);
			base.StartCoroutine(this.GUIcountdown());
		}
		if (this.collectedKeys == this.maxKeys && !this.keyCollected && !this.once2)
		{
			GUI.Label(new Rect(Screen.width / 100, Screen.height / -10, Screen.width, Screen.height), "All Keycards Collected. Go To The Labaratory.", this.fontToUse);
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
		// Turns the other trigger off; ObjTrigger is left active.
		this.Obj1Trigger.SetActive(false);
	}
}
