/*
 * Holds the version, release date and new-feature text for a patch-notes sheet, all set once
 * through the constructor.
 */
namespace OneApp.ViewModels.Sheet;

public class HeroPatchNotesSheetModel
{
    public string Version { get; internal set; } = string.Empty;
    public string ReleaseDate { get; internal set; } = string.Empty;
    public string NewFeatures { get; internal set; } = string.Empty;
    public HeroPatchNotesSheetModel(string version, string releaseDate, string newFeatures)
    {
        Version = version;
        ReleaseDate = releaseDate;
        NewFeatures = newFeatures;
    }
}
