using UnityEngine;

/// <summary>
/// Scene "CG": the opening film; CGEnd opens the title after 21 s.
/// </summary>
public static class CGScene
{
    public static void Build()
    {
        var camera = SceneKit.Obj("Main Camera", null, new Vector3(0, 1, -10), typeof(Camera), typeof(CGEnd));
        camera.tag = "MainCamera";
    }
}
