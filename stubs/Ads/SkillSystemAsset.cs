// Stand-in for the namespace of the SkillSystem asset, which is not in the repository.
// DreamVillageScripts.cs imports it and uses nothing of it; a namespace needs one type to be seen from another assembly.
namespace SkillSystemAsset
{
    internal static class AssetPlaceholder
    {
    }
}
