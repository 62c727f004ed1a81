using UnityEngine;

/// <summary>
/// A MonoBehaviour singleton that makes itself on first use: Instance returns the component already in the
/// scene or adds it to a new GameObject named after the type. The object survives scene loads.
/// Subclasses do their setup in InitManager and mark it done in _didInitManager.
/// </summary>
public class AutoSingletonManager<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    protected bool _didInitManager;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    // AddComponent runs Awake, which records the instance.
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    public static bool IsInit()
    {
        return _instance != null;
    }

    public static void InitInstance(bool dontDestroyOnLoad)
    {
        T instance = Instance;
        if (dontDestroyOnLoad)
        {
            DontDestroyOnLoad(instance.gameObject);
        }
    }

    public virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        if (_instance == this)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public virtual void InitManager()
    {
    }
}
