// Stand-in for the Dialogue System's database model (DialogueDatabase, assets, fields, entries), read from a plain JSON file (not Pixel Crushers' code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
    public enum FieldType { Text, Number, Boolean }

    public class Field
    {
        public string title;
        public string value;
        public FieldType type;
        public Field(string title, string value, FieldType type = FieldType.Text) { this.title = title; this.value = value; this.type = type; }

        internal DynValue ToLua() => type switch
        {
            FieldType.Number => DynValue.NewNumber(double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0),
            FieldType.Boolean => DynValue.NewBoolean(string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)),
            _ => DynValue.NewString(value ?? string.Empty)
        };

        public static Field Lookup(List<Field> fields, string title) => fields?.Find(f => string.Equals(f.title, title));
        public static string LookupValue(List<Field> fields, string title) => Lookup(fields, title)?.value;

        public static string LookupLocalizedValue(List<Field> fields, string title)
        {
            if (!string.IsNullOrEmpty(Localization.Language))
            {
                var v = LookupValue(fields, title + " " + Localization.Language);
                if (!string.IsNullOrEmpty(v)) return v;
            }
            return LookupValue(fields, title);
        }

        public static void SetValue(List<Field> fields, string title, string value, FieldType type = FieldType.Text)
        {
            var f = Lookup(fields, title);
            if (f == null) fields.Add(new Field(title, value, type)); else f.value = value;
        }

        internal static Field FromJson(string title, JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Number => new Field(title, e.GetRawText(), FieldType.Number),
            JsonValueKind.True or JsonValueKind.False => new Field(title, e.ValueKind == JsonValueKind.True ? "True" : "False", FieldType.Boolean),
            JsonValueKind.Null => new Field(title, string.Empty),
            _ => new Field(title, e.GetString())
        };
    }

    public class Asset
    {
        public int id;
        public List<Field> fields = new List<Field>();

        public string Name { get => LookupValue("Name"); set => Field.SetValue(fields, "Name", value); }
        public string LocalizedName => FieldExists("Display Name") ? LookupLocalizedValue("Display Name") : LookupLocalizedValue("Name");
        public bool FieldExists(string title) => Field.Lookup(fields, title) != null;
        public Field AssignedField(string title) => Field.Lookup(fields, title);
        public string LookupValue(string title) => Field.LookupValue(fields, title);
        public string LookupLocalizedValue(string title) => Field.LookupLocalizedValue(fields, title);
        public float LookupFloat(string title) => float.TryParse(LookupValue(title), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;
        public int LookupInt(string title) => (int)LookupFloat(title);
        public bool LookupBool(string title) => string.Equals(LookupValue(title), "true", StringComparison.OrdinalIgnoreCase);
    }

    public class Actor : Asset { public bool IsPlayer => LookupBool("IsPlayer"); }
    public class Item : Asset { }
    public class Location : Asset { }
    public class Variable : Asset { }

    public class Link
    {
        public int originConversationID, originDialogueID, destinationConversationID, destinationDialogueID;
        public Link(int originConversationID, int originDialogueID, int destinationConversationID, int destinationDialogueID)
        {
            this.originConversationID = originConversationID; this.originDialogueID = originDialogueID;
            this.destinationConversationID = destinationConversationID; this.destinationDialogueID = destinationDialogueID;
        }
    }

    public class DialogueEntry
    {
        public int id;
        public int conversationID;
        public bool isGroup;
        public string conditionsString = string.Empty;
        public string userScript = string.Empty;
        public List<Link> outgoingLinks = new List<Link>();
        public List<Field> fields = new List<Field>();

        public string Title => Field.LookupValue(fields, "Title") ?? string.Empty;
        public int ActorID => int.TryParse(Field.LookupValue(fields, "Actor"), out var a) ? a : -1;
        public int ConversantID => int.TryParse(Field.LookupValue(fields, "Conversant"), out var c) ? c : -1;
        public string DialogueText => Field.LookupValue(fields, "Dialogue Text") ?? string.Empty;
        public string LocalizedDialogueText
        {
            get
            {
                var v = string.IsNullOrEmpty(Localization.Language) ? null : Field.LookupValue(fields, Localization.Language);
                return string.IsNullOrEmpty(v) ? DialogueText : v;
            }
        }
        public string Sequence => Field.LookupValue(fields, "Sequence") ?? string.Empty;
    }

    public class Conversation : Asset
    {
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();
        public string Title => LookupValue("Title");
        public int ActorID => LookupInt("Actor");
        public int ConversantID => LookupInt("Conversant");
        public DialogueEntry GetDialogueEntry(int entryID) => dialogueEntries.Find(e => e.id == entryID);
        public DialogueEntry GetFirstDialogueEntry() => dialogueEntries.Find(e => e.Title == "START") ?? dialogueEntries.FirstOrDefault();
    }

    public enum DatabaseResetOptions { KeepAllLoaded }

    public class DialogueDatabase
    {
        public string version = string.Empty;
        public List<Actor> actors = new List<Actor>();
        public List<Item> items = new List<Item>();
        public List<Location> locations = new List<Location>();
        public List<Variable> variables = new List<Variable>();
        public List<Conversation> conversations = new List<Conversation>();

        public Actor GetActor(int id) => actors.Find(a => a.id == id);
        public Actor GetActor(string name) => actors.Find(a => a.Name == name);
        public Location GetLocation(string name) => locations.Find(a => a.Name == name);
        public Conversation GetConversation(int id) => conversations.Find(c => c.id == id);
        public Conversation GetConversation(string title) => conversations.Find(c => c.Title == title);
        public DialogueEntry GetDialogueEntry(int conversationID, int dialogueEntryID) => GetConversation(conversationID)?.GetDialogueEntry(dialogueEntryID);
        public DialogueEntry GetDialogueEntry(Link link) => link == null ? null : GetDialogueEntry(link.destinationConversationID, link.destinationDialogueID);
        public bool IsPlayerID(int actorID) => GetActor(actorID)?.IsPlayer == true;

        public void Add(DialogueDatabase db)
        {
            if (string.IsNullOrEmpty(version)) version = db.version;
            actors.AddRange(db.actors); items.AddRange(db.items); locations.AddRange(db.locations);
            variables.AddRange(db.variables); conversations.AddRange(db.conversations);
        }

        // Plain format: { "version", "actors"/"items"/"locations": [ {"id", field: value...} ],
        // "variables": { name: initial value }, "conversations": [ {"id", field: value..., "entries": [
        // {"id", "links": [entry ids], "condition", "script", "group", field: value...} ] } ] }.
        public static DialogueDatabase FromJson(string json)
        {
            var db = new DialogueDatabase();
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var root = doc.RootElement;
            if (root.TryGetProperty("version", out var ver)) db.version = ver.GetString();
            ReadAssets(root, "actors", db.actors);
            ReadAssets(root, "items", db.items);
            ReadAssets(root, "locations", db.locations);
            if (root.TryGetProperty("variables", out var vars))
            {
                int n = 0;
                foreach (var p in vars.EnumerateObject())
                {
                    var v = new Variable { id = ++n };
                    v.Name = p.Name;
                    v.fields.Add(Field.FromJson("Initial Value", p.Value));
                    db.variables.Add(v);
                }
            }
            ReadAssets(root, "conversations", db.conversations, (c, e) =>
            {
                if (!e.TryGetProperty("entries", out var entries)) return;
                foreach (var je in entries.EnumerateArray())
                {
                    var entry = new DialogueEntry { conversationID = c.id };
                    foreach (var p in je.EnumerateObject())
                    {
                        switch (p.Name)
                        {
                            case "id": entry.id = p.Value.GetInt32(); break;
                            case "condition": entry.conditionsString = p.Value.GetString(); break;
                            case "script": entry.userScript = p.Value.GetString(); break;
                            case "group": entry.isGroup = p.Value.GetBoolean(); break;
                            case "links": break;
                            default: entry.fields.Add(Field.FromJson(p.Name, p.Value)); break;
                        }
                    }
                    if (je.TryGetProperty("links", out var links))
                        foreach (var l in links.EnumerateArray()) entry.outgoingLinks.Add(new Link(c.id, entry.id, c.id, l.GetInt32()));
                    c.dialogueEntries.Add(entry);
                }
            });
            return db;
        }

        static void ReadAssets<T>(JsonElement root, string name, List<T> list, Action<T, JsonElement> extra = null) where T : Asset, new()
        {
            if (!root.TryGetProperty(name, out var arr)) return;
            foreach (var e in arr.EnumerateArray())
            {
                var a = new T();
                foreach (var p in e.EnumerateObject())
                {
                    if (p.Name == "id") a.id = p.Value.GetInt32();
                    else if (p.Value.ValueKind != JsonValueKind.Array && p.Value.ValueKind != JsonValueKind.Object) a.fields.Add(Field.FromJson(p.Name, p.Value));
                }
                extra?.Invoke(a, e);
                list.Add(a);
            }
        }
    }

    public class DatabaseManager
    {
        public DialogueDatabase DefaultDatabase { get; private set; }
        public DialogueDatabase MasterDatabase { get; } = new DialogueDatabase();

        public void Add(DialogueDatabase database)
        {
            if (database == null) return;
            DefaultDatabase ??= database;
            MasterDatabase.Add(database);
        }

        // Rebuilds the Lua tables from the loaded databases (KeepAllLoaded, the one option the game uses).
        public void Reset(DatabaseResetOptions options) => DialogueLua.InitializeTables(MasterDatabase);
    }
}
