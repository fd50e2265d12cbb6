using UnityEngine;

/// <summary>
/// Keeps its object across scene loads (the title's music and sound sources).
/// </summary>
public class KeepOnLoad : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
