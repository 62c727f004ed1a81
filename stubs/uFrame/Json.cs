// Stand-in for uFrame.Json (a SimpleJSON-style tree, parser and writer) and uFrame's serializer interfaces (not uFrame's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace uFrame.Json
{
    public abstract class JSONNode
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public virtual JSONNode this[string key] => new JSONLazy();
        public virtual string Value => "";
        public virtual void Add(string key, JSONNode item) { }
        public string AsString => Value;
        public int AsInt => int.TryParse(Value, NumberStyles.Integer, Inv, out var v) ? v : 0;
        public float AsFloat => float.TryParse(Value, NumberStyles.Float, Inv, out var v) ? v : 0f;
        public bool AsBool => bool.TryParse(Value, out var v) ? v : !string.IsNullOrEmpty(Value);
        public Vector3 AsVector3
        {
            get
            {
                if (this is JSONClass) return new Vector3(this["x"].AsFloat, this["y"].AsFloat, this["z"].AsFloat);
                var p = (Value ?? "").Trim('(', ')', ' ').Split(',').Select(s => float.TryParse(s, NumberStyles.Float, Inv, out var f) ? f : 0f).Concat(new float[3]).ToArray();
                return new Vector3(p[0], p[1], p[2]);
            }
        }

        // As in SimpleJSON, a missing key reads as a node that equals null.
        public static bool operator ==(JSONNode a, object b) => b is null || b is JSONLazy ? a is null || a is JSONLazy : ReferenceEquals(a, b);
        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => this == obj;
        public override int GetHashCode() => base.GetHashCode();

        internal static string Quote(string s)
        {
            if (s == null) return "null";
            var sb = new StringBuilder("\"");
            foreach (var c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default: if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c); break;
                }
            return sb.Append('"').ToString();
        }
    }

    sealed class JSONLazy : JSONNode { public override string ToString() => ""; }

    public class JSONData : JSONNode
    {
        readonly string data;
        bool raw;
        public JSONData(string value) => data = value;
        public JSONData(int value) : this(value.ToString(CultureInfo.InvariantCulture)) => raw = true;
        public JSONData(float value) : this(value.ToString("R", CultureInfo.InvariantCulture)) => raw = true;
        public JSONData(bool value) : this(value ? "true" : "false") => raw = true;
        public JSONData(Vector3 value) : this(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", value.x, value.y, value.z)) { }
        internal static JSONData Raw(string token) => new JSONData(token) { raw = true };
        public override string Value => data;
        public override string ToString() => raw ? data : Quote(data);
    }

    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();
        public override JSONNode this[string key]
        {
            get { foreach (var kv in items) if (kv.Key == key) return kv.Value; return new JSONLazy(); }
        }
        public override void Add(string key, JSONNode item)
        {
            var i = items.FindIndex(kv => kv.Key == key);
            var entry = new KeyValuePair<string, JSONNode>(key, item);
            if (i >= 0) items[i] = entry; else items.Add(entry);
        }
        public override string ToString() => "{" + string.Join(",", items.Select(kv => Quote(kv.Key) + ":" + (kv.Value is null ? "null" : kv.Value.ToString()))) + "}";
    }

    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        readonly List<JSONNode> items = new List<JSONNode>();
        public override void Add(string key, JSONNode item) => items.Add(item);
        public IEnumerator<JSONNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => "[" + string.Join(",", items.Select(n => n is null ? "null" : n.ToString())) + "]";
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            int i = 0;
            var node = Read(text, ref i);
            Skip(text, ref i);
            if (i < text.Length) throw new FormatException("JSON Parse: unexpected '" + text[i] + "' at " + i);
            return node;
        }

        static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
        static char Next(string s, ref int i) { Skip(s, ref i); if (i >= s.Length) throw new FormatException("JSON Parse: unexpected end"); return s[i]; }

        static JSONNode Read(string s, ref int i)
        {
            var c = Next(s, ref i);
            if (c == '{' || c == '[')
            {
                JSONNode node = c == '{' ? new JSONClass() : new JSONArray();
                char close = c == '{' ? '}' : ']';
                i++;
                if (Next(s, ref i) == close) { i++; return node; }
                while (true)
                {
                    string key = null;
                    if (close == '}')
                    {
                        if (Next(s, ref i) != '"') throw new FormatException("JSON Parse: key expected at " + i);
                        key = ReadString(s, ref i);
                        if (Next(s, ref i) != ':') throw new FormatException("JSON Parse: ':' expected at " + i);
                        i++;
                    }
                    node.Add(key, Read(s, ref i));
                    var d = Next(s, ref i); i++;
                    if (d == close) return node;
                    if (d != ',') throw new FormatException("JSON Parse: ',' expected at " + (i - 1));
                }
            }
            if (c == '"') return new JSONData(ReadString(s, ref i));
            int start = i;
            while (i < s.Length && ",:}] \t\r\n".IndexOf(s[i]) < 0) i++;
            var token = s.Substring(start, i - start);
            return token == "null" ? new JSONData((string)null) : JSONData.Raw(token);
        }

        static string ReadString(string s, ref int i)
        {
            var sb = new StringBuilder();
            for (i++; i < s.Length; i++)
            {
                var c = s[i];
                if (c == '"') { i++; return sb.ToString(); }
                if (c != '\\') { sb.Append(c); continue; }
                c = s[++i];
                switch (c)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u': sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 4), 16)); i += 4; break;
                    default: sb.Append(c); break;
                }
            }
            throw new FormatException("JSON Parse: unterminated string");
        }
    }
}

namespace uFrame.Kernel.Serialization
{
    public interface IUFSerializable
    {
        string Identifier { get; set; }
        void Read(ISerializerStream stream);
        void Write(ISerializerStream stream);
    }

    public interface ISerializerStream
    {
        bool DeepSerialize { get; set; }
        void SerializeInt(string name, int value);
        int DeserializeInt(string name);
        void SerializeBool(string name, bool value);
        bool DeserializeBool(string name);
        void SerializeFloat(string name, float value);
        float DeserializeFloat(string name);
        void SerializeString(string name, string value);
        string DeserializeString(string name);
        void SerializeObject(string name, IUFSerializable value);
        T DeserializeObject<T>(string name) where T : IUFSerializable;
        void SerializeArray<T>(string name, IEnumerable<T> items) where T : IUFSerializable;
        IEnumerable<T> DeserializeObjectArray<T>(string name) where T : IUFSerializable;
    }
}
