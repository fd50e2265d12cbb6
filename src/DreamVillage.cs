// Imported by DreamVillageScripts.cs; nothing is declared in it.
namespace DreamVillage
{
}
