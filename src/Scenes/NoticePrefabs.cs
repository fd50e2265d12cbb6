/*
 * Builds the roots of the notice prefabs: each method takes an empty root, gives it a
 * RectTransform and adds its labels and controllers. Tips2 and ConfirmWindow leave their root
 * inactive, so copies start hidden until something shows them.
 */
using BelvoTix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notice prefabs under Resources/Prefabs: the rising tip, the kill notice, the queued tip and the confirm window.
/// </summary>
public static class NoticePrefabs
{
    public static void Tips(GameObject root)
    {
        root.AddComponent<RectTransform>();
        root.tag = "Tips";
        root.AddComponent<Tips>();
        SceneKit.Label("Text", root.transform, 0, 0);
    }

    public static void KillTips(GameObject root)
    {
        root.AddComponent<RectTransform>();
        SceneKit.Label("Text", root.transform, 0, 0);
    }

    public static void Tips2(GameObject root)
    {
        root.AddComponent<RectTransform>();
        root.tag = "Tips2";
        root.AddComponent<TipsController>().tipText = SceneKit.Label("Text", root.transform, 0, 0);
        root.SetActive(false);
    }

    public static void ConfirmWindow(GameObject root)
    {
        root.AddComponent<RectTransform>();
        var panel = root.AddComponent<ConfirmPanel>();
        panel.txtContent = SceneKit.Label("Content", root.transform, 0, 40);
        // Ok sits 100 px left and Cancel 100 px right, both 40 px below the centre and under the
        // content 40 px above; the two strings are I18NText keys for their labels.
        panel.btnOk = SceneKit.Btn("ConfirmOk", root.transform, -100, -40, panel.OnOk, "112");
        panel.btnCancel = SceneKit.Btn("ConfirmCancel", root.transform, 100, -40, panel.OnCancel, "110");
        root.SetActive(false);
    }
}
