/*
 * Opens a fixed web page either by evaluating window.open in the hosting browser page or through
 * the externally linked openWindow plugin function.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Link2 : MonoBehaviour {

	[DllImport("__Internal")]
	private static extern void openWindow(string url);

   public void OpenLinkJS() {
        Application.ExternalEval("window.open(\"http://www.games.example/games/shooting.html\")");
    }
    public void OpenLinkJSPlugin() {
        openWindow("http://www.games.example/games/shooting.html");
    }

}
