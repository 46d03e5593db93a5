namespace Steamworks {}
