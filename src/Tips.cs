/*
 * Shows a floating screen-space tip that starts at three quarters of the screen height and rises
 * by perFarmAddHeight each frame. Once it passes seven eighths of the height it stops, fades out
 * and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
    public string content;
    private float maxHeight;
    private bool isTransparent;
    private Text text;
    private bool isMove = true;
    [NonSerialized]
    public float perFarmAddHeight = 10f;

    void Start()
    {
        // Screen.height / 8 is integer division: at a height of 1080 it gives 135 * 7 = 945, and
        // with the start at 810, ten-pixel steps cross it after 14 frames.
        maxHeight = Screen.height / 8 * 7f;
        transform.position = new Vector2(Screen.width / 2, Screen.height / 4 * 3);
        text = GetComponentInChildren<Text>();
    }

    void Update()
    {
        if (isMove)
        {
            transform.position = transform.position + new Vector3(0, perFarmAddHeight);
            if (transform.position.y > maxHeight)
            {
                isTransparent = true;
                isMove = false;
            }
        }
        if (isTransparent)
        {
            float alpha = text.color.a;
            // The fade runs per frame, not per second, so from alpha 1 it takes 50 frames. The
            // colour is also forced to grey.
            alpha -= .02f;
            text.color = new Color(50 / 255f, 50 / 255f, 50 / 255f, alpha);
            // Destroyed once faded out.
            if (alpha <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
    IEnumerator wait(float time)
    {
        yield return new WaitForSeconds(time);
    }
}
