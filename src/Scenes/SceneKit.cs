/*
 * Creates GameObjects in code. Obj makes plain objects with a list of components, and Ui makes
 * RectTransform objects that Label, Picture, Btn, Bar, Check and Canvas build on. Asset loads a
 * resource, and three builders return animator controllers. Obj and Ui parent without keeping
 * world position, so every position given to them or to the UI helpers is local to the parent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor did by hand for the scenes and prefabs: create objects, add components, lay out the UI.
/// UI positions are screen pixels, offsets from the parent.
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent, Vector3 localPos, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the local values, so the localPosition set next is an offset
            // from the parent; with no parent the object stays at the scene root.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = localPos;
        foreach (var type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static GameObject Ui(string name, Transform parent, float x, float y, float w = 160, float h = 40)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        // Without a width and height the element is 160 by 40.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        return go;
    }

    public static Text Label(string name, Transform parent, float x, float y, string text = "", string key = null)
    {
        var label = Ui(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        // With a key, an I18NText component on the label holds that key next to the given text.
        if (key != null)
        {
            label.gameObject.AddComponent<I18NText>().key = key;
        }
        return label;
    }

    public static Image Picture(string name, Transform parent, float x, float y, string sprite = null, float w = 100, float h = 100)
    {
        var image = Ui(name, parent, x, y, w, h).AddComponent<Image>();
        if (sprite != null)
        {
            // Without a sprite path the image is left with no sprite.
            image.sprite = Asset<Sprite>(sprite);
        }
        return image;
    }

    public static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick = null, string key = null)
    {
        var go = Ui(name, parent, x, y);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        // Without a key the label shows the button's own name; with a key its text starts empty
        // and the key goes to I18NText.
        Label("Text", go.transform, 0, 0, key == null ? name : "", key);
        return button;
    }

    public static Slider Bar(string name, Transform parent, float x, float y)
    {
        // A 200 by 20 slider with no fill or handle children.
        return Ui(name, parent, x, y, 200, 20).AddComponent<Slider>();
    }

    public static Toggle Check(string name, Transform parent, float x, float y)
    {
        var go = Ui(name, parent, x, y, 40, 40);
        go.AddComponent<Image>();
        return go.AddComponent<Toggle>();
    }

    /// <summary>A screen canvas: like Unity's overlay canvas it stands on the screen centre (MapClickArea counts on it).</summary>
    public static GameObject Canvas(string name)
    {
        // Integer division puts the canvas on the screen centre: on 1280 by 720 it stands at (640,
        // 360) and covers 1280 by 720, and an odd width such as 1281 rounds down to 640.
        var go = Ui(name, null, Screen.width / 2, Screen.height / 2, Screen.width, Screen.height);
        go.AddComponent<Canvas>();
        return go;
    }

    public static T Asset<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    // The "Int" values are the ones Character.SetAnimationState, Enemy.SetAnimationState and Goddess.SetAnimationState set.
    public static RuntimeAnimatorController HeroAnimator()
    {
        // Each state pairs a name with the Int value its SetAnimationState uses; the hero's
        // attacks use 100, 101 and 110, unlike the monster's single attack value 1.
        return new RuntimeAnimatorController("Hero",
            new AnimatorStateDef("Idle", 0, 1f, true),
            new AnimatorStateDef("Walk", 2, 1f, true),
            new AnimatorStateDef("Attack", 100, 0.6f, false),
            new AnimatorStateDef("Attack2", 101, 0.6f, false),
            new AnimatorStateDef("CriticalAttack", 110, 0.8f, false),
            new AnimatorStateDef("Shoot", 4, 0.6f, false),
            new AnimatorStateDef("Die1", 3, 1f, false),
            new AnimatorStateDef("Skill", 10, 1f, false));
    }

    public static RuntimeAnimatorController MonsterAnimator()
    {
        return new RuntimeAnimatorController("Monster",
            new AnimatorStateDef("Idle", 0, 1f, true),
            new AnimatorStateDef("Attack", 1, 0.8f, false),
            new AnimatorStateDef("Death", 2, 1f, false),
            new AnimatorStateDef("Walk", 3, 1f, true),
            new AnimatorStateDef("Skill", 4, 1f, false));
    }

    public static RuntimeAnimatorController GoddessAnimator()
    {
        // Idle, Attack and Death share the monster controller's values, but here Skill is 3 and
        // Victory takes 4.
        return new RuntimeAnimatorController("Goddess",
            new AnimatorStateDef("Idle", 0, 1f, true),
            new AnimatorStateDef("Attack", 1, 0.8f, false),
            new AnimatorStateDef("Death", 2, 1f, false),
            new AnimatorStateDef("Skill", 3, 1f, false),
            new AnimatorStateDef("Victory", 4, 1f, true));
    }
}
