/*
 * Gives each derived component type a static Instance set in Awake. A later duplicate logs a
 * warning and destroys only its component, not its game object. The first instance can optionally
 * survive scene loads.
 */
using UnityEngine;
[DisallowMultipleComponent]
public abstract class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    [Header("Singleton")]
    [SerializeField]
    private bool _isDoNotDestroyOnLoad;
    protected virtual void Awake()
    {
        if (Instance != null)
        {
            Debug.LogWarning("MonoSingleton: object of type already exists, "
                + $"instance will be destroyed = {typeof(T).Name}");
            Destroy(this);
            return;
        }

        // Subclasses that override Awake must call base.Awake, or Instance is never set.
        Instance = this as T;

        if (_isDoNotDestroyOnLoad)
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
