// Stand-in for the game engine (UnityEngine): TextAsset, a text or binary file loaded as an asset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes, string assetName) { data = bytes; name = assetName; }

        public string text { get { return Decode(data); } }
        public byte[] bytes { get { return data; } }

        public override string ToString() { return text; }

        // UTF-8 without its byte order mark, as the engine reads text.
        internal static string Decode(byte[] bytes)
        {
            string s = Encoding.UTF8.GetString(bytes);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }
    }
}
