/*
 * Holds the two environment names, Live and Integration, as fixed strings.
 */
namespace OneApp.Strings.Constants;

public static class EnvironmentConstants
{
    public const string Live = "Live";
    public const string Integration = "Integration";
}
