/*
 * Runs the same aim-and-collect loop for "Key"-tagged objects, labelled as a keycard, and
 * activates three trigger objects 3 s after completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;

public class ObjectiveScript : MonoBehaviour
{

		public Texture2D textureIcon;

		public GUIStyle keyFont;

		public GUIStyle fontToUse;

		public GameObject ObjTrigger;
		
		public GameObject ObjTrigger1;
		
		public GameObject ObjTrigger2;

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
		// Counts only objects carrying the tag when Awake runs. Objects tagged later can still be
		// picked up and counted, but they do not raise the target.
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
			// Integer division runs before the conversion to float: 1920×1080 places a 96 px square icon
			// with its corner at (960, 540).
			GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2, Screen.width / 20, Screen.width / 20), this.textureIcon);
		}
		if (this.keyCollected)
		{
			// At 1920×1080 the tally rect starts at (19, 108) and is a full screen in size.
			GUI.Label(new Rect(Screen.width / 100, Screen.height / 10, Screen.width, Screen.height), "Collected " + this.collectedKeys + "/" + this.maxKeys + " Keycard", this.fontToUse);
			base.StartCoroutine(this.GUIcountdown());
		}
		// The completion message needs keyCollected to be false, so it waits until the last
		// pickup's tally label is cleared. Because once2 is never reset, the message appears only
		// once per component.
		if (this.collectedKeys == this.maxKeys && !this.keyCollected && !this.once2)
		{
			GUI.Label(new Rect(Screen.width / 100, Screen.height / -10, Screen.width, Screen.height), "Keycard Collected. Go To The Labaratory.", this.fontToUse);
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
		// This waits 3 s, the same span as GUIcountdown2, before setting all three triggers
		// active.
		yield return new WaitForSeconds(3f);
		this.ObjTrigger.SetActive(true);
		this.ObjTrigger1.SetActive(true);
		this.ObjTrigger2.SetActive(true);
	}
}
