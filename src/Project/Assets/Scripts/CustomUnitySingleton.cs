using UnityEngine;

/// <summary>
/// The one component of type T in the scene; made on a new GameObject when the scene has none.
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    #region Fields
    protected static T _instance;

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
        CustomAwake();
    }

    protected virtual void CustomAwake()
    {
    }
    #endregion
}
