using UnityEngine;

/// <summary>
/// Base of a behaviour meant to exist once.
/// </summary>
public class Singleton<T> : MonoBehaviour
{
}
