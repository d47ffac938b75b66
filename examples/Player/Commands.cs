// The Player's typed commands, shared with the tests: each one sets the host's input state, runs frames and prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Every command goes through the same cycle: it stores a snapshot in before, drives the host,
    /// then Report compares a fresh snapshot against it. Start and Execute both overwrite before,
    /// so the snapshot must be taken before any input state changes.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Destination for reports, Show listings and unknown-command lines; Start also routes
        /// Host's own lines here.
        /// </summary>
        readonly TextWriter output;
        /// <summary>
        /// Holds each object's activeInHierarchy and text as they were at the start of the latest
        /// command; Report reads it.
        /// </summary>
        Dictionary<GameObject, (bool active, string text)> before = new();

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>Registers the scene builders and builds scene 0, as Unity does at start, then runs one frame.</summary>
        public void Start(int scene = 0)
        {
            // Set before the scene is built, so anything Host writes during BuildScene or the
            // first frame reaches the same writer as the reports.
            Host.SetOutput(line => output.WriteLine(line));
            Scenes.Register();
            Host.BuildScene(scene);
            // Taken after building but before the first frame, so the report lists what that frame
            // showed, hid or changed.
            before = Snapshot();
            Host.Frame();
            Report();
        }

        public void Execute(string line)
        {
            // Blank lines and lines starting with # are skipped entirely: no snapshot, no frame,
            // no report.
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            // Splits at the first space only, so "type Name some text" gives verb "type" and rest
            // "Name some text"; the verb is lower-cased, the rest keeps its case.
            string[] parts = line.Split(' ', 2);
            string verb = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
            // Taken before the switch so that every branch's changes are compared; show, quit and
            // unknown verbs return before Report.
            before = Snapshot();
            switch (verb)
            {
                case "click": Click(rest); Host.Frame(); break;
                case "type":
                {
                    string[] a = SplitName(rest);
                    Input(a[0]).HostType(a[1]);
                    Host.Frame();
                    break;
                }
                case "enter": Input(rest).HostEndEdit(); Host.Frame(); break;
                // The key is down during exactly one frame; its release is queued after that frame
                // and is seen only by the next frame that runs.
                case "key": { var k = KeyNames.Parse(rest); Host.Press(k); Host.Frame(); Host.Release(k); break; }
                case "hold": Hold(rest, true); Host.Frame(); break;
                case "release": Hold(rest, false); Host.Frame(); break;
                // cell and scroll run their own frame internally, so no extra Host.Frame is called
                // here.
                case "cell": Cell(rest); break;
                case "scroll": Scroll(rest); break;
                // Any argument other than exactly "on" turns the pointer-over-UI flag off.
                case "ui": Host.PointerOverUI = rest == "on"; Host.Frame(); break;
                case "frames": Host.Frames(int.Parse(rest)); break;
                // Invariant culture makes "0.5" parse the same on every machine.
                case "wait": Host.Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                // Prints the current state without running a frame or reporting changes.
                case "show": Show(rest); return;
                case "quit": Host.Quit(); return;
                // An unknown verb only prints a line; missing targets in the other commands throw
                // instead.
                default: output.WriteLine("? unknown command: " + verb); return;
            }
            Report();
        }

        /// <summary>The name may be quoted to hold spaces: "Soil Block" rest.</summary>
        static string[] SplitName(string s)
        {
            // A quoted name runs to the next quote: "\"Soil Block\" 12" gives ["Soil Block",
            // "12"], with the leading spaces of the rest trimmed.
            if (s.StartsWith("\""))
            {
                int end = s.IndexOf('"', 1);
                return new[] { s[1..end], s[(end + 1)..].TrimStart() };
            }
            // Unquoted names end at the first space; a name on its own gives an empty rest.
            string[] p = s.Split(' ', 2);
            return new[] { p[0], p.Length > 1 ? p[1] : "" };
        }
        /// <summary>
        /// Trims whitespace, then strips every leading and trailing quote character.
        /// </summary>
        static string Unquote(string s) => s.Trim().Trim('"');

        /// <summary>An active, interactable Button or Toggle with this name is clicked.</summary>
        public static void Click(string name)
        {
            name = Unquote(name);
            // Only objects active in the hierarchy are tried. For each one, Button is checked
            // first, then Toggle, then TMP_Dropdown, and the first usable control ends the search.
            foreach (var go in Named(name).Where(g => g.activeInHierarchy))
            {
                var b = go.GetComponent<Button>();
                if (b != null && b.isActiveAndEnabled && b.interactable) { b.onClick.Invoke(); return; }
                var t = go.GetComponent<Toggle>();
                // A toggle is clicked by flipping isOn.
                if (t != null && t.isActiveAndEnabled && t.interactable) { t.isOn = !t.isOn; return; }
                var d = go.GetComponent<TMP_Dropdown>();
                // A dropdown is clicked by opening its list.
                if (d != null && d.isActiveAndEnabled && d.interactable) { d.Show(); return; }
            }
            // Throws when nothing matches, so a script stops at a wrong or inactive name.
            throw new InvalidOperationException($"no active, interactable button or toggle named '{name}'");
        }

        /// <summary>Objects named NAME; "A/NAME" takes only those with an ancestor named A (one of many slots made from a prefab).</summary>
        static IEnumerable<GameObject> Named(string path)
        {
            string[] parts = path.Split('/');
            return Host.AllNamed(parts[^1]).Where(g =>
            {
                // Walks up the ancestors, matching the path's prefix names from nearest to
                // farthest; ancestors need not be direct parents. For "Old/Planner", i starts at
                // "Old" and becomes -1 once an ancestor with that name is met. A plain name gives
                // i = -1 at the start, so every object with that name matches.
                int i = parts.Length - 2;
                for (var t = g.transform.parent; t != null && i >= 0; t = t.parent) if (t.name == parts[i]) i--;
                return i < 0;
            });
        }

        public static TMP_InputField Input(string name)
        {
            name = Unquote(name);
            // Returns the first active object with that name that carries a TMP_InputField;
            // inactive ones are skipped.
            var f = Host.AllNamed(name).Where(g => g.activeInHierarchy).Select(g => g.GetComponent<TMP_InputField>()).FirstOrDefault(f => f != null);
            return f ?? throw new InvalidOperationException($"no active input field named '{name}'");
        }

        /// <summary>Pointer over world cell X,Y of the main camera, a button held for one frame.</summary>
        public static void Cell(string args)
        {
            // Arguments are "X Y [button]", with X and Y as world coordinates.
            string[] a = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var world = new Vector3(float.Parse(a[0], CultureInfo.InvariantCulture), float.Parse(a[1], CultureInfo.InvariantCulture));
            // "right" maps to 1 and "middle" to 2. "none" maps to -1, which only moves the
            // pointer. Anything else, or no third argument, maps to 0.
            int button = a.Length > 2 ? a[2] switch { "right" => 1, "middle" => 2, "none" => -1, _ => 0 } : 0;
            var cam = Camera.main ?? throw new InvalidOperationException("no main camera");
            // Projects the world point through the main camera, so the pointer lands on that cell
            // wherever the camera has moved.
            Host.MousePosition = cam.WorldToScreenPoint(world);
            // Pressed before the frame and released after it, so the button is down for exactly
            // that one frame.
            if (button >= 0) Host.PressMouse(button);
            Host.Frame();
            if (button >= 0) Host.ReleaseMouse(button);
        }

        /// <summary>A key, or a mouse button (mouse0..mouse2), pressed or released.</summary>
        static void Hold(string name, bool press)
        {
            var k = KeyNames.Parse(name);
            // The offset from Mouse0 picks out mouse buttons: Mouse1 gives b = 1 and goes to
            // PressMouse(1). Any key outside 0..2 goes to the keyboard calls.
            int b = k - KeyCode.Mouse0;
            if (b >= 0 && b <= 2) { if (press) Host.PressMouse(b); else Host.ReleaseMouse(b); }
            else if (press) Host.Press(k);
            else Host.Release(k);
        }

        /// <summary>The wheel turned by DY for one frame, with the input axis AXIS (if named) at 1 meanwhile.</summary>
        static void Scroll(string args)
        {
            // Arguments are "DY [axis]", for example "scroll -1 Zoom", which holds axis Zoom at 1
            // while the wheel delta is -1 for that frame.
            string[] a = args.Split(' ', 2);
            string axis = a.Length > 1 ? Unquote(a[1]) : null;
            if (axis != null) Host.Axes[axis] = 1;
            Host.ScrollDelta = new Vector2(0, float.Parse(a[0], CultureInfo.InvariantCulture));
            Host.Frame();
            // The axis is removed after the frame, so it reads 1 for exactly one frame.
            if (axis != null) Host.Axes.Remove(axis);
        }

        void Show(string name)
        {
            name = Unquote(name);
            var go = Host.Named(name) ?? throw new InvalidOperationException($"no object named '{name}'");
            output.WriteLine($"{name}: {(go.activeInHierarchy ? "active" : "inactive")}");
            // Includes inactive children and marks them "(hidden)"; empty texts are skipped, but
            // input fields are always listed, even when empty.
            foreach (var t in go.GetComponentsInChildren<TMP_Text>(true))
                if (t.text.Length > 0) output.WriteLine($"  {t.name}: {(t.gameObject.activeInHierarchy ? "" : "(hidden) ")}{t.text}");
            foreach (var f in go.GetComponentsInChildren<TMP_InputField>(true))
                output.WriteLine($"  {f.name} [field]: {f.text}");
        }

        /// <summary>
        /// Prefers a TMP_Text; otherwise uses an input field's text; returns null when the object
        /// has neither.
        /// </summary>
        static string TextOf(GameObject g)
        {
            var t = g.GetComponent<TMP_Text>();
            if (t != null) return t.text;
            var f = g.GetComponent<TMP_InputField>();
            return f?.text;
        }
        /// <summary>
        /// Keys every object Host lists by the object itself, recording whether it is active and
        /// its text.
        /// </summary>
        static Dictionary<GameObject, (bool, string)> Snapshot() =>
            Host.AllObjects.ToDictionary(g => g, g => (g.activeInHierarchy, TextOf(g)));

        /// <summary>Prints the objects that were shown or hidden, and the texts that changed.</summary>
        void Report()
        {
            var now = Snapshot();
            // Objects missing from a snapshot count as inactive in it, so a created object counts
            // as not active before and a destroyed one as not active now.
            bool Was(GameObject g) => g is not null && before.TryGetValue(g, out var o) && o.Item1;
            bool Is(GameObject g) => g is not null && now.TryGetValue(g, out var n) && n.Item1;
            static GameObject Parent(GameObject g) => g.transform.parent is { } p ? p.gameObject : null;
            var shown = new List<string>(); var hidden = new List<string>();
            // The union visits objects created or destroyed during the command; ordering by
            // instance id keeps the output stable from run to run.
            foreach (var g in before.Keys.Union(now.Keys).OrderBy(g => g.GetInstanceID()))
            {
                // Only the topmost object that changed is named: its children changed with it.
                if (Is(g) && !Was(g) && (Parent(g) is null || Was(Parent(g)))) shown.Add(g.name);
                // A destroyed object is absent from now and is marked "(destroyed)"; like shown
                // objects, it is named only when its parent is still active.
                if (Was(g) && !Is(g) && (Parent(g) is null || Is(Parent(g)))) hidden.Add(g.name + (now.ContainsKey(g) ? "" : " (destroyed)"));
                // Prints a text when the object is active now, the text is non-empty, and it is
                // new or differs from before; a text that became empty is not printed.
                if (Is(g) && now[g].Item2 is { Length: > 0 } text && (!before.TryGetValue(g, out var old) || old.Item2 != text)) output.WriteLine($"  {g.name}: {text}");
            }
            // These summary lines come after the per-object text lines.
            if (shown.Count > 0) output.WriteLine("  shown: " + string.Join(", ", shown));
            if (hidden.Count > 0) output.WriteLine("  hidden: " + string.Join(", ", hidden));
        }
    }
}
