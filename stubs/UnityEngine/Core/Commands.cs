// Stand-in for the device (UnityEngine player): typed commands, one a line, that wait, touch, tap,
// type, move bodies and look at the scene; after each, the player runs the frames it needs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Player
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // Reads commands until quit or the end of input.
        public static void RunCommands(TextReader input)
        {
            string line;
            while (!IsQuitting && (line = input.ReadLine()) != null)
            {
                try { Command(line); }
                catch (Exception e) { Console.Error.WriteLine("Command failed: " + line + ": " + e.Message); }
            }
        }

        public static void Command(string line)
        {
            line = line.Trim();
            int[] ends;
            string[] w = Words(line, out ends);
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            switch (w[0])
            {
                case "wait": RunSeconds(float.Parse(w[1], Inv)); break;
                case "frames": RunFrames(int.Parse(w[1], Inv)); break;
                case "tap": Report(UIInput.Tap(FindPath(Rest(line, w, ends, 0)))); RunFrames(1); break;
                case "type": Report(UIInput.Type(FindPath(w[1]), Rest(line, w, ends, 1))); RunFrames(1); break;
                case "touch": Touch(new Vector2(float.Parse(w[1], Inv), float.Parse(w[2], Inv))); break;
                case "drag":
                    Drag(new Vector2(float.Parse(w[1], Inv), float.Parse(w[2], Inv)), new Vector2(float.Parse(w[3], Inv), float.Parse(w[4], Inv)), w.Length > 5 ? float.Parse(w[5], Inv) : 0.5f);
                    break;
                case "touchobj":
                    GameObject target = FindPath(w[1]), cam = FindPath(w[2]);
                    if (target == null || cam == null) { Report("no such object"); break; }
                    Vector3 p = cam.GetComponent<Camera>().WorldToScreenPoint(target.transform.position);
                    Touch(new Vector2(p.x, p.y));
                    break;
                case "move":
                    GameObject body = FindPath(w[1]), goal = FindPath(w[2]);
                    Vector3? point = Point(w[2]) ?? (goal != null ? goal.transform.position : (Vector3?)null);
                    if (body == null || point == null) { Report("no such object"); break; }
                    Move(body.transform, point.Value, w.Length > 3 ? float.Parse(w[3], Inv) : 0f);
                    break;
                case "key": PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); RunFrames(1); break;
                case "show": Console.Out.Write(Show(w.Length > 1 ? Rest(line, w, ends, 0) : null)); break;
                case "quit": Quit(); break;
                default: Report("unknown command: " + w[0]); break;
            }
        }

        // The words of a command, split on spaces; a word in double quotes may hold spaces. ends: where
        // each word ends in the line.
        static string[] Words(string line, out int[] ends)
        {
            var words = new List<string>();
            var at = new List<int>();
            for (int i = 0, end; i < line.Length; i++)
            {
                if (line[i] == ' ') continue;
                if (line[i] == '"' && (end = line.IndexOf('"', i + 1)) > 0) words.Add(line.Substring(i + 1, end - i - 1));
                else
                {
                    end = line.IndexOf(' ', i);
                    if (end < 0) end = line.Length;
                    words.Add(line.Substring(i, end - i));
                }
                at.Add(i = end);
            }
            ends = at.ToArray();
            return words.ToArray();
        }

        // What follows word k: one word as it stands (unquoted), else the rest of the line as typed.
        static string Rest(string line, string[] w, int[] ends, int k)
        {
            return w.Length == k + 2 ? w[k + 1] : line.Substring(ends[k]).Trim();
        }

        // "X,Y,Z" as a point; null for anything else.
        static Vector3? Point(string s)
        {
            string[] c = s.Split(',');
            float x, y, z;
            if (c.Length == 3 && float.TryParse(c[0], NumberStyles.Float, Inv, out x) && float.TryParse(c[1], NumberStyles.Float, Inv, out y)
                && float.TryParse(c[2], NumberStyles.Float, Inv, out z)) return new Vector3(x, y, z);
            return null;
        }

        // What the engine's dynamics would do to carry a body to a point: equal steps over that many
        // seconds (at least one frame), a frame each, so that the contacts fire on the way. What the
        // joints hold to it hangs under it or under what follows it (its parts; the camera rig under
        // the vehicle's centre), and goes along. The body has the speed of its steps while it goes,
        // and none once it arrives.
        static void Move(Transform body, Vector3 to, float seconds)
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            int steps = Math.Max(1, (int)Math.Round(seconds * fps));
            Vector3 from = body.position;
            Rigidbody rb = body.GetComponent<Rigidbody>();
            for (int i = 1; i <= steps && !IsQuitting && body != null; i++)
            {
                if (rb != null) rb.velocity = (to - from) * fps / steps;
                body.position = Vector3.Lerp(from, to, (float)i / steps);
                RunFrames(1);
            }
            if (rb != null) rb.velocity = Vector3.zero;
        }

        static void Report(string refusal)
        {
            if (refusal != null) Console.Out.WriteLine("Refused: " + refusal);
        }

        // A finger down and up at a screen point; a press on no UI clears the selection, as the engine does.
        static void Touch(Vector2 pos)
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(null, null);
            SetPointer(true, pos);
            RunFrames(1);
            SetPointer(false, pos);
            RunFrames(1);
        }

        static void Drag(Vector2 from, Vector2 to, float seconds)
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            int steps = Math.Max(1, (int)(seconds * fps));
            SetPointer(true, from);
            RunFrames(1);
            for (int i = 1; i <= steps; i++)
            {
                SetPointer(true, Vector2.Lerp(from, to, (float)i / steps));
                RunFrames(1);
            }
            SetPointer(false, to);
            RunFrames(1);
        }

        // A hierarchy path from a scene root ("Canvas/Title/Start"), inactive objects included; a
        // segment "NAME#N" names the N-th object of that name there, counting from 1.
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Split('/');
            int n, roots = 0;
            string name = Segment(parts[0], out n);
            foreach (GameObject go in GameObject.s_All)
            {
                if (go.m_Template || go.m_Transform.m_Parent != null || go.name != name || (n > 0 && ++roots != n)) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    int k;
                    string child = Segment(parts[i], out k);
                    Transform found = null;
                    foreach (Transform c in t) if (c.name == child && --k <= 0) { found = c; break; }
                    t = found;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // "NAME#N": the name and N; a plain name: itself and 0.
        static string Segment(string segment, out int n)
        {
            int hash = segment.LastIndexOf('#');
            if (hash > 0 && int.TryParse(segment.Substring(hash + 1), NumberStyles.None, Inv, out n) && n > 0) return segment.Substring(0, hash);
            n = 0;
            return segment;
        }

        // The subtree at the path (every scene root when none): names, active flags, texts, fills, clips.
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            if (path != null)
            {
                GameObject go = FindPath(path);
                if (go == null) return "no such object: " + path + "\n";
                Show(go.transform, 0, sb);
            }
            else
                foreach (GameObject go in GameObject.s_All.ToArray())
                    if (!go.m_Template && go.m_Transform.m_Parent == null) Show(go.transform, 0, sb);
            return sb.ToString();
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            sb.Append(' ', depth * 2).Append(go.name).Append(go.activeSelf ? "" : " (inactive)");
            Text text = go.GetComponent<Text>();
            if (text != null) sb.Append(" text=\"").Append(text.text).Append('"');
            InputField field = go.GetComponent<InputField>();
            if (field != null) sb.Append(" input=\"").Append(field.text).Append('"');
            Image image = go.GetComponent<Image>();
            if (image != null && image.fillAmount < 1f) sb.Append(" fill=").Append(image.fillAmount.ToString("0.##", Inv));
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.clip != null) sb.Append(" clip=").Append(audio.clip.name).Append(audio.isPlaying ? " (playing)" : "");
            if (audio != null && audio.lastOneShot != null) sb.Append(" oneshot=").Append(audio.lastOneShot.name);
            foreach (Behaviour b in go.GetComponents<Behaviour>())
                if (!b.enabled) sb.Append(" [").Append(b.GetType().Name).Append(" off]");
            sb.Append('\n');
            foreach (Transform child in t) Show(child, depth + 1, sb);
        }
    }
}
