// Stand-in for the device (UnityEngine player): typed commands, one a line, that wait, touch, tap,
// type and look at the scene; after each, the player runs the frames it needs.
using System;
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
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            switch (w[0])
            {
                case "wait": RunSeconds(float.Parse(w[1], Inv)); break;
                case "frames": RunFrames(int.Parse(w[1], Inv)); break;
                case "tap": Report(UIInput.Tap(FindPath(line.Trim().Substring(3).Trim()))); RunFrames(1); break;
                case "type": Report(UIInput.Type(FindPath(w[1]), line.Trim().Substring(line.Trim().IndexOf(w[1]) + w[1].Length).Trim())); RunFrames(1); break;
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
                case "key": PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); RunFrames(1); break;
                case "show": Console.Out.Write(Show(w.Length > 1 ? line.Trim().Substring(4).Trim() : null)); break;
                case "quit": Quit(); break;
                default: Report("unknown command: " + w[0]); break;
            }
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

        // A hierarchy path from a scene root ("Canvas/Title/Start"), inactive objects included.
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject go in GameObject.s_All)
            {
                if (go.m_Template || go.m_Transform.m_Parent != null || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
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
            foreach (Behaviour b in go.GetComponents<Behaviour>())
                if (!b.enabled) sb.Append(" [").Append(b.GetType().Name).Append(" off]");
            sb.Append('\n');
            foreach (Transform child in t) Show(child, depth + 1, sb);
        }
    }
}
