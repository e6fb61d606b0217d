/*
 * Hides its own object when loaded; OpenLink opens a fixed store page through the platform.
 */
using UnityEngine;
using UnityEngine.UI;
public class telnelialink : MonoBehaviour
{

    public void OpenLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    void Awake()
    {
        // Awake runs before any Start, so the object stays hidden until something reactivates it.
        this.gameObject.SetActive(false);
        Debug.Log("dev--隐藏更多游戏--Awake");

    }


}
