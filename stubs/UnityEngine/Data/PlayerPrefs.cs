// Stand-in for the game engine (UnityEngine): PlayerPrefs, kept in the JSON file PlayerPrefs.json in
// Application.persistentDataPath as {"int":{key:n},"float":{key:x},"string":{key:s}}. The file is
// read on first use (again when the folder or the file changes) and written on every change.
// A key holds one value of one type: getting it as another type gives the default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string folder;
        static DateTime stamp;
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(folder, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Store
        {
            get
            {
                string dir = Application.persistentDataPath;
                if (values == null || dir != folder || File.GetLastWriteTimeUtc(Path.Combine(dir, "PlayerPrefs.json")) != stamp)
                {
                    folder = dir;
                    values = Read(FilePath);
                    stamp = File.GetLastWriteTimeUtc(FilePath);
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Store.Remove(key)) Write();
        }

        public static void DeleteAll()
        {
            Store.Clear();
            Write();
        }

        public static void Save() { Write(); }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Store.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        static void Set(string key, object value)
        {
            Store[key] = value;
            Write();
        }

        static Dictionary<string, object> Read(string path)
        {
            var read = new Dictionary<string, object>();
            if (!File.Exists(path)) return read;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                    foreach (JsonProperty section in doc.RootElement.EnumerateObject())
                        foreach (JsonProperty p in section.Value.EnumerateObject())
                        {
                            if (section.Name == "int") read[p.Name] = p.Value.GetInt32();
                            else if (section.Name == "float") read[p.Name] = p.Value.GetSingle();
                            else if (section.Name == "string") read[p.Name] = p.Value.GetString();
                        }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
            {
                Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return read;
        }

        static void Write()
        {
            Directory.CreateDirectory(folder);
            string path = FilePath, temp = path + ".tmp";
            using (var stream = File.Create(temp))
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartObject();
                WriteSection<int>(w, "int", (k, v) => w.WriteNumber(k, v));
                WriteSection<float>(w, "float", (k, v) => w.WriteNumber(k, v));
                WriteSection<string>(w, "string", (k, v) => w.WriteString(k, v));
                w.WriteEndObject();
            }
            File.Move(temp, path, true);
            stamp = File.GetLastWriteTimeUtc(path);
        }

        static void WriteSection<T>(Utf8JsonWriter w, string name, Action<string, T> write)
        {
            w.WriteStartObject(name);
            foreach (var pair in values)
                if (pair.Value is T) write(pair.Key, (T)pair.Value);
            w.WriteEndObject();
        }
    }
}
