// Stand-in for the Steamworks.NET namespace: PanelDefaultTravelItems.cs names it (using Steamworks;)
// but calls none of its members. A namespace reaches other assemblies only through a type in it.
namespace Steamworks
{
	public static class SteamAPI
	{
	}
}
