using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// Loads the game database from the "Data/gde_data" resource once, when the auto singleton wakes,
/// and guards the load with _didInitManager. It then offers typed lookups that log a warning and
/// return default or null instead of throwing on a missing key or schema. Callers must check those
/// results for null.
/// </summary>
public class GDEHelper : AutoSingletonManager<GDEHelper>
{
    public override void Awake()
    {
        base.Awake();
        if (!_didInitManager)
        {
            InitManager();
        }
    }

    public override void InitManager()
    {
        base.InitManager();
        Debug.Log($"[InitManager]");

        //Data/gde_data.txt
        if (!GDEDataManager.Init("Data/gde_data", false))
        {
            Debug.LogError("GDE initialization failed");
        }

        Debug.Log("GDE have been initialized");
        _didInitManager = true;
    }

    #region GetData
    public T GetData<T>(string key) where T : IGDEData
    {
        T result = default;
        // For a reference data type a missing key yields null, so callers that dereference the
        // result need the key to exist.
        if (!GDEDataManager.DataDictionary.TryGetCustom(key, out result))
        {
            Debug.LogWarningFormat("Could not load GDE Data. type : {0}, Key : {1}", typeof(T), key);
        }

        return result;
    }

    public System.Collections.Generic.List<string> GetAllDataKeysBySchema(string schema)
    {
        List<string> allDataKeys = null;
        if (!GDEDataManager.GetAllDataKeysBySchema(schema, out allDataKeys))
        {
            Debug.LogWarningFormat("Could not load GDE data keys by schema. schema : {0}", schema);
        }
        // Null when the schema has no records.
        return allDataKeys;
    }

    // Gets all loaded data objects that match the supplied schema.
    // 성능상 별로라 쓰지 않음
    public Dictionary<string, object> GetAllDataBySchema(string schema)
    {
        Dictionary<string, object> result = null;
        if (!GDEDataManager.GetAllDataBySchema(schema, out result))
        {
            Debug.LogWarningFormat("Could not load GDE Data by schema. schema : {0}", schema);
        }
        // The null-conditional prints an empty count when the schema lookup failed.
        Debug.Log($"#test# alldataDict.count : {result?.Count}");
        return result;
    }
    #endregion
}
