/*
 * Static helpers that place short-lived messages on the scene's UI object. ShowTips replaces any
 * object tagged Tips with a new prefab instance. ShowConifrmPanel reuses one cached confirm window
 * and rewires its handlers on each call. ShowKillTips queues messages so that kill tips play one
 * at a time, each rising for 2.7 s before startQueue shows the next.
 */
using DG.Tweening;
using BelvoTix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipsUtils : MonoBehaviour {

    /// <summary>
    /// Unity's null comparison treats a destroyed window as null, so a new one is built after the
    /// old one is gone.
    /// </summary>
    private static ConfirmPanel confirmPanel;
	public static void ShowTips(string text,float preFarmAddHeigth = 10) {
		GameObject oldTips = GameObject.FindGameObjectWithTag ("Tips");
        if (oldTips!=null)
        {
			UnityEngine.Object.Destroy(oldTips);
		}
		GameObject uiGo = GameObject.Find ("UI");
		if(uiGo!=null){
			// Parenting with worldPositionStays false makes the tip take the UI's layout.
			GameObject tips = Instantiate<GameObject>(Resources.Load("Prefabs/Tips") as GameObject, Vector3.zero, Quaternion.identity);
			tips.GetComponent<Tips> ().perFarmAddHeight = preFarmAddHeigth;
			tips.transform.SetParent (uiGo.transform, false);
			tips.GetComponentInChildren<Text> ().text = text;
		}
	}

    public static void ShowConifrmPanel(string content,ConfirmHandleDelegate okEventHanel, ConfirmHandleDelegate cancelEventHanel, bool canClose)
    {
        GameObject uiGo = GameObject.Find("UI");
        if(uiGo != null)
        {
            if (confirmPanel == null)
            {
                confirmPanel = Instantiate(Resources.Load<GameObject>("Prefabs/ConfirmWindow"), uiGo.transform).GetComponent<ConfirmPanel>();
            }
            confirmPanel.txtContent.text = content;
            confirmPanel.okEventHandel = okEventHanel;
            confirmPanel.cancelEventHandel = cancelEventHanel;
            if (canClose)
            {
                confirmPanel.btnCancel.gameObject.SetActive(true);
            }else
            {
                confirmPanel.btnCancel.gameObject.SetActive(false);
            }
            confirmPanel.Show();
        }
    }
    static Queue<string> operations;
    static bool isActive;

    public static void ShowKillTips(string content)
    {
        if (operations == null)
        {
            operations = new Queue<string>();
        }
        // Duplicates are dropped only when they match the oldest waiting message, not the last one
        // added.
        if (operations.Count == 0 || operations.Peek() != content)
        {

            operations.Enqueue(content);
        }

        if (!isActive)
        {
            startQueue();
        }


    }

    public static void startQueue()
    {
        if (operations.Count > 0)
        {
            string content = operations.Dequeue();

            GameObject uiGo = GameObject.Find("UI");
            if (uiGo != null)
            {
                // If the UI object is missing, the message is dropped and isActive stays false, so
                // the next ShowKillTips call restarts the queue.
                isActive = true;
                UnityEngine.Object tipPrefab = Resources.Load("Prefabs/KillTips");
                GameObject currentTips = Instantiate(tipPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                currentTips.transform.SetParent(uiGo.transform, false);
                currentTips.GetComponentInChildren<Text>().text = content;
                // On completion the tip is destroyed and startQueue runs again, so the queue
                // drains one tip per tween.
                currentTips.transform.DOLocalMoveY(200f, 2.7f).OnComplete(()=> {
                    Destroy(currentTips.gameObject);
                    isActive = false;
                    startQueue();
                });
            }
        }
    }
}
