using UnityEngine;

/// <summary>
/// On the list-entry prefabs of the level UI (quick-bar and shop slots, shop categories and items, info-panel skills):
/// names the copy after its place in the list ("Slot1".."Slot6", "Item1", ...), so a player can click it by name.
/// The name is set at Start, one frame after the list was filled.
/// </summary>
public class SiblingName : MonoBehaviour
{
    public string prefix;
    //true: count the parent's place (a button inside a list entry)
    public bool byParent;

    void Start()
    {
        Transform counted = byParent ? transform.parent : transform;
        name = prefix + (counted.GetSiblingIndex() + 1);
    }
}
