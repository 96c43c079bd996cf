// The engine stand-in's host side, not part of the engine's API: what the player loop and the
// device do for the start program and the tests (step frames, press the mouse, pause, quit,
// clear the scene, keep PlayerPrefs in a file).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        static string prefsFile;

        /// <summary>Where PlayerPrefs persist; setting it loads what the file holds. Null keeps them in memory.</summary>
        public static string PrefsFile
        {
            get { return prefsFile; }
            set { prefsFile = value; if (value != null) PlayerPrefs.Load(value); }
        }

        /// <summary>The scenes the scripts asked to load, in order.</summary>
        public static readonly List<string> ScenesAsked = new List<string>();

        /// <summary>Called with each scene asked for.</summary>
        public static event Action<string> SceneAsked;

        internal static void AskScene(string name)
        {
            ScenesAsked.Add(name);
            if (SceneAsked != null) SceneAsked(name);
            else Console.Error.WriteLine("scene asked: " + name);
        }

        /// <summary>An empty scene: no objects, in-memory prefs, no input, nothing recorded.</summary>
        public static void Reset()
        {
            Restart();
            prefsFile = null;
            PlayerPrefs.values.Clear();
            ScenesAsked.Clear();
            SceneAsked = null;
            Time.deltaTime = 0f;
            Application.internetReachability = Application.NetworkReachability.ReachableViaLocalAreaNetwork;
            Analytics.Analytics.events.Clear();
            AndroidInAppPurchaseManager.ResetStandIn();
            AndroidMessage.shown.Clear();
        }

        /// <summary>The app started again on the same device: the scene's objects, the input and the
        /// billing plug-in's listeners are gone; PlayerPrefs and the store's owned products are kept.</summary>
        public static void Restart()
        {
            Clear();
            Input.buttons = new bool[3];
            Input.mousePosition = Vector3.zero;
            AndroidInAppPurchaseManager.DropListeners();
        }

        /// <summary>A scene loaded again in the same app: the scene's objects are gone; all else stays.</summary>
        public static void Clear() { Scene.Clear(); }

        /// <summary>A GameObject kept out of the scene: no Awake, Start or Update until cloned.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>A new object placed under parent, keeping its local values.</summary>
        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParentKeepLocal(parent.transform);
            return go;
        }

        public static void Step(int frames, float deltaTime)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.deltaTime = deltaTime;
                Scene.Frame();
            }
        }

        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            Input.buttons[0] = true;
        }

        public static void Release() { Input.buttons[0] = false; }

        public static void Pause(bool paused) { Scene.Broadcast("OnApplicationPause", paused); }

        public static void Quit()
        {
            Scene.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
