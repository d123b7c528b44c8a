// Stand-in for Unity's engine: the built-in components, UI, event system and scene manager.
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    // The speaker's stand-in: prints each call with its clip and volume.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void PlayOneShot(AudioClip clip, float volume) => Print("PlayOneShot", clip, volume);
        public void Play() => Print("Play", clip, volume);
        public void Stop() => Print("Stop", clip, volume);
        public void Pause() => Print("Pause", clip, volume);
        public void UnPause() => Print("UnPause", clip, volume);

        static void Print(string call, AudioClip clip, float volume)
        {
            Player.Out.WriteLine($"[audio] {call} {clip?.name ?? "none"} {volume:0.00}");
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Player.Objects().FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class BoxCollider2D : Component
    {
        /// <summary>
        /// Only a size is kept: there is no offset, and the transform's scale is not applied,
        /// whereas Unity's BoxCollider2D has both.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Player.NextScene = sceneName;
    }
}
