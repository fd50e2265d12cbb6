using UnityEngine;
using UnityEngine.UI;
public class ScreenShotPanel:MonoBehaviour
{
    public Image screenShotImage;
    [System.NonSerialized]
    public Texture2D tex;
    DreamVillageUIController dui;
    void Start()
    {
        dui =GameObject.Find("UI").GetComponent<DreamVillageUIController>();
    }

    /// <summary>
    /// Saves tex on the current platform, then closes this panel and the settings panel. The tip
    /// is shown even when there was nothing to save.
    /// </summary>
    public void SaveImage()
    {
        var captureScreenshotUtils=GetComponent<CaptureScreenshotUtils>();
        if (captureScreenshotUtils!=null&&tex!=null)
        {
            if (Application.platform==RuntimePlatform.Android)
            {
                captureScreenshotUtils.SaveImageForAndroid(tex);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                captureScreenshotUtils.SavePhotoForWindows(tex);
            }
        }
        ClosePanel();
        TipsUtils.ShowTips(string.Format(GameData.getText("67")),10f);
    }

    /// <summary>
    /// Closing runs SetPanel.CloseButton, which resets timeScale and hides the shadow mask.
    /// </summary>
    public void ClosePanel()
    {
        dui.setPanel.GetComponent<SetPanel>().CloseButton();
        gameObject.SetActive(false);
    }
}
