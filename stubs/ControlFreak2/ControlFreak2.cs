// Stand-in for the ControlFreak2 input library: not the library, only the members that this
// project's scripts call. No device is read: the host holds and releases the virtual buttons and
// puts down the keys of the coming frame, then clears keysDown after it.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static readonly HashSet<string> heldButtons = new HashSet<string>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetButton(string buttonName) => heldButtons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode keyCode) => keysDown.Contains(keyCode);
    }

    public static class CFCursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class CFScreen
    {
        public static bool lockCursor { get; set; }
    }
}
