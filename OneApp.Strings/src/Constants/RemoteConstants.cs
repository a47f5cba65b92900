/*
 * Holds the two remote labels, TV and MUSIC, written in upper case.
 */
namespace OneApp.Strings.Constants;

public static class RemoteConstants
{
    public const string TV = "TV";
    public const string Music = "MUSIC";
}
