using UnityEngine;

/// <summary>
/// A singleton that is kept across scene loads: the first one stays, any later one is destroyed.
/// </summary>
public class CustomUnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
    #region Fields
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }

            return _instance;
        }
    }
    #endregion

    #region Methods
    protected virtual void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this as T;
        DontDestroyOnLoad(gameObject);
        CustomAwake();
    }

    protected virtual void CustomAwake()
    {
    }
    #endregion
}
