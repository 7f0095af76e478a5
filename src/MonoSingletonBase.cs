using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the active one in the scene, else a new object holding it.
/// Init is left to the owner of the scene to call.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType<T>();
            }
            if (!instance)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return instance;
        }
    }

    public virtual void Init()
    {
    }
}
