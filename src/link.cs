/*
 * Opens a fixed web page either by evaluating window.open in the hosting browser page or through
 * an openWindow function linked into the build.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Link : MonoBehaviour {

	[DllImport("__Internal")]
	private static extern void openWindow(string url);

   public void OpenLinkJS() {
        Application.ExternalEval("window.open(\"http://games.example/\")");
    }
    public void OpenLinkJSPlugin() {
        openWindow("http://games.example/");
    }

}
