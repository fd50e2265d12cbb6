using UnityEngine;

/// <summary>
/// Base of the UI scripts that play a sound by its Resources name.
/// </summary>
public class MonoBehaviourBase : MonoBehaviour
{
    public void playSoundEffect(string soundName)
    {
        AudioUtils.playSoundEffect(Resources.Load<AudioClip>(soundName));
    }
}
