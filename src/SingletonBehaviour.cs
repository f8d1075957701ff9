using UnityEngine;

/// <summary>
/// For singleton pattern.
/// </summary>
/// <description>
/// Child instance same as Singleton pattern.
/// You must not has parent below this.
/// But you can access one except parent [from child or this].
/// </description>
/// <typeparam name="T">Child class of instance</typeparam>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T s_Instance;
	private static bool m_IsShuttingDown;
    public static T Instance
    {
        get {
            // Created on first access, on a new GameObject named after T. After OnApplicationQuit,
            // no new object is created, so the getter may return null.
            if (s_Instance == null && !m_IsShuttingDown) {
                var instance = new GameObject(typeof(T).Name);
                s_Instance = instance.AddComponent<T>();
            }
            return s_Instance;
        }
    }

    protected void Awake() {
        // Keeps the object across scene loads. s_Instance is set only by the getter.
        DontDestroyOnLoad(gameObject);
    }

    public virtual void Init() {
    }

    protected void OnApplicationQuit() {
        m_IsShuttingDown = true;
    }
}
