// Imported by 20161014__git_____.cs; nothing is declared in it.
namespace DreamVillage
{
}
