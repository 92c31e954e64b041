// Stand-in for Unity's engine (UnityEngine): input, as the host sets it for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>The fingers down this frame; empty when none is.</summary>
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static bool multiTouchEnabled;

        /// <summary>Keys pressed this frame; cleared at its end.</summary>
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>No keyboard or joystick here: every axis rests at 0.</summary>
        public static float GetAxis(string axisName)
        {
            return 0;
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum KeyCode
    {
        A = 97,
    }
}
