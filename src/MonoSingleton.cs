using UnityEngine;


/// <summary>
/// Singleton that is a MonoBehaviour. No need to create a new one, this should be universal and easy to extend.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance;
    public static T Instance
    {
        get
        {
            // Unity's overloaded bool conversion treats a destroyed object as false, so a stale
            // reference triggers a fresh lookup.
            if (m_Instance)
            {
                return m_Instance;
            }

            m_Instance = FindObjectOfType(typeof(T)) as T;
            if (m_Instance == null)
            { 
                // When none is in the scene, a GameObject named after the type is created to host
                // one.
                m_Instance = new GameObject(typeof(T).ToString(), typeof(T)).GetComponent<T>();
            
                if (m_Instance == null)
                {
                    Debug.LogError("MonoSingleton: Problem during the creation of " + typeof(T).ToString());
                }
            }
            return m_Instance;
        }
    }

    protected virtual void Awake()
    {
        // The first instance to wake up wins; later ones do not replace it but are not removed
        // either.
        if (m_Instance == null)
        {
            m_Instance = this as T;
        }
    }

    protected virtual void OnApplicationQuit()
    {
        // Clearing the instance on quit stops later Instance calls from reusing a destroyed
        // object.
        m_Instance = null;
    }
}
