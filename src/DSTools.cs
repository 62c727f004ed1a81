/*
 * Builds one text snapshot of selected dialogue database state as Lua assignment statements and
 * restores a saved snapshot. GetCustomSaveData passes a single StringBuilder through the actor,
 * item and location writers in that order, so the snapshot is their output joined end to end. Each
 * writer gets a Lua table through Lua.Run, walks its entries and appends statements. On an
 * exception, a writer logs the error and returns. ApplySaveData loads text from a file and hands
 * it to PersistentDataManager.ApplySaveData.
 */
using PixelCrushers.DialogueSystem;
using System.Text;

public static class DSTools {
    /// <summary>
    /// The call order fixes the order of sections in the result: Actor, then Item, then Location.
    /// </summary>
    public static string GetCustomSaveData() {
        var sb = new StringBuilder();
        GetActorSaveData(sb);
        GetQuestSaveData(sb);
        GetLocationSaveData(sb);
        return sb.ToString();
    }

    public static void GetLocationSaveData(StringBuilder sb) {
        UnityEngine.Debug.Log("[GetLocationSaveData]");
        try {
            // AsTable is null when the Lua result isn't a table. In that case the error is logged
            // and nothing is appended.
            var locationData = Lua.Run("return Location").AsTable;
            if (locationData == null) {
                if (DialogueDebug.LogErrors)
                    UnityEngine.Debug.LogError(string.Format("{0}: Persistent Data Manager couldn't access Lua Location[] table", new object[] { DialogueDebug.Prefix }));
                return;
            }
            // Loop through all Location assets in the database:
            foreach (var locationName in locationData.Keys) {
                // An entry that isn't a table casts to null. AppendLocationAssetFieldData ignores
                // null, so the entry is still written as an empty Location["X"]={};.
                var table = locationData[locationName.ToString()] as LuaTableWrapper;
                // The brace is passed as an argument because a literal '{' inside a format string
                // would have to be escaped. A location with one bool field comes out as
                // Location["X"]={Visited=true, };.
                sb.AppendFormat("Location[\"{0}\"]={1}", DialogueLua.StringToTableIndex(locationName), '{');
                try {
                    // Loop through each field:
                    AppendLocationAssetFieldData(sb, table);
                }
                finally {
                    // The finally block closes the brace even when field appending throws, so each
                    // opened table text is closed before the outer catch logs the error.
                    sb.Append("}; ");
                }
            }
        } catch (System.Exception e) {
            UnityEngine.Debug.LogError(string.Format("{0}: GetSaveData() failed to get location data: {1}", new object[] { DialogueDebug.Prefix, e.Message }));
        }
    }

    public static void GetQuestSaveData(StringBuilder sb) {
        UnityEngine.Debug.Log("GetQuestSaveData");
        try {
            var questData = Lua.Run("return Item").AsTable;
            if (questData == null) {
                if (DialogueDebug.LogErrors) UnityEngine.Debug.LogError(string.Format("{0}: Persistent Data Manager couldn't access Lua Item[] table", new object[] { DialogueDebug.Prefix }));
                return;
            }
            // Loop through all Quest assets in the database:
            foreach (var questTitle in questData.Keys) {
                var table = questData[questTitle.ToString()] as LuaTableWrapper;
                // Item entries that aren't tables produce no text at all, unlike actors and
                // locations.
                if (table != null) {
                    // Loop through each field:
                    foreach (var fieldTitle in table.Keys) {
                        var fieldTitleStr = fieldTitle.ToString();
                        // Only the listed fields are kept, and each becomes its own statement,
                        // Item["X"].Field="value";. The value goes through ToString and is always
                        // quoted, not through GetFieldValueString, so a bool true is written as
                        // "True".
                        if (fieldTitleStr.Equals("IsEventUnlocked")) {
                            sb.AppendFormat("Item[\"{0}\"].{1}=\"{2}\"; ",
                                            DialogueLua.StringToTableIndex(questTitle),
                                            fieldTitleStr,
                                            table[fieldTitleStr]);
                        }else if (fieldTitleStr.Equals("IsCompletedAtLeastOnce")) {
                            sb.AppendFormat("Item[\"{0}\"].{1}=\"{2}\"; ",
                                            DialogueLua.StringToTableIndex(questTitle),
                                            fieldTitleStr,
                                            table[fieldTitleStr]);
                        } else if (fieldTitleStr.EndsWith("InfoItemVerifiedList")) {
                            sb.AppendFormat("Item[\"{0}\"].{1}=\"{2}\"; ",
                                            DialogueLua.StringToTableIndex(questTitle),
                                            fieldTitleStr,
                                            table[fieldTitleStr]);
                        }
                    }
                }
            }
        } catch (System.Exception e) {
            UnityEngine.Debug.LogError(string.Format("{0}: GetSaveData() failed to get item data: {1}", new object[] { DialogueDebug.Prefix, e.Message }));
        }
    }

