/*
 * Gives each MonoBehaviour type T a scene-local instance: Instance finds and caches an object of
 * type T, InstanceCheckOnAwake destroys any duplicate component, and quitting clears the cache.
 */
using UnityEngine;


/// <summary>
/// ドキュメント  －  SingletonSceneLocalObject インスタンスをシーン毎に制御出来るようにしたもの
/// </summary>
public class SingletonSceneLocalObject<T>: MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance = null;

    public static T Instance
    {
        get
        {
            // Unity's == treats a destroyed object as null, so after its scene unloads the next
            // access searches again; if no T is found, the search repeats on every access.
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(T)) as T;
                Debug.Log("created SingletonSceneLocalObject (" + typeof(T) + ")");
            }

            return m_instance;
        }
    }

	
    protected bool InstanceCheckOnAwake()
    {		
        if (this == Instance)
        {
            return true;
        }
        
        Debug.LogError("Singleton InstanceCheckOnAwake error");
        Destroy(this);

        return false;
    }
    

    void OnApplicationQuit()
    {
        m_instance = null;
    }
}
