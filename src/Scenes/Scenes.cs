/*
 * Registers the three scene builders by name, and for four Resources paths it registers factories
 * that build the notice prefabs through Engine.Prefab with the NoticePrefabs builders.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes and the Resources prefabs of the build settings.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("CG", CGScene.Build);
        SceneManager.Register("TitleScene", TitleScene.Build);
        SceneManager.Register("DreamVillage", DreamVillageScene.Build);

        // Each factory is a lambda, so Register builds no prefab itself.
        Resources.Register("Prefabs/Tips", () => Engine.Prefab("Tips", NoticePrefabs.Tips));
        Resources.Register("Prefabs/KillTips", () => Engine.Prefab("KillTips", NoticePrefabs.KillTips));
        Resources.Register("Prefabs/UI/Tips2", () => Engine.Prefab("Tips2", NoticePrefabs.Tips2));
        Resources.Register("Prefabs/ConfirmWindow", () => Engine.Prefab("ConfirmWindow", NoticePrefabs.ConfirmWindow));
    }
}
