// The scenes as Unity would load them: each builder creates only the objects and field wiring
// that the scripts look up. Prefabs are ordinary objects under an inactive "Prefabs" holder.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        public static void Register()
        {
            // Clearing first lets Register run again without the build list growing.
            Engine.BuildList.Clear();
            Engine.BuildList.AddRange(new[] { "Splash", "court2", "court2", "Road" });
            // Each name maps to the builder that creates that scene's objects.
            Engine.RegisterScene("Splash", Splash);
            Engine.RegisterScene("Loading", Loading);
            Engine.RegisterScene("MainMenu_garnodex", MainMenu);
            Engine.RegisterScene("court2", Court);
            for (int chapter = 1; chapter <= 6; chapter++)
                for (int level = 1; level <= 3; level++)
                {
                    // Fresh copies on each pass give every lambda its own pair: Level_2_3 calls
                    // Level((2 - 1) * 3 + 3) = Level(6), and the numbers run 1 to 18.
                    int c = chapter, l = level;
                    Engine.RegisterScene("Level_" + c + "_" + l, () => Level((c - 1) * 3 + l));
                }
            Engine.RegisterScene("Endless", Endless);
            Engine.RegisterScene("Road", Road);
            Engine.RegisterScene("Login", Login);
            Engine.RegisterScene("Dock", Dock);
        }

        /// <summary>
        /// Null counts as no match; only the 18 registered names, Level_1_1 to Level_6_3, match, so
        /// Level_7_1 and Level_1_4 do not.
        /// </summary>
        public static bool IsLevel(string name) { return Regex.IsMatch(name ?? "", @"^Level_[1-6]_[1-3]$"); }

        // ---- helpers ----

        static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            // With no parent the object stays at the scene root; SetParent with false makes the
            // local position set next relative to the parent.
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
        {
            return Obj(name, parent, x, y, z).AddComponent<T>();
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            var t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        /// <summary>A blank placeholder sound.</summary>
        static AudioClip Clip(string name, float seconds = 1f)
        {
            // Mono, 44100 samples a second, not streamed: the 0.3 second clips from Sound have
            // 13230 samples.
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        static Transform Holder(string name)
        {
            var holder = new GameObject(name);
            // Children of an inactive holder are inactive in the hierarchy, so their scripts get
            // no Awake or Update while kept there.
            holder.SetActive(false);
            return holder.transform;
        }

        // ---- Splash and Loading ----

        static void Splash()
        {
            // Splash builds its own csIAP, as the main menu does.
            new GameObject("csIAP").AddComponent<csIAP>();
            var canvas = Obj("Canvas");
            var splash = canvas.AddComponent<Splash>();
            splash.logo = Add<Image>("Logo", canvas.transform);
        }

        static void Loading()
        {
            var loading = new GameObject("Loading").AddComponent<Loading>();
            loading.football = Obj("Football", null, 0, -1, 3).transform;
        }
    }
}
