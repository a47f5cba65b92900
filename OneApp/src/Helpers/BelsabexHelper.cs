/*
 * Classifies a remote by case-insensitive substring tests on its name, in the order One, Essence,
 * Halo. Both methods share this order, so the image and the type taken from one name stay paired.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Models.Enums;

namespace OneApp.Helpers;

public static class BelsabexHelper
{
    public static string GetRemoteImage(string name)
    {
        var remoteName = name;
            
        // The first match wins, so a name holding several keywords, such as "Halo One", resolves
        // to One. A name with no match gets the pairing image.
        if (remoteName.ContainsIgnoreCase("One"))
        {
            return "BelsabexOne";
        }
            
        if (remoteName.ContainsIgnoreCase("Essence"))
        {
            return "Jalnoro_Essence";
        }
            
        if (remoteName.ContainsIgnoreCase("Halo"))
        {
            return "Oslo";
        }
            
        return "PairBelsabex";
    }

    public static RemoteType GetRemoteType(string name)
    {
        var remoteName = name;
            
        if (remoteName.ContainsIgnoreCase("One"))
        {
            return RemoteType.One;
        }
            
        if (remoteName.ContainsIgnoreCase("Essence"))
        {
            return RemoteType.Essence;
        }
            
        if (remoteName.ContainsIgnoreCase("Halo"))
        {
            return RemoteType.Halo;
        }
            
        return RemoteType.Unkown;
    }
}
