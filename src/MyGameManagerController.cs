using UnityEngine;

/// <summary>
/// The level's game manager, reachable as instance once it wakes. tutorialGameObj is the scene's
/// first-run tutorial panel, which PauseMenu shows and closes.
/// </summary>
public class MyGameManagerController : MonoBehaviour {

	public static MyGameManagerController instance;

	public GameObject tutorialGameObj;

	void Awake () {
		instance = this;
	}
}
