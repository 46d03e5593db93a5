/// <summary>
/// The namespace of the save data types; the map editor names it in a using and takes nothing from it.
/// </summary>
namespace SavingData
{
}
