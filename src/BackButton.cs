/*
 * Loads the scene named by nextLevel, set in the Inspector, whenever BackButtonMenu is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour {

	public string nextLevel;

	public void BackButtonMenu () {
			    Debug.Log("sasa--BackButton--" + "BackButtonMenu");
		SceneManager.LoadScene (nextLevel);

	}
		
	}
