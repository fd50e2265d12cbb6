using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets its Text to GameData.getText(key) in the current language.
/// </summary>
public class I18NText : MonoBehaviour
{
    public string key;

    void OnEnable()
    {
        Reset();
    }

    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        Text text = GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(key))
        {
            text.text = GameData.getText(key);
        }
    }
}
