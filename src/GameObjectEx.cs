using UnityEngine;

public static class GameObjectEx
{
    /// <summary>
    /// Detaches and destroys every child, so the parent is empty at once.
    /// </summary>
    public static void RemoveAllChildren(GameObject parent)
    {
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.transform.GetChild(i);
            child.SetParent(null);
            Object.Destroy(child.gameObject);
        }
    }
}
