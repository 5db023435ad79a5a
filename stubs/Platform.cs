/*
 * Stand-in for the Unity engine (UnityEngine): input, platform, assets, sound, sprites and the log.
 * Not the engine: a plain replacement. Keys are fed by the host (Engine.Hold); sounds and logs are
 * printed to Engine.Out.
 */
namespace UnityEngine
{
    public enum KeyCode { None, Space, A, D, E, S, W, X, Z, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Held(key.ToString());

        public static bool GetKeyDown(KeyCode key) => Engine.Down(key.ToString());

        // Horizontal from the left and right arrows or A and D, Vertical from up and down or W and S.
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A)
            : Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);

        static float Axis(KeyCode arrow, KeyCode letter) => GetKey(arrow) || GetKey(letter) ? 1f : 0f;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            Engine.Out.WriteLine("quit");
            Engine.HasQuit = true;
        }
    }

    public static class Resources
    {
        // Every asset is there: a blank one named by its path.
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine("log " + message);
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => Engine.Out.WriteLine("sound " + clip.name);
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
        public Material material = new Material();
    }

    public class Camera : Behaviour { }
}
