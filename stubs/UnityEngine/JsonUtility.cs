// Stand-in for UnityEngine.JsonUtility with Unity's rules: serialized fields only, arrays and List<T>, enums as numbers, nested [Serializable] types.
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        /// <summary>
        /// A top-level array or list comes out as a JSON array in this stub, whereas Unity gives an
        /// empty object for it.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : Write(obj, obj.GetType(), 0, true).ToString(prettyPrint ? Formatting.Indented : Formatting.None);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // There is no type check in this stub; Unity throws instead of creating MonoBehaviour
            // or ScriptableObject instances from JSON.
            var o = EngineLoop.New(type);
            Fill(Parse(json), o, type, 0);
            return o;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (!string.IsNullOrEmpty(json)) Fill(Parse(json), objectToOverwrite, objectToOverwrite.GetType(), 0);
        }

        static JObject Parse(string json)
        {
            try { return JObject.Parse(json); }
            catch (Exception e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        static bool Supported(Type t, bool inList = false) =>
            t == typeof(string) || t.IsPrimitive || t.IsEnum || typeof(Object).IsAssignableFrom(t) || EngineLoop.IsSerialType(t)
            || !inList && (t.IsArray && t.GetArrayRank() == 1 && Supported(t.GetElementType(), true) || EngineLoop.IsList(t) && Supported(t.GetGenericArguments()[0], true));

        static JToken Write(object v, Type t, int depth, bool root = false)
        {
            if (t == typeof(string)) return new JValue((string)v ?? "");
            if (t.IsEnum) return new JValue(Convert.ToInt64(v));
            if (t.IsPrimitive) return new JValue(v);
            if (!root && typeof(Object).IsAssignableFrom(t)) return new JObject { ["instanceID"] = v is Object o && o ? o.GetInstanceID() : 0 };
            if (t.IsArray || EngineLoop.IsList(t))
            {
                var a = new JArray();
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                if (v != null) foreach (var e in (IEnumerable)v) a.Add(Write(e, et, depth + 1));
                return a;
            }
            var jo = new JObject();
            if (depth > 10) return jo;
            v ??= EngineLoop.New(t);
            foreach (var f in EngineLoop.SerialFields(t))
                if (Supported(f.FieldType)) jo[f.Name] = Write(f.GetValue(v), f.FieldType, depth + 1);
            return jo;
        }

        static void Fill(JObject jo, object o, Type t, int depth)
        {
            foreach (var f in EngineLoop.SerialFields(t))
            {
                if (!Supported(f.FieldType) || !jo.TryGetValue(f.Name, out var j)) continue;
                try { f.SetValue(o, Read(j, f.FieldType, f.GetValue(o), depth + 1)); }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException) { }
            }
        }

        static object Read(JToken j, Type t, object cur, int depth)
        {
            if (t == typeof(string)) return j.Type == JTokenType.Null ? null : (string)j;
            if (t.IsEnum) return Enum.ToObject(t, (long)j);
            if (t.IsPrimitive) return j.ToObject(t);
            if (typeof(Object).IsAssignableFrom(t)) return cur;
            if (t.IsArray || EngineLoop.IsList(t))
            {
                if (!(j is JArray ja)) return cur;
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = t.IsArray ? Array.CreateInstance(et, ja.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < ja.Count; i++)
                {
                    var e = Read(ja[i], et, null, depth + 1);
                    if (t.IsArray) list[i] = e; else list.Add(e);
                }
                return list;
            }
            var o = cur ?? EngineLoop.New(t);
            if (j is JObject jo && depth <= 10) Fill(jo, o, t, depth);
            return o;
        }
    }
}
