// Stand-in for Control Freak 2 (ControlFreak2): a small working replacement written from its callers; reads the engine's keys.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKey(KeyCode key) { return Input.GetKey(key); }
        public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
    }
}
