// Stand-in for Unity's engine (UnityEngine): sound, animation, cameras and the immediate-mode GUI.
// Nothing is played, animated or drawn; each keeps only the state the scripts read back.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public float pitch = 1;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>Nothing is rendered, so world and screen points are the same.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
        }
    }
}
