using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导提示: Show(step) shows the hint with the text of stepKeys[step] and hides it after
/// showSeconds. Calls repeated every frame for the same step count as one request.
/// </summary>
public class GuideUI : MonoBehaviour
{
    //step → TextData key ("" for no text)
    public string[] stepKeys = { "", "Guide1", "", "Guide3" };
    public float showSeconds = 5f;

    int lastStep = -1;
    float lastCallTime = -10f;
    float hideTime;

    public void Show(int step, int index)
    {
        bool repeated = step == lastStep && Time.unscaledTime - lastCallTime < 1f;
        lastStep = step;
        lastCallTime = Time.unscaledTime;
        if (repeated)
        {
            return;
        }

        gameObject.SetActive(true);
        Text text = GetComponentInChildren<Text>(true);
        if (text != null && step >= 0 && step < stepKeys.Length && !string.IsNullOrEmpty(stepKeys[step]))
        {
            text.text = GameData.getText(stepKeys[step]);
        }
        hideTime = Time.unscaledTime + showSeconds;
    }

    void Update()
    {
        if (Time.unscaledTime >= hideTime)
        {
            gameObject.SetActive(false);
        }
    }
}
