// Stand-in for Unity's platform and components: PlayerPrefs kept in PlayerPrefs.txt in the working
// folder, Application, Debug, audio that prints what it plays, text and sprite components, 2D bodies
// and colliders, and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> all => prefs ??= !File.Exists(file) ? new Dictionary<string, int>()
            : File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1]));
        static void save() => File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));

        public static int GetInt(string key, int defaultValue = 0) => all.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value)
        {
            all[key] = value;
            save();
        }
        public static void DeleteAll()
        {
            all.Clear();
            save();
        }
    }

    public enum SystemLanguage { Chinese, English }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(Environment.CurrentDirectory, "StreamingAssets");
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
        public static void OpenURL(string url) => Console.WriteLine("open url " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Plays nothing: prints the clip, and is playing until the clip's length has passed.
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        int until;
        public bool isPlaying => Engine.steps < until;
        public void Play()
        {
            until = Engine.steps + Engine.stepsFor(clip.length);
            Console.WriteLine("sound " + clip.name + " vol " + volume + " on " + name);
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    // Values only: nothing falls.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    // A unit box scaled by the object's localScale; Engine.Tick sends OnTriggerEnter2D when two begin to overlap.
    public class Collider2D : Behaviour
    {
        internal bool overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
            return Mathf.Abs(a.x - b.x) * 2 < Mathf.Abs(sa.x) + Mathf.Abs(sb.x) && Mathf.Abs(a.y - b.y) * 2 < Mathf.Abs(sa.y) + Mathf.Abs(sb.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    // Loads at the end of the step, with the builder that the host registered in Engine.scenes.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine("load scene " + sceneBuildIndex);
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
