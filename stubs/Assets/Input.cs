// Stand-ins for the on-screen input assets: Standard Assets' CrossPlatformInputManager (buttons)
// and the joystick asset's CnInputManager (axes). The Set methods are what the on-screen
// controls (here: the host) call.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();

        public static bool GetButton(string name) { return held.Contains(name); }
        public static void SetButtonDown(string name) { held.Add(name); }
        public static void SetButtonUp(string name) { held.Remove(name); }
    }
}

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }
}
