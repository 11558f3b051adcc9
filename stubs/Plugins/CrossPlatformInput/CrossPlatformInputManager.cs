// Stand-in for Unity Standard Assets' CrossPlatformInput: virtual axes that code sets and reads.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Registers the axis the first time it is set, as the mobile input does.
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static bool AxisExists(string name) { return axes.ContainsKey(name); }

        public static float GetAxisRaw(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }
    }
}
