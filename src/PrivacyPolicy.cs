/*
 * Hides its own GameObject once loaded; OpenLink opens the privacy policy web address via Unity.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour {


    public void OpenLink()
    {
        Application.OpenURL("http://www.studio.example/apps-privacy-policy/");
    }

    void Awake () {

        this.gameObject.SetActive(false);
          Debug.Log("sasa--隐藏政策--Awake");
    }
	



}
