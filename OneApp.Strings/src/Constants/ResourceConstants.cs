/*
 * Holds three resource name strings; two differ only in their Bold and Regular suffixes.
 */
namespace OneApp.Strings.Constants;

public static class ResourceConstants
{
    public const string RalvinexIcons = "RalvinexIcons";
    public const string RalvinexSupremeBold = "RalvinexSupreme-Bold";
    public const string RalvinexSupremeRegular = "RalvinexSupreme-Regular";
}