    public static void GetActorSaveData(StringBuilder sb) {
        UnityEngine.Debug.Log("GetActorSaveData");
        try {
            var actorData = Lua.Run("return Actor").AsTable;
            if (actorData == null) {
                if (DialogueDebug.LogErrors) UnityEngine.Debug.LogError(string.Format("{0}: Persistent Data Manager couldn't access Lua Actor[] table", new object[] { DialogueDebug.Prefix }));
                return;
            }
            // Loop through all Actor assets in the database:
            foreach (var actorName in actorData.Keys) {
                var table = actorData[actorName.ToString()] as LuaTableWrapper;
                sb.AppendFormat("Actor[\"{0}\"]={1}", DialogueLua.StringToTableIndex(actorName), '{');
                try {
                    // Loop through each field:
                    AppendActorAssetFieldData(sb, table);
                }
                finally {
                    sb.Append("}; ");
                }
            }
        } catch (System.Exception e) {
            UnityEngine.Debug.LogError(string.Format("{0}: GetSaveData() failed to get actor data: {1}", new object[] { DialogueDebug.Prefix, e.Message }));
        }
    }

    public static void ApplySaveData() {
        UnityEngine.Debug.Log("[ApplySaveData]");
        string saveData = null;
        // The loaded text is not checked before it is applied. It is meant to hold the statement
        // format built by GetCustomSaveData.
        MMTools.LoadTextFromFile("/Resources/Data/", "SaveData.txt", out saveData);
        PersistentDataManager.ApplySaveData(saveData);
    }

    private static void AppendLocationAssetFieldData(StringBuilder sb, LuaTableWrapper fields) {
        if (fields == null) {
            return;
        }

        foreach (var fieldTitle in fields.Keys) {
            // Contains matches "Name_" anywhere in the title, so any such field is left out of the
            // snapshot.
            if (fieldTitle.Contains("Name_")) {
                continue;
            }

            var fieldValue = fields[fieldTitle.ToString()];
            sb.AppendFormat("{0}={1}, ", DialogueLua.StringToTableIndex(fieldTitle), GetFieldValueString(fieldValue));
        }
    }

    private static void AppendActorAssetFieldData(StringBuilder sb, LuaTableWrapper fields) {
        if (fields == null) {
            return;
        }

        foreach (var fieldTitle in fields.Keys) {
            // The "Speed" field and any title containing "Name_" are left out of the actor
            // snapshot.
            if (fieldTitle.Equals("Speed") || fieldTitle.Contains("Name_")) {
                continue;
            }

            var fieldValue = fields[fieldTitle.ToString()];
            sb.AppendFormat("{0}={1}, ", DialogueLua.StringToTableIndex(fieldTitle), GetFieldValueString(fieldValue));
        }
    }

    /// <summary>
    /// Turns a field value into Lua literal text. Null becomes nil. A string is quoted, with
    /// newlines written as \n and inner double quotes made single, so the literal stays on one line
    /// and is not cut short. A bool is lowercased because C# gives "True" and Lua needs true.
    /// Anything else uses ToString, so a number 3 is written as 3.
    /// </summary>
    private static string GetFieldValueString(object o) {
        if (o == null) {
            return "nil";
        }
        var t = o.GetType();
        if (t == typeof(string)) {
            return string.Format("\"{0}\"", DialogueLua.DoubleQuotesToSingle(o.ToString().Replace("\n", "\\n")));
        }else if (t == typeof(bool)) {
            return o.ToString().ToLower();
        } else {
            return o.ToString();
        }
    }
}
