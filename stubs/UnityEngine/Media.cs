// Stand-in for the Unity engine: art, sound, animation, GUI, resources, prefs and logging. Nothing
// is drawn or heard; each records what it was asked to play or draw, for the host to read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material own;

        public Material material => own ??= new Material();
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed { get; set; }
        public int plays { get; private set; }

        public void Play(bool withChildren) => plays++;
    }

    public class AudioSource : Behaviour
    {
        public readonly List<string> played = new List<string>();

        public AudioClip clip { get; set; }

        public void Play() => played.Add(clip?.name);

        public void PlayOneShot(AudioClip clip) => played.Add(clip?.name);
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public string playing { get; private set; }

        public void Play() => playing = clip?.name;

        public void Stop() => playing = null;

        public void CrossFade(string animation) => playing = animation;
    }

    public static class GUI
    {
        // What this frame's OnGUI drew.
        public static readonly List<(Rect, Texture)> drawn = new List<(Rect, Texture)>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
    }

    public static class Resources
    {
        // A sprite named after Resources/<path>.png beside the running program, if it is there.
        public static Object Load(string path, Type systemTypeInstance) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Sprite { name = Path.GetFileName(path) } : null;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Does nothing, whereas Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}
