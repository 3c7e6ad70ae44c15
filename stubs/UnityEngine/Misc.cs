// Stand-in for the rest of the Unity API the game's scripts call (plain own code): time, input,
// log, resources, audio, camera, GUI labels, the device's vibrator and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : Engine.FRAME * timeScale; } }

        public static float unscaledDeltaTime { get { return Engine.FRAME; } }
    }

    /// <summary>
    /// A press or release the host makes is seen in the next frame; one a frame.
    /// </summary>
    public static class Input
    {
        private static readonly Queue<bool> queued = new Queue<bool>();
        private static bool down;
        private static bool up;

        /// <summary>
        /// Buttons other than 0 always give false in this stub, unlike Unity, which reports each
        /// mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        internal static void push(bool press)
        {
            queued.Enqueue(press);
        }

        internal static void next()
        {
            down = up = false;
            if (queued.Count > 0)
            {
                if (queued.Dequeue())
                {
                    down = true;
                }
                else
                {
                    up = true;
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RunnerGame");
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, unlike Unity, where width and height give the current screen
        /// or window size in pixels.
        /// </summary>
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }
    }

    // The device's stand-in.
    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("vibrate");
        }
    }

    // A type only: there is no Java here.
    public class AndroidJavaClass
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Finds a file under Resources by its path without extension, else a prefab the host
    /// registered for that path.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Only .json files become TextAssets, and .wav and .png files give objects that carry a
        /// name and no data, unlike Unity, which loads the asset's contents and takes other file
        /// types as well.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".json"))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file + ".json") };
            }
            if (File.Exists(file + ".wav"))
            {
                return new AudioClip { name = name };
            }
            if (File.Exists(file + ".png"))
            {
                return new Sprite { name = name };
            }
            return Engine.resources.TryGetValue(path, out GameObject go) ? go : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object obj = Load(path);
            return systemTypeInstance.IsInstanceOfType(obj) ? obj : null;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("music: " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("music stopped");
        }

        /// <summary>
        /// Nothing plays and the position is ignored here, while Unity plays the clip from a
        /// temporary object placed at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("sound: " + clip.name);
        }
    }

    public class Camera : Behaviour
    {
        // The active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.all<Camera>())
                {
                    if (c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // The labels drawn in the last frame, for the host to show.
        public static readonly List<string> labels = new List<string>();

        /// <summary>
        /// Position and style are ignored and only the text is kept, unlike Unity, which draws the
        /// label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(text);
        }
    }

    public static class JsonUtility
    {
        // Public fields only, as Unity's serializer reads and writes them.
        internal static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return base.GetSerializableMembers(objectType).FindAll(m => m is FieldInfo);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the next frame.
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners)
                {
                    call();
                }
            }
        }
    }
}
