using UnityEngine;

/// <summary>
/// Base of a behaviour meant to exist once: its object (a scene's root) is kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
