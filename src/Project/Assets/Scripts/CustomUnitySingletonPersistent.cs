using UnityEngine;

/// <summary>
/// A singleton that is kept across scene loads: the first one stays, any later one is destroyed.
/// </summary>
public class CustomUnitySingletonPersistent<T> : CustomUnitySingleton<T> where T : MonoBehaviour
{
    #region Methods
    protected override void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this as T;
        DontDestroyOnLoad(gameObject);
        base.Awake();
    }
    #endregion
}
