// Stand-in for Unity Standard Assets' CrossPlatformInput: the on-screen stick component, of which
// src reads only the range (in screen units) that the stick may move from its start.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour
    {
        public int MovementRange = 100;
    }
}
