// The host: registers the scenes and the build list, runs frames (50 a second), feeds the
// player's input and prints what changed on screen after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Drives a scripted run of the scenes without a display. The constructor resets the shared
    /// engine, input and random state. Start loads a scene, and Run feeds commands one line at a
    /// time. Each command advances some frames, and PrintChanges then compares a snapshot of every
    /// object's visible state with the previous one and prints only the difference.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Every Engine.Frame call here advances time by this step. Frames turns a duration in
        /// seconds into a whole number of these steps.
        /// </summary>
        public const float FrameTime = 0.02f;
        /// <summary>
        /// Receives the command echoes, the "[host]" messages and the screen differences. The
        /// constructor also routes Engine.Output here, indented two spaces.
        /// </summary>
        readonly TextWriter output;
        /// <summary>
        /// The last snapshot, keyed "label|property" (for example "Canvas/Text#2|text") and mapped
        /// to its printed value. PrintChanges compares the next snapshot against it and then
        /// replaces it. A scene load empties it.
        /// </summary>
        Dictionary<string, string> screen = new Dictionary<string, string>();
        /// <summary>
        /// The PlayerPrefs contents as of the last print. It is used to report prefs that were
        /// added, changed or deleted since then.
        /// </summary>
        IDictionary<string, string> prefs = new Dictionary<string, string>();
        /// <summary>
        /// The value of Engine.SceneLoads at the last print. A different value means a scene was
        /// loaded in between, so the screen comparison starts over.
        /// </summary>
        int shownLoads;
        /// <summary>
        /// Gives each live object one fixed label, so a "#2" object keeps its label even after the
        /// first object with that path is gone. It is cleared only on a scene load.
        /// </summary>
        readonly Dictionary<GameObject, string> keys = new Dictionary<GameObject, string>();
        /// <summary>
        /// Every label handed out since the last scene load. Key uses it to find the next free "#n"
        /// suffix.
        /// </summary>
        readonly HashSet<string> labels = new HashSet<string>();

        /// <summary>The head: the scene's camera object, turned by "look".</summary>
        public static Transform Head;

        /// <summary>
        /// The reset order matters. Shared static state from an earlier Host is cleared before the
        /// scenes are registered, so each Host starts from the same state.
        /// </summary>
        public Host(string prefsPath, TextWriter output)
        {
            this.output = output;
            Engine.Reset();
            OVRTouchpad.Reset();
            Oculus.Platform.IAPStandIn.Reset();
            // A fixed seed makes the UnityEngine.Random sequence repeat from run to run, so the
            // printed traces can be reproduced.
            UnityEngine.Random.InitState(1);
            // Runs start online. The "offline" command switches between this value and
            // NotReachable.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            PlayerPrefs.FilePath = prefsPath;
            StaticState.Relaunch();
            // Engine lines are indented, including the lines after any embedded newline, so they
            // nest under the "> command" echo.
            Engine.Output = line => output.WriteLine("  " + line.Replace("\n", "\n  "));
            Scenes.Register();
        }

        /// <summary>Loads the start scene (default: build index 0) and runs its first frame.</summary>
        public void Start(string scene)
        {
            // With no scene given, the first build-list entry is loaded.
            scene = scene ?? Engine.BuildList[0];
            // The prefs baseline is taken before loading, so the first print shows only the prefs
            // the scene itself changes, not everything already stored.
            prefs = PlayerPrefs.All;
            // A stage level is built over court2. So court2 is loaded first with false, and the
            // level follows with true. Any other scene is loaded alone with false.
            if (Scenes.IsLevel(scene)) Engine.Load("court2", false);
            Engine.Load(scene, Scenes.IsLevel(scene));
            // One frame lets the scene's start-up code run before the first screen is printed.
            Engine.Frame(FrameTime);
            PrintChanges();
        }

        /// <summary>
        /// Quitting is checked before each line is read. Blank lines are skipped silently. Lines
        /// starting with "#" are echoed but not run. A failing command prints its message as
        /// "[host]", and the script continues. Every command that runs, failed or not, is followed
        /// by a print of the changes.
        /// </summary>
        public void Run(TextReader commands)
        {
            string line;
            while ((line = commands.ReadLine()) != null && !Engine.QuitRequested)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                output.WriteLine("> " + line);
                if (line.StartsWith("#")) continue;
                try { Command(line); }
                catch (Exception e) { output.WriteLine("  [host] " + e.Message); }
                PrintChanges();
            }
        }

        public void Run(string commands) { Run(new StringReader(commands)); }

        /// <summary>
        /// The duration is rounded to a whole frame count, with a floor of one. For example, 0.5 s
        /// gives 25 frames and 0 s still gives 1 frame. The loop also stops early once a quit is
        /// requested.
        /// </summary>
        public static void Frames(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
        }

        /// <summary>By name (an active one first), or by the "name#2" label the trace gives a second object of that name.</summary>
        GameObject Named(string name)
        {
            // A label such as "Text#2" matches the stored label exactly or as its last path part,
            // so "ScorePanel/ScoreBoard/Text#2" is found by it. Unity's bool conversion on k.Key
            // drops destroyed objects. If no label matches, the plain name search below runs.
            if (name.Contains("#"))
            {
                var labelled = keys.FirstOrDefault(k => k.Key && (k.Value == name || k.Value.EndsWith("/" + name))).Key;
                if (labelled != null) return labelled;
            }
            var go = Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy)
                ?? Engine.Objects().FirstOrDefault(g => g.name == name);
            // Run catches this exception, so a wrong name prints "[host] no object named ..." and
            // the script goes on.
            if (go == null) throw new ArgumentException("no object named " + name);
            return go;
        }

        void Command(string line)
        {
            // The line splits into at most three parts: the command, the first argument, and the
            // rest, which "put" reads as parts[2]. Run never passes a blank line, so parts[0]
            // always exists.
            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "wait":
                    // The screen is shown each half second of the wait.
                    for (float left = Number(arg); left > 1e-4f && !Engine.QuitRequested; left -= 0.5f)
                    {
                        // The wait runs in half-second chunks. Take "wait 1.2": 25 frames then a
                        // timed print, 25 frames then a timed print, and a final 0.2 s (10 frames)
                        // with no print here. Run prints the last part. The 1e-4 margin absorbs
                        // float drift from the repeated subtraction.
                        Frames(Math.Min(left, 0.5f));
                        // The heading carries the time, to one decimal place. PrintChanges writes
                        // it only when something changed.
                        if (left > 0.5f + 1e-4f) PrintChanges("@" + F(Time.realtimeSinceStartup, "0.0") + "s");
                    }
                    break;
                case "look":
                    var target = Named(arg).transform;
                    // The head is turned to face the target's collider centre. The frame that
                    // follows lets gaze code see the new direction.
                    Head.rotation = Quaternion.LookRotation(Collider(target) - Head.position);
                    Frames(FrameTime);
                    break;
                case "tap":
                    // Both the touchpad tap and mouse button 0 are raised, so scripts listening to
                    // either one react.
                    OVRTouchpad.Raise(OVRTouchpad.TouchEvent.SingleTap);
                    Input.Click(0);
                    Frames(FrameTime);
                    break;
                case "swipe":
                    // The argument is a TouchEvent name, matched case-insensitively. An unknown
                    // name throws, and Run reports it.
                    OVRTouchpad.Raise((OVRTouchpad.TouchEvent)Enum.Parse(typeof(OVRTouchpad.TouchEvent), arg, true));
                    Frames(FrameTime);
                    break;
                case "back":
                    // Escape is held for the number of seconds in the argument, which must be
                    // present and numeric. It is then released, and one more frame runs after the
                    // release.
                    Input.Press(KeyCode.Escape);
                    Frames(Number(arg));
                    Input.Release(KeyCode.Escape);
                    Frames(FrameTime);
                    break;
                case "key":
                    // The key name is a KeyCode, matched case-insensitively. The key is held for
                    // exactly one frame.
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                    Input.Press(key);
                    Frames(FrameTime);
                    Input.Release(key);
                    break;
                case "axis":
                    // The axis name may hold a blank ("Mouse X"); the value is the last word.
                    int last = line.LastIndexOf(' ');
                    // For "axis Mouse X 0.5", the name runs from index 5, just past "axis ", up to
                    // the last blank and comes out as "Mouse X". The value is 0.5. No frame runs
                    // here.
                    Input.SetAxis(line.Substring(5, last - 5).Trim(), Number(line.Substring(last + 1)));
                    break;
                case "press":
                    // This calls the handlers directly on every component of the object that
                    // implements the interface, with empty event data, so no raycast is involved.
                    // "hover" and "leave" work the same way.
                    foreach (var h in Named(arg).GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
                    Frames(FrameTime);
                    break;
                case "hover":
                    foreach (var h in Named(arg).GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData());
                    Frames(FrameTime);
                    break;
                case "leave":
                    foreach (var h in Named(arg).GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData());
                    Frames(FrameTime);
                    break;
                case "put":
                    var a = Named(arg).transform;
                    // "put A B" moves A to B's collider centre, or to B's position when B has no
                    // collider.
                    a.position = Collider(Named(parts[2]).transform);
                    Frames(FrameTime);
                    break;
                case "scene":
                    // Start also takes a new prefs baseline. The scene load changes SceneLoads, so
                    // the next print starts a new screen.
                    Start(arg);
                    break;
                case "offline":
                    // Only "on" takes the game offline. Any other argument, or none, makes it
                    // reachable again.
                    Application.internetReachability = arg == "on" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "show":
                    var go = Named(arg);
                    // The object is shown with all its properties, including the transform,
                    // followed by its scripts' plain fields.
                    output.WriteLine("  " + GameObjectUtils.GetFullName(go) + ": " + Describe(go, true));
                    foreach (var field in Fields(go)) output.WriteLine("    " + field);
                    break;
                case "prefs":
                    foreach (var p in PlayerPrefs.All) output.WriteLine("  " + p.Key + " = " + p.Value);
                    break;
                default:
                    output.WriteLine("  [host] unknown command");
                    break;
            }
        }

        /// <summary>The centre of the object's collider (where gaze and balls aim), or its position.</summary>
        static Vector3 Collider(Transform t)
        {
            var c = t.GetComponent<Collider>();
            // The bounds centre is in world space, so it can be compared with Head.position and
            // assigned to a transform's position.
            return c != null ? c.bounds.center : t.position;
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same on every machine locale. An empty or
        /// malformed argument throws.
        /// </summary>
        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        // ---- the screen ----

        static string F(float f, string format) { return f.ToString(format, CultureInfo.InvariantCulture); }
        /// <summary>
        /// At most one decimal is shown and trailing zeros are dropped. For example, (1.24, 0, 3)
        /// prints as "(1.2, 0, 3)".
        /// </summary>
        static string V(Vector3 v) { return "(" + F(v.x, "0.#") + ", " + F(v.y, "0.#") + ", " + F(v.z, "0.#") + ")"; }

        static IEnumerable<KeyValuePair<string, string>> State(GameObject go, bool all)
        {
            // With all set to true, every listed property is yielded whatever its value. With
            // false, only values that differ from the plain one are yielded.
            if (all || !go.activeSelf) yield return Pair("active", go.activeSelf ? "on" : "off");
            // Each component matches at most one branch. MonoBehaviour scripts are excluded from
            // the final enabled check, so only built-in behaviours such as Camera show up under
            // their type name.
            foreach (var c in go.GetComponents<Component>())
            {
                // Newlines are escaped so the object's line stays a single printed line.
                if (c is Text text) yield return Pair("text", "\"" + text.text.Replace("\n", "\\n") + "\"");
                else if (c is TextMesh mesh) yield return Pair("text", "\"" + mesh.text + "\"");
                else if (c is Image image)
                {
                    // Keys such as "text" and "alpha" can be yielded by more than one component.
                    // In a Snapshot the later value overwrites the earlier one.
                    if (all || image.fillAmount != 1f) yield return Pair("fill", F(image.fillAmount, "0.00"));
                    if (all || !image.enabled) yield return Pair("image", image.enabled ? "on" : "off");
                    if (all || image.color.a != 1f) yield return Pair("tint", F(image.color.a, "0.00"));
                }
                else if (c is CanvasRenderer cr && (all || cr.GetAlpha() != 1f)) yield return Pair("alpha", F(cr.GetAlpha(), "0.00"));
                else if (c is SpriteRenderer sprite && (all || sprite.color.a != 1f)) yield return Pair("alpha", F(sprite.color.a, "0.00"));
                else if (c is CanvasGroup group && (all || group.alpha != 1f)) yield return Pair("group alpha", F(group.alpha, "0.00"));
                else if (c is Animator anim && (all || anim.state != "")) yield return Pair("anim", anim.state);
                else if (c is Behaviour b && !(c is MonoBehaviour) && (all || !b.enabled)) yield return Pair(c.GetType().Name, b.enabled ? "on" : "off");
            }
            if (all)
            {
                yield return Pair("pos", V(go.transform.localPosition));
                yield return Pair("scale", V(go.transform.localScale));
                // Euler angles are rounded first, so small float noise does not print as a change.
                yield return Pair("rot", V(Round(go.transform.localEulerAngles)));
            }
        }

        /// <summary>Whole degrees, 360 shown as 0.</summary>
        static Vector3 Round(Vector3 e)
        {
            // For example, 359.7 rounds to 360 and is printed as 0.
            return new Vector3(Mathf.Round(e.x) % 360, Mathf.Round(e.y) % 360, Mathf.Round(e.z) % 360);
        }

        /// <summary>The scripts' plain fields (numbers, flags, names), for "show".</summary>
        static IEnumerable<string> Fields(GameObject go)
        {
            // Each type from the script's own class up to MonoBehaviour is read with DeclaredOnly,
            // so each inherited private field appears once. Only primitives, enums and strings are
            // listed, and each is prefixed with the concrete script's type name.
            foreach (var mb in go.GetComponents<MonoBehaviour>())
                for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))
                            yield return mb.GetType().Name + "." + f.Name + "=" + f.GetValue(mb);
        }

        static KeyValuePair<string, string> Pair(string k, string v) { return new KeyValuePair<string, string>(k, v); }

        string Describe(GameObject go, bool all)
        {
            // The output looks like "active=on text="Go" pos=(0, 1, 2)".
            return string.Join(" ", State(go, all).Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>Each object keeps the label it was first shown under; a second of the same path gets "#2", and so on.</summary>
        string Key(GameObject go)
        {
            // A cached label is kept for the object's whole life, even if the object is later
            // renamed or moved.
            if (keys.TryGetValue(go, out var key)) return key;
            string path = GameObjectUtils.GetFullName(go);
            key = path;
            // The first object with a path gets the bare path, the second gets "path#2", and so
            // on. Labels are only freed on a scene load, so a later object on a destroyed object's
            // path also gets a suffix.
            for (int i = 2; !labels.Add(key); i++) key = path + "#" + i;
            return keys[go] = key;
        }

        Dictionary<string, string> Snapshot()
        {
            var shot = new Dictionary<string, string>();
            foreach (var go in Engine.Objects())
            {
                // Objects under a root whose name starts with "[" are left off the screen.
                if (go.transform.root.name.StartsWith("[")) continue;
                string key = Key(go);
                // The "|active" entry is written for every object. PrintChanges uses it to tell
                // which objects are new and which have disappeared.
                shot[key + "|active"] = go.activeSelf ? "on" : "off";
                foreach (var p in State(go, true)) shot[key + "|" + p.Key] = p.Value;
            }
            return shot;
        }

        /// <summary>Prints what changed since the last command; a new object shows only what is not plain.</summary>
        void PrintChanges(string heading = null)
        {
            // A new scene starts a new screen: what went with the old one is not listed.
            if (Engine.SceneLoads != shownLoads)
            {
                // After a scene load every object starts out as new, so only its non-plain values
                // print.
                screen = new Dictionary<string, string>();
                keys.Clear();
                labels.Clear();
            }
            shownLoads = Engine.SceneLoads;
            var now = Snapshot();
            var lines = new SortedDictionary<string, List<string>>(StringComparer.Ordinal);
            foreach (var p in now)
            {
                // Property names never contain '|', so the last '|' separates the label from the
                // property. For example, "A/B#2|text" splits into "A/B#2" and "text".
                string obj = p.Key.Substring(0, p.Key.LastIndexOf('|'));
                string prop = p.Key.Substring(obj.Length + 1);
                bool isNew = !screen.ContainsKey(obj + "|active");
                if (screen.TryGetValue(p.Key, out var old) && old == p.Value) continue;
                // A new object's transform is only printed for clones, since it is the runtime
                // copies whose placement matters.
                if (isNew && (prop == "pos" || prop == "scale" || prop == "rot") && !obj.Contains("(Clone)")) continue;
                if (isNew && !Interesting(prop, p.Value)) continue;
                // A new object's "active=off" is dropped when an ancestor is off or missing.
                if (isNew && prop == "active" && Hidden(now, obj)) continue;
                if (!lines.ContainsKey(obj)) lines[obj] = new List<string>();
                lines[obj].Add(prop + "=" + p.Value);
            }
            // The 7 is the length of "|active". A vanished object is printed as destroyed only
            // when it is top-level or its parent still exists. So when "A/B" and "A/B/C" both
            // vanish while "A" stays, only "A/B" is printed.
            foreach (var gone in screen.Keys.Where(k => k.EndsWith("|active") && !now.ContainsKey(k)).Select(k => k.Substring(0, k.Length - 7)))
                if (gone.LastIndexOf('/') < 0 || now.ContainsKey(gone.Substring(0, gone.LastIndexOf('/')) + "|active"))
                    lines[gone] = new List<string> { "destroyed" };
            if (heading != null && lines.Count > 0) output.WriteLine("  " + heading);
            // The lines come out in ordinal label order, which keeps the output order stable
            // between runs.
            foreach (var l in lines) output.WriteLine("  " + l.Key + ": " + string.Join(" ", l.Value));
            screen = now;
            var prefsNow = PlayerPrefs.All;
            foreach (var p in prefsNow)
                if (!prefs.TryGetValue(p.Key, out var old) || old != p.Value) output.WriteLine("  pref " + p.Key + " = " + p.Value);
            foreach (var k in prefs.Keys.Where(k => !prefsNow.ContainsKey(k))) output.WriteLine("  pref " + k + " deleted");
            prefs = prefsNow;
        }

        /// <summary>Under an inactive parent: the parent's line says it.</summary>
        static bool Hidden(Dictionary<string, string> shot, string obj)
        {
            int slash = obj.LastIndexOf('/');
            // The check climbs the path one slash at a time. A top-level object is never hidden.
            // An ancestor that is off or missing from the snapshot hides it.
            return slash > 0 && (!shot.TryGetValue(obj.Substring(0, slash) + "|active", out var a) || a == "off" || Hidden(shot, obj.Substring(0, slash)));
        }

        static bool Interesting(string prop, string value)
        {
            // These defaults decide what a new object prints. Component-type keys such as "Camera"
            // fall to the default case and print only when off. The pos, scale and rot keys pass
            // here, but PrintChanges has already kept them to clones.
            switch (prop)
            {
                case "active": return value == "off";
                case "text": return value != "\"\"";
                case "fill": case "alpha": case "group alpha": case "tint": return value != "1.00";
                case "image": return value == "off";
                case "anim": return value != "";
                case "pos": case "scale": case "rot": return true;
                default: return value == "off";
            }
        }
    }
}
