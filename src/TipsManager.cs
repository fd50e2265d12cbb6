/*
 * Queues tip strings and shows them one at a time on a single shared panel that carries a
 * TipsController. Show adds a tip to the queue and starts the queue when nothing is showing.
 * startQueue dequeues one tip and runs itself again from that tip's close callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TipsManager
{
    private static GameObject tipsPanelObj;
    static Queue<string> operations;
    static bool isActive = false;
    public static GameObject RewardPanelObj
    {
        get
        {
            // The panel is looked up in this order: the cached object, then a scene object tagged
            // Tips2, then a new prefab instance parented under the object named UI. With no UI
            // object it returns null.
            if (tipsPanelObj != null)
            {
                return tipsPanelObj;
            }
            tipsPanelObj = GameObject.FindGameObjectWithTag("Tips2");
            if (tipsPanelObj != null)
            {
                return tipsPanelObj;
            }

            GameObject root = GameObject.Find("UI");
            if (root != null)
            {
                tipsPanelObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Tips2")) as GameObject;
                tipsPanelObj.transform.SetParent(root.transform, false);
            }
            return tipsPanelObj;
        }
    }

    public static void Show(string content, System.Action onClosed = null)
    {
        if (operations == null)
        {
            operations = new Queue<string>();
        }
        // Only the head of the queue is compared, so a repeat of the oldest pending tip is dropped
        // while other duplicates are still queued.
        if (operations.Count == 0 || operations.Peek() != content)
        {
            operations.Enqueue(content);
        }
        if (!isActive) {
            startQueue();
        }
    }


    public static void startQueue() {
        if (operations.Count > 0 && RewardPanelObj != null)
        {
            // One tip at a time: each close shows the next, and isActive stays false once the
            // queue is empty. Without a panel the tips wait in the queue.
            isActive = true;
            string content = operations.Dequeue();
            RewardPanelObj.GetComponent<TipsController>().Show(content, ()=> {
                isActive = false;
                startQueue();
            });
        }
    }

}
