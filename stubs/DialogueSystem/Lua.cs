// Stand-in for the Dialogue System's Lua layer (Lua, DialogueLua, QuestLog), handing Lua on to MoonSharp (not Pixel Crushers' code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        static Script env;
        public static Script Environment => env ??= CreateEnvironment();

        // UnityHost.Reset starts the Dialogue System afresh too.
        static Lua() => UnityEngine.UnityHost.OnReset += () =>
        {
            env = null;
            Localization.Language = string.Empty;
            PersistentDataManager.GetCustomSaveData = null;
            DialogueManager.Forget();
        };

        static Script CreateEnvironment()
        {
            var s = new Script(CoreModules.Preset_SoftSandbox);
            foreach (var t in new[] { "Actor", "Item", "Location", "Variable", "Conversation" }) s.Globals[t] = new Table(s);
            s.Globals["Quest"] = s.Globals["Item"];
            s.Globals["CurrentQuestState"] = (Func<string, string>)(q => QuestLog.StateToString(QuestLog.GetQuestState(q)));
            s.Globals["CurrentQuestEntryState"] = (Func<string, double, string>)((q, n) => QuestLog.StateToString(QuestLog.GetQuestEntryState(q, (int)n)));
            s.Globals["SetQuestState"] = (Action<string, string>)((q, st) => QuestLog.SetQuestState(q, QuestLog.StringToState(st)));
            s.Globals["SetQuestEntryState"] = (Action<string, double, string>)((q, n, st) => QuestLog.SetQuestEntryState(q, (int)n, QuestLog.StringToState(st)));
            return s;
        }

        public struct Result
        {
            public readonly DynValue Value;
            public Result(DynValue value) { Value = value == null ? DynValue.Nil : value.Type == DataType.Tuple ? (value.Tuple.Length > 0 ? value.Tuple[0] : DynValue.Nil) : value; }
            public bool HasReturnValue => Value.IsNotNil() && Value.Type != DataType.Void;
            public string AsString => Value.Type switch
            {
                DataType.String => Value.String,
                DataType.Number => Value.Number.ToString(CultureInfo.InvariantCulture),
                DataType.Boolean => Value.Boolean ? "true" : "false",
                DataType.Nil or DataType.Void => "nil",
                _ => Value.ToPrintString()
            };
            public bool AsBool => Value.Type == DataType.Boolean ? Value.Boolean : Value.Type == DataType.String && string.Equals(Value.String.Trim(), "true", StringComparison.OrdinalIgnoreCase);
            public float AsFloat => (float)AsDouble;
            public int AsInt => (int)AsDouble;
            double AsDouble => Value.Type == DataType.Number ? Value.Number
                : Value.Type == DataType.String && double.TryParse(Value.String, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
            public LuaTableWrapper AsTable => Value.Type == DataType.Table ? new LuaTableWrapper(Value.Table) : null;
            public override string ToString() => AsString;
        }

        public static readonly Result NoResult = new Result(DynValue.Nil);

        public static Result Run(string luaCode, bool debug = false, bool allowExceptions = false)
        {
            if (string.IsNullOrWhiteSpace(luaCode)) return NoResult;
            if (debug) UnityEngine.Debug.Log(string.Format("{0}: Lua({1})", DialogueDebug.Prefix, luaCode));
            try { return new Result(Environment.DoString(luaCode)); }
            catch (Exception e)
            {
                if (allowExceptions) throw;
                if (DialogueDebug.LogErrors)
                    UnityEngine.Debug.LogError(string.Format("{0}: Lua code '{1}' threw exception '{2}'", DialogueDebug.Prefix, luaCode, (e as InterpreterException)?.DecoratedMessage ?? e.Message));
                return NoResult;
            }
        }

        public static bool IsTrue(string luaCondition, bool debug = false, bool allowExceptions = false)
            => string.IsNullOrWhiteSpace(luaCondition) || Run("return " + luaCondition, debug, allowExceptions).AsBool;

        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            if (method == null)
            {
                if (DialogueDebug.LogWarnings) UnityEngine.Debug.LogWarning(string.Format("{0}: Can't register Lua function {1}: no method given", DialogueDebug.Prefix, functionName));
                return;
            }
            var ps = method.GetParameters();
            Environment.Globals[functionName] = DynValue.NewCallback((ctx, args) =>
            {
                var values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++) values[i] = FromLua(args.RawGet(i, true) ?? DynValue.Nil, ps[i].ParameterType, ps[i]);
                object ret;
                try { ret = method.Invoke(method.IsStatic ? null : target, values); }
                catch (TargetInvocationException e) { throw new ScriptRuntimeException(e.InnerException?.Message ?? e.Message); }
                return method.ReturnType == typeof(void) ? DynValue.Nil : ToLua(ret);
            }, functionName);
        }

        public static void UnregisterFunction(string functionName) => Environment.Globals[functionName] = DynValue.Nil;

        static object FromLua(DynValue v, Type t, ParameterInfo p)
        {
            if (v.IsNil()) return p.HasDefaultValue ? p.DefaultValue : t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.Type == DataType.Number ? v.Number.ToString(CultureInfo.InvariantCulture) : v.Type == DataType.Boolean ? (v.Boolean ? "true" : "false") : v.CastToString();
            if (t == typeof(bool)) return v.Type == DataType.String ? string.Equals(v.String, "true", StringComparison.OrdinalIgnoreCase) : v.CastToBool();
            if (t == typeof(object)) return ToObject(v);
            if (t.IsEnum) return Enum.Parse(t, v.CastToString(), true);
            return Convert.ChangeType(v.Type == DataType.String ? double.Parse(v.String, CultureInfo.InvariantCulture) : v.CastToNumber() ?? 0, t, CultureInfo.InvariantCulture);
        }

        internal static DynValue ToLua(object value) => value switch
        {
            null => DynValue.Nil,
            DynValue d => d,
            string s => DynValue.NewString(s),
            bool b => DynValue.NewBoolean(b),
            Enum e => DynValue.NewString(e.ToString()),
            char c => DynValue.NewString(c.ToString()),
            IConvertible c => DynValue.NewNumber(c.ToDouble(CultureInfo.InvariantCulture)),
            _ => DynValue.NewString(value.ToString())
        };

        internal static object ToObject(DynValue v) => v.Type switch
        {
            DataType.Nil or DataType.Void => null,
            DataType.Boolean => v.Boolean,
            DataType.Number => v.Number,
            DataType.String => v.String,
            DataType.Table => new LuaTableWrapper(v.Table),
            _ => v.ToPrintString()
        };

        internal static string ToLiteral(DynValue v) => v.Type switch
        {
            DataType.String => "\"" + v.String.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"",
            DataType.Number => v.Number.ToString("R", CultureInfo.InvariantCulture),
            DataType.Boolean => v.Boolean ? "true" : "false",
            _ => "nil"
        };
    }

    public class LuaTableWrapper
    {
        public readonly Table luaTable;
        public LuaTableWrapper(Table table) { luaTable = table; }
        public IEnumerable<string> Keys { get { foreach (var k in luaTable.Keys) yield return k.Type == DataType.Number ? k.Number.ToString(CultureInfo.InvariantCulture) : k.CastToString(); } }
        public object this[string key] => Lua.ToObject(luaTable.Get(key));
    }

    public static class SymbolExtensions
    {
        public static MethodInfo GetMethodInfo(Expression<Action> expression) => ((MethodCallExpression)expression.Body).Method;
    }

    public static class DialogueDebug
    {
        public enum DebugLevel { None, Error, Warning, Info }
        public static DebugLevel level = DebugLevel.Warning;
        public static string Prefix => "Dialogue System";
        public static bool LogErrors => level >= DebugLevel.Error;
        public static bool LogWarnings => level >= DebugLevel.Warning;
    }

    public static class Localization
    {
        public static string Language { get; set; } = string.Empty;
    }

    public static class DialogueLua
    {
        public static string StringToTableIndex(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            var sb = new StringBuilder(s.Length);
            foreach (var c in s) sb.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            return sb.ToString();
        }

        public static string DoubleQuotesToSingle(string s) => s?.Replace('"', '\'');

        static Table Root(string tableName) => Lua.Environment.Globals.Get(tableName).Table;

        static Table Element(string tableName, string element, bool create)
        {
            var root = Root(tableName);
            var key = StringToTableIndex(element);
            var t = root.Get(key);
            if (t.Type == DataType.Table) return t.Table;
            if (!create) return null;
            var nt = new Table(Lua.Environment);
            root.Set(key, DynValue.NewTable(nt));
            return nt;
        }

        public static Lua.Result GetTableField(string tableName, string element, string field)
        {
            var t = Element(tableName, element, false);
            return t == null ? Lua.NoResult : new Lua.Result(t.Get(StringToTableIndex(field)));
        }

        public static void SetTableField(string tableName, string element, string field, object value)
            => Element(tableName, element, true).Set(StringToTableIndex(field), Lua.ToLua(value));

        public static Lua.Result GetLocalizedTableField(string tableName, string element, string field)
        {
            if (!string.IsNullOrEmpty(Localization.Language))
            {
                var r = GetTableField(tableName, element, field + " " + Localization.Language);
                if (r.HasReturnValue && r.AsString != string.Empty) return r;
            }
            return GetTableField(tableName, element, field);
        }

        public static Lua.Result GetVariable(string variable) => new Lua.Result(Root("Variable").Get(StringToTableIndex(variable)));
        public static void SetVariable(string variable, object value) => Root("Variable").Set(StringToTableIndex(variable), Lua.ToLua(value));

        public static Lua.Result GetActorField(string actor, string field) => GetTableField("Actor", actor, field);
        public static void SetActorField(string actor, string field, object value) => SetTableField("Actor", actor, field, value);
        public static Lua.Result GetLocalizedActorField(string actor, string field) => GetLocalizedTableField("Actor", actor, field);
        public static Lua.Result GetQuestField(string quest, string field) => GetTableField("Item", quest, field);
        public static void SetQuestField(string quest, string field, object value) => SetTableField("Item", quest, field, value);
        public static Lua.Result GetLocalizedQuestField(string quest, string field) => GetLocalizedTableField("Item", quest, field);
        public static Lua.Result GetLocationField(string location, string field) => GetTableField("Location", location, field);
        public static void SetLocationField(string location, string field, object value) => SetTableField("Location", location, field, value);

        // Rebuilds the Actor, Item/Quest, Location and Variable tables from a database; registered functions stay.
        internal static void InitializeTables(DialogueDatabase db)
        {
            var g = Lua.Environment.Globals;
            g["Actor"] = AssetTable(db.actors);
            g["Item"] = AssetTable(db.items);
            g["Quest"] = g["Item"];
            g["Location"] = AssetTable(db.locations);
            var vars = new Table(Lua.Environment);
            foreach (var v in db.variables) vars.Set(StringToTableIndex(v.Name), v.AssignedField("Initial Value")?.ToLua() ?? DynValue.Nil);
            g["Variable"] = vars;
            var convs = new Table(Lua.Environment);
            foreach (var c in db.conversations) convs.Set(c.id, DynValue.NewTable(FieldTable(c.fields)));
            g["Conversation"] = convs;
        }

        static Table AssetTable<T>(List<T> assets) where T : Asset
        {
            var t = new Table(Lua.Environment);
            foreach (var a in assets) t.Set(StringToTableIndex(a.Name), DynValue.NewTable(FieldTable(a.fields)));
            return t;
        }

        static Table FieldTable(List<Field> fields)
        {
            var t = new Table(Lua.Environment);
            foreach (var f in fields) t.Set(StringToTableIndex(f.title), f.ToLua());
            return t;
        }
    }

    [Flags]
    public enum QuestState { Unassigned = 1, Active = 2, Success = 4, Failure = 8, Abandoned = 16 }

    public static class QuestLog
    {
        public static string StateToString(QuestState state) => state switch
        {
            QuestState.Active => "active",
            QuestState.Success => "success",
            QuestState.Failure => "failure",
            QuestState.Abandoned => "abandoned",
            _ => "unassigned"
        };

        public static QuestState StringToState(string s) => (s ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            "active" => QuestState.Active,
            "success" or "done" => QuestState.Success,
            "failure" => QuestState.Failure,
            "abandoned" => QuestState.Abandoned,
            _ => QuestState.Unassigned
        };

        static string EntryField(int n) => "Entry_" + n + "_State";

        public static QuestState GetQuestState(string questName) => StringToState(DialogueLua.GetQuestField(questName, "State").AsString);
        public static void SetQuestState(string questName, QuestState state) => DialogueLua.SetQuestField(questName, "State", StateToString(state));
        public static QuestState GetQuestEntryState(string questName, int entryNumber) => StringToState(DialogueLua.GetQuestField(questName, EntryField(entryNumber)).AsString);
        public static void SetQuestEntryState(string questName, int entryNumber, QuestState state) => DialogueLua.SetQuestField(questName, EntryField(entryNumber), StateToString(state));
        public static int GetQuestEntryCount(string questName) => DialogueLua.GetQuestField(questName, "Entry_Count").AsInt;
        public static bool IsQuestUnassigned(string questName) => GetQuestState(questName) == QuestState.Unassigned;
        public static bool IsQuestActive(string questName) => GetQuestState(questName) == QuestState.Active;
        public static bool IsQuestSuccessful(string questName) => GetQuestState(questName) == QuestState.Success;
    }

    public static class PersistentDataManager
    {
        public delegate string GetCustomSaveDataDelegate();
        public static GetCustomSaveDataDelegate GetCustomSaveData = null;

        // Variables, then each quest's State and Entry_N_State fields, then the custom hook's text.
        public static string GetSaveData()
        {
            var sb = new StringBuilder();
            var g = Lua.Environment.Globals;
            foreach (var p in g.Get("Variable").Table.Pairs)
                sb.AppendFormat("Variable[\"{0}\"]={1}; ", DialogueLua.StringToTableIndex(p.Key.CastToString()), Lua.ToLiteral(p.Value));
            foreach (var q in g.Get("Item").Table.Pairs)
            {
                if (q.Value.Type != DataType.Table) continue;
                var quest = DialogueLua.StringToTableIndex(q.Key.CastToString());
                sb.AppendFormat("Item[\"{0}\"]=Item[\"{0}\"] or {{}}; ", quest);
                foreach (var f in q.Value.Table.Pairs)
                {
                    var name = f.Key.CastToString();
                    if (name == "State" || (name.StartsWith("Entry_") && name.EndsWith("_State")))
                        sb.AppendFormat("Item[\"{0}\"].{1}={2}; ", quest, name, Lua.ToLiteral(f.Value));
                }
            }
            if (GetCustomSaveData != null) sb.Append(GetCustomSaveData());
            return sb.ToString();
        }

        // Reverts the Lua tables to the loaded database, then runs the saved statements over them.
        public static void ApplySaveData(string saveData, DatabaseResetOptions databaseResetOptions = DatabaseResetOptions.KeepAllLoaded)
        {
            DialogueManager.ResetDatabase(databaseResetOptions);
            if (!string.IsNullOrEmpty(saveData)) Lua.Run(saveData, false, false);
        }
    }
}
