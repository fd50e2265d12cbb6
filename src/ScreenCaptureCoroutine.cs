using System.Collections;
using UnityEngine;

/// <summary>
/// On the main camera: TakePhoto captures the screen at the end of the frame and opens the
/// screenshot panel with it.
/// </summary>
public class ScreenCaptureCoroutine : MonoBehaviour
{
    public void TakePhoto()
    {
        StartCoroutine(Capture());
    }

    IEnumerator Capture()
    {
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();

        GameObject panel = GameObject.Find("UI").GetComponent<DreamVillageUIController>().screenShotPanel;
        panel.GetComponent<ScreenShotPanel>().tex = tex;
        panel.SetActive(true);
    }
}
