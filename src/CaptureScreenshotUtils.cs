/*
 * Both save methods write the same PNG into persistentDataPath. The file is named after the local
 * time to the second, so two saves in the same second write the same file.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes a screenshot as Screenshot_&lt;yyyyMMddHHmmss&gt;.png into Application.persistentDataPath.
/// </summary>
public class CaptureScreenshotUtils : MonoBehaviour
{
    public void SaveImageForAndroid(Texture2D tex)
    {
        SavePng(tex);
    }

    public void SavePhotoForWindows(Texture2D tex)
    {
        SavePng(tex);
    }

    void SavePng(Texture2D tex)
    {
        string path = Path.Combine(Application.persistentDataPath, "Screenshot_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png");
        File.WriteAllBytes(path, tex.EncodeToPNG());
    }
}
