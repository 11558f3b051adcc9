// Stand-in for the game engine (UnityEngine): JsonUtility, the engine's serializer written as JSON.
// Public and [SerializeField] fields, in declaration order (base class first), of [Serializable]
// classes and structs (the top-level object need not be marked): numbers, bool, string, enums (as
// int), nested serializable classes (a null one is written with default values), arrays and List<T>
// of those, the engine's math structs (their public fields). No properties, no dictionaries. A
// reference to an engine object is written {"instanceID":n} and skipped on read; keys missing from
// the JSON leave fields as they are. Floats are written round-trip, invariant, with ".0" when whole.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;
        internal static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly JsonDocumentOptions readOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var stream = new MemoryStream();
            var options = new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var w = new Utf8JsonWriter(stream, options)) WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            object obj = Create(type);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException("objectToOverwrite");
            if (string.IsNullOrEmpty(json)) return;
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json, readOptions); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                ReadFields(doc.RootElement, objectToOverwrite, null);
            }
        }

        // The serialized fields of a type: its class chain from the first class below the engine's
        // own object classes.
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out fields)) return fields;
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                {
                    if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly) break;
                    chain.Insert(0, t);
                }
                var list = new List<FieldInfo>();
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && IsSerializable(f.FieldType))
                            list.Add(f);
                fields = list.ToArray();
                fieldCache[type] = fields;
                return fields;
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            Type e = ElementType(t);
            if (e != null) return ElementType(e) == null && IsSerializable(e);
            return IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return t.IsSerializable && !(t.Namespace ?? "").StartsWith("System");
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static object Create(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (FieldInfo f in Fields(obj.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.FieldType, f.GetValue(obj), depth + 1);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, Type t, object value, int depth)
        {
            if (typeof(Object).IsAssignableFrom(t))
            {
                var o = value as Object;
                w.WriteStartObject();
                w.WriteNumber("instanceID", o != null ? o.GetInstanceID() : 0);
                w.WriteEndObject();
            }
            else if (t == typeof(string)) w.WriteStringValue((string)value ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)value);
            else if (t == typeof(float)) w.WriteRawValue(Number(((float)value).ToString("R", CultureInfo.InvariantCulture)), true);
            else if (t == typeof(double)) w.WriteRawValue(Number(((double)value).ToString("R", CultureInfo.InvariantCulture)), true);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)value);
            else if (t.IsPrimitive || t.IsEnum) w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            else if (ElementType(t) != null)
            {
                Type e = ElementType(t);
                w.WriteStartArray();
                if (value != null) foreach (object item in (IEnumerable)value) WriteValue(w, e, item, depth);
                w.WriteEndArray();
            }
            else WriteObject(w, value ?? Create(t), depth);
        }

        static string Number(string s)
        {
            foreach (char c in s) if (c == '.' || c == 'E' || c == 'N' || c == 'I') return s;
            return s + ".0";
        }

        static void ReadFields(JsonElement e, object target, Func<string, Type, object> resolve)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                JsonElement v;
                if (!e.TryGetProperty(f.Name, out v)) continue;
                object value = ReadValue(v, f.FieldType, f.GetValue(target), resolve);
                if (value != Skip) f.SetValue(target, value);
            }
        }

        // Converts one JSON value to type t (current: the value now held, filled in place for a
        // class). Engine object references are skipped unless resolve is given (prefab loading:
        // a string names the object). Gives Skip when the value does not fit.
        internal static object ReadValue(JsonElement v, Type t, object current, Func<string, Type, object> resolve)
        {
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (resolve == null) return Skip;
                if (v.ValueKind == JsonValueKind.Null) return null;
                return v.ValueKind == JsonValueKind.String ? resolve(v.GetString(), t) : Skip;
            }
            if (t == typeof(string))
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Number ? v.GetRawText() : Skip;
            if (t == typeof(bool))
            {
                if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) return v.GetBoolean();
                return v.ValueKind == JsonValueKind.Number ? (object)(v.GetDouble() != 0) : Skip;
            }
            if (t.IsPrimitive || t.IsEnum)
            {
                if (v.ValueKind != JsonValueKind.Number) return Skip;
                if (t == typeof(float)) return (float)v.GetDouble();
                if (t == typeof(double)) return v.GetDouble();
                long n;
                if (!v.TryGetInt64(out n)) n = (long)v.GetDouble();
                if (t.IsEnum) return Enum.ToObject(t, n);
                try { return Convert.ChangeType(n, t, CultureInfo.InvariantCulture); }
                catch (OverflowException) { return Skip; }
            }
            Type e = ElementType(t);
            if (e != null)
            {
                if (v.ValueKind != JsonValueKind.Array) return Skip;
                var items = new List<object>();
                foreach (JsonElement item in v.EnumerateArray())
                {
                    object x = ReadValue(item, e, null, resolve);
                    items.Add(x == Skip ? (e.IsValueType ? Activator.CreateInstance(e) : null) : x);
                }
                IList list = t.IsArray ? (IList)Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                    if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            if (!IsSerializableClass(t) || v.ValueKind != JsonValueKind.Object) return Skip;
            object target = current ?? Create(t);
            ReadFields(v, target, resolve);
            return target;
        }
    }
}
