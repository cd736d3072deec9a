// Stand-in for Unity Standard Assets' CrossPlatformInput: the on-screen stick hands on to Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}
