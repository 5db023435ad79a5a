/*
 * Stand-in for Standard Assets' CrossPlatformInputManager (UnityStandardAssets.CrossPlatformInput):
 * the on-screen stick's axes and the on-screen buttons. Not the asset: a plain replacement; the host
 * sets the stick with SetAxis and holds buttons by name with Engine.Hold.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float v) ? v : 0f;

        public static bool GetButton(string name) => Engine.Held(name);

        public static bool GetButtonDown(string name) => Engine.Down(name);

        public static bool GetButtonUp(string name) => Engine.Up(name);
    }
}
