// Stand-in for the GameDataEditor runtime (not its code): data file loading, typed lookups, saved changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace GameDataEditor
{
    // Base of the generated data classes. Building one loads its record and any saved changes.
    public abstract class IGDEData
    {
        public string _key;
        public string Key => _key;

        protected IGDEData(string key)
        {
            _key = key;
            if (GDEDataManager.Get(key, out var dict)) LoadFromDict(key, dict);
            else LoadFromSavedData(key);
        }

        public abstract Dictionary<string, object> SaveToDict();
        public abstract void UpdateCustomItems(bool rebuildKeyList);
        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string dataKey);

        public string SchemaName() => SchemaOf(GetType());
        public string SchemaName<T>() => SchemaOf(typeof(T));

        // GDEGame_PromotionData -> Game_Promotion
        static string SchemaOf(Type t) => t.Name.Substring(3, t.Name.Length - 7);
    }

    // The data file (Resources, JSON) maps each schema name to an object holding "_fields" (every field with
    // its default value) and the schema's records by key (each giving only the fields that differ).
    // Changed fields live in ModifiedData; Save keeps them in PlayerPrefs and Init applies them again.
    public static class GDEDataManager
    {
        const string SaveKey = "GDE_ModifiedData";
        static readonly Dictionary<string, List<string>> keysBySchema = new Dictionary<string, List<string>>();

        public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();
        public static Dictionary<string, Dictionary<string, object>> ModifiedData { get; private set; } = new Dictionary<string, Dictionary<string, object>>();

        public static bool Init(string filePath, bool encrypted = false)
        {
            var asset = Resources.Load<TextAsset>(filePath);
            if (asset == null || string.IsNullOrEmpty(asset.text)) return false;
            var data = new Dictionary<string, object>();
            keysBySchema.Clear();
            foreach (var schema in (Dictionary<string, object>)MiniJson.Deserialize(asset.text))
            {
                var items = (Dictionary<string, object>)schema.Value;
                var defaults = items.TryGetValue("_fields", out var f) ? (Dictionary<string, object>)f : new Dictionary<string, object>();
                var keys = keysBySchema[schema.Key] = new List<string>();
                foreach (var item in items.Where(i => i.Key != "_fields"))
                {
                    var record = new Dictionary<string, object>(defaults) { ["_gdeSchema"] = schema.Key };
                    record.Merge(true, (Dictionary<string, object>)item.Value);
                    data[item.Key] = record;
                    keys.Add(item.Key);
                }
            }
            DataDictionary = data;
            ModifiedData = new Dictionary<string, Dictionary<string, object>>();
            if (MiniJson.Deserialize(PlayerPrefs.GetString(SaveKey, "{}")) is Dictionary<string, object> saved)
                foreach (var kv in saved)
                    if (kv.Value is Dictionary<string, object> fields) ModifiedData[kv.Key] = fields;
            return true;
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            data = key != null && DataDictionary.TryGetValue(key, out var v) ? v as Dictionary<string, object> : null;
            return data != null;
        }

        public static bool GetAllDataBySchema(string schema, out Dictionary<string, object> data)
        {
            data = new Dictionary<string, object>();
            if (!keysBySchema.TryGetValue(schema, out var keys)) return false;
            foreach (var k in keys)
                if (DataDictionary.TryGetValue(k, out var v)) data[k] = v;
            return true;
        }

        // False for a schema the data file lacks; the list is never null.
        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            var known = keysBySchema.TryGetValue(schema, out var keys);
            dataKeys = known ? new List<string>(keys) : new List<string>();
            return known;
        }

        public static void RegisterItem(string schema, string key)
        {
            if (!keysBySchema.TryGetValue(schema, out var keys)) keysBySchema[schema] = keys = new List<string>();
            if (!keys.Contains(key)) keys.Add(key);
        }

        static bool TryGetSaved(string key, string field, out object value)
        {
            value = null;
            return ModifiedData.TryGetValue(key, out var fields) && fields != null && fields.TryGetValue(field, out value);
        }

        static void SetSaved(string key, string field, object value)
        {
            if (!ModifiedData.TryGetValue(key, out var fields) || fields == null) ModifiedData[key] = fields = new Dictionary<string, object>();
            fields[field] = value;
        }

        public static string GetString(string key, string field, string defaultVal) => TryGetSaved(key, field, out var v) ? GDEValue.ToStr(v) : defaultVal;
        public static int GetInt(string key, string field, int defaultVal) => TryGetSaved(key, field, out var v) ? GDEValue.ToInt(v) : defaultVal;
        public static float GetFloat(string key, string field, float defaultVal) => TryGetSaved(key, field, out var v) ? GDEValue.ToFloat(v) : defaultVal;
        public static bool GetBool(string key, string field, bool defaultVal) => TryGetSaved(key, field, out var v) ? GDEValue.ToBool(v) : defaultVal;
        public static Vector2 GetVector2(string key, string field, Vector2 defaultVal) => TryGetSaved(key, field, out var v) ? GDEValue.ToVector2(v) : defaultVal;
        public static List<string> GetStringList(string key, string field, List<string> defaultVal) => TryGetSaved(key, field, out var v) ? GDEValue.ToStringList(v) : defaultVal;

        public static void SetString(string key, string field, string value) => SetSaved(key, field, value);
        public static void SetInt(string key, string field, int value) => SetSaved(key, field, value);
        public static void SetFloat(string key, string field, float value) => SetSaved(key, field, value);
        public static void SetBool(string key, string field, bool value) => SetSaved(key, field, value);
        public static void SetVector2(string key, string field, Vector2 value) => SetSaved(key, field, GDEValue.FromVector2(value));
        public static void SetStringList(string key, string field, List<string> value) => SetSaved(key, field, value == null ? null : new List<string>(value));

        // Drops the saved change, so the field reads its value from the data file again.
        public static void ResetToDefault(string key, string field)
        {
            if (!ModifiedData.TryGetValue(key, out var fields)) return;
            fields?.Remove(field);
            if (fields == null || fields.Count == 0) ModifiedData.Remove(key);
        }

        public static void Save()
        {
            PlayerPrefs.SetString(SaveKey, MiniJson.Serialize(ModifiedData));
            PlayerPrefs.Save();
        }
    }

    // Converts the plain values of the data file and of saved changes (as MiniJson reads them, or as set in code).
    static class GDEValue
    {
        public static string ToStr(object v) => v as string ?? Convert.ToString(v, CultureInfo.InvariantCulture);
        public static int ToInt(object v) => Convert.ToInt32(v, CultureInfo.InvariantCulture);
        public static float ToFloat(object v) => Convert.ToSingle(v, CultureInfo.InvariantCulture);
        public static bool ToBool(object v) => Convert.ToBoolean(v, CultureInfo.InvariantCulture);
        public static Vector2 ToVector2(object v) =>
            v is Vector2 p ? p : v is IDictionary<string, object> d ? new Vector2(ToFloat(d["x"]), ToFloat(d["y"])) : default;
        public static Dictionary<string, object> FromVector2(Vector2 v) => new Dictionary<string, object> { ["x"] = v.x, ["y"] = v.y };
        public static List<string> ToStringList(object v) =>
            v is System.Collections.IEnumerable items && !(v is string) ? items.Cast<object>().Select(ToStr).ToList() : null;
    }

    // The dictionary and value helpers the generated data classes call.
    public static class GDEExtensionMethods
    {
        static bool TryGet<T>(Dictionary<string, object> dict, string key, Func<object, T> convert, out T value)
        {
            value = default;
            if (dict == null || key == null || !dict.TryGetValue(key, out var v) || v == null) return false;
            value = convert(v);
            return true;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value) => TryGet(dict, key, GDEValue.ToStr, out value);
        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value) => TryGet(dict, key, GDEValue.ToInt, out value);
        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value) => TryGet(dict, key, GDEValue.ToFloat, out value);
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value) => TryGet(dict, key, GDEValue.ToBool, out value);
        public static bool TryGetVector2(this Dictionary<string, object> dict, string key, out Vector2 value) => TryGet(dict, key, GDEValue.ToVector2, out value);
        public static bool TryGetStringList(this Dictionary<string, object> dict, string key, out List<string> value) => TryGet(dict, key, GDEValue.ToStringList, out value);

        // Builds the data object for an item: the entry under key is either the item's record (as in
        // DataDictionary) or the key of another item (a custom field). False when no such item exists.
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData
        {
            value = default;
            if (dict == null || key == null || !dict.TryGetValue(key, out var v) || v == null) return false;
            var itemKey = v as string ?? key;
            if (!GDEDataManager.DataDictionary.ContainsKey(itemKey)) return false;
            value = (T)Activator.CreateInstance(typeof(T), itemKey);
            return true;
        }

        public static void Merge(this Dictionary<string, object> dict, bool overwriteExisting, Dictionary<string, object> other)
        {
            foreach (var kv in other)
                if (overwriteExisting || !dict.ContainsKey(kv.Key)) dict[kv.Key] = kv.Value;
        }

        public static Dictionary<string, object> ToGDEDict(this string value, string key) => new Dictionary<string, object> { [key] = value };
        public static Dictionary<string, object> ToGDEDict(this int value, string key) => new Dictionary<string, object> { [key] = value };
        public static Dictionary<string, object> ToGDEDict(this float value, string key) => new Dictionary<string, object> { [key] = value };
        public static Dictionary<string, object> ToGDEDict(this bool value, string key) => new Dictionary<string, object> { [key] = value };
        public static Dictionary<string, object> ToGDEDict(this Vector2 value, string key) => new Dictionary<string, object> { [key] = GDEValue.FromVector2(value) };
        public static Dictionary<string, object> ToGDEDict(this List<string> value, string key) => new Dictionary<string, object> { [key] = value };
    }
}
