// Stand-in for the touch-controls package's input (CnControls.CnInputManager): the host sets the
// virtual stick and presses the virtual buttons; a press reads as down for the next frame only.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> presses = new Dictionary<string, int>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return presses.TryGetValue(buttonName, out int frame) && frame == Time.frameCount;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void PressButton(string buttonName)
        {
            presses[buttonName] = Time.frameCount + 1;
        }

        internal static void Reset()
        {
            axes.Clear();
            presses.Clear();
        }
    }
}
