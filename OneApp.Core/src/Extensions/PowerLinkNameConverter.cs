/*
 * Turns a display name into an asset name through a fixed lookup table, returns names it does not
 * know unchanged, and turns null into an empty string.
 */
namespace OneApp.Core.Extensions;

/// <summary>
/// Holds one static method and no state.
/// </summary>
public class PowerLinkNameConverter
{
    /// <summary>
    /// Every key must be distinct: the collection initializer calls Add, which throws
    /// ArgumentException on a repeated key, so one duplicate entry would make every call fail.
    /// </summary>
    public static string ConvertNameToAsset(string name)
    {
        // Null gets an empty string rather than null, and never reaches TryGetValue, which throws
        // ArgumentNullException on a null key.
        if (name == null)
        {
            return string.Empty;
        }

        Unfinished.Assets.TODO("Fix so Listening position edit images are not in this package?");
        
        // Lookup is exact and case-sensitive, so casing differences fall through to the raw name.
        // Several models share one asset, such as the Celestial and Palatial lines and "Zaldelio 14
        // Sub" with "Zaldelio 14". The last four keys are screen names, not models. The map is
        // rebuilt on every call.
        var nameToAssetMap = new Dictionary<string, string>
        {
            { "Zaldelio 6000", "zaldelio6000" },
            { "Zaldelio 6002", "zaldelio6002" },

            { "Zaldelio 4000", "zaldelio4000" },
            { "Zaldelio 8000", "zaldelio8000" },
            { "Zaldelio 8002", "zaldelio8002" },

            { "Zaldelio 1",    "zaldelio1" },
            { "Zaldelio 2",    "zaldelio2" },
            { "Zaldelio 3",    "zaldelio3" },
            { "Zaldelio 4",    "zaldelio4" },
            { "Zaldelio 5",    "zaldelio5" },
            { "Zaldelio 7-1",  "zaldelio71" },
            { "Zaldelio 7-2",  "zaldelio72" },
            { "Zaldelio 7-4",  "zaldelio74" },
            { "Zaldelio 7-6",  "zaldelio76" },
            { "Zaldelio 8",    "zaldelio8" },
            { "Zaldelio 9",    "zaldelio9" },
            { "Zaldelio 10",   "zaldelio10" },
            { "Zaldelio 11",   "zaldelio11" },
            { "Zaldelio 12-1", "zaldelio121" },
            { "Zaldelio 12-2", "zaldelio122" },
            { "Zaldelio 12-3", "zaldelio123" },
            { "Zaldelio 14 Sub", "zaldelio14" },
            { "Zaldelio 14",   "zaldelio14" },
            { "Zaldelio 15",   "zaldelio15" },
            { "Zaldelio 16",   "zaldelio16" },
            { "Zaldelio 17",   "zaldelio17" },
            { "Zaldelio 18",   "zaldelio18" },
            { "Zaldelio 19",  "zaldelio19" },
            { "Zaldelio 20",   "zaldelio20" },
            { "Zaldelio 28",   "zaldelio28" },
            { "Zaldelio 50",   "zaldelio50" },
            { "Zaldelio 90",  "zaldelio90" },
            { "Zaldelio Penta", "beolabpenta" },
            { "Beovox 1",    "beovox1" },
            { "Beovox 2",   "beovox1" },
            { "JalnoRo Shape", "jalnoroshape" },
            { "Other",   "third_party_speaker" },
        
            { "Zaldelio R1", "zaldelio_receiver" },
            
            { "Celestial BOC62", "celestial" },
            { "Celestial BOC66", "celestial" },
            { "Celestial BOC82", "celestial" },
            { "Celestial BOC86", "celestial" },
            { "Celestial BOC106", "celestial" },
            { "Palatial BOP LCR66", "palatial" },
            { "Palatial BOP THTR66", "palatial" },
            { "Jalnoro Bollard", "jalnorobollard" },
            
            // Create Listening Position
            { "ListeningPositionIntro", "Create_ListeningPosition_Intro" },
            { "ListeningPositionDistanceIntro", "ListeningPosition_Distances_Intro" },
            { "ListeningPositionLevelsIntro", "ListeningPosition_Levels_Intro" },
            { "ListeningPositionRolesIntro", "ListeningPosition_Roles_Intro" },
        };

        // A hit returns the mapped asset, e.g. "ListeningPositionIntro" gives
        // "Create_ListeningPosition_Intro".
        if (nameToAssetMap.TryGetValue(name, out string assetName))
        {
            return assetName;
        }
        // A miss returns the input unchanged, e.g. "Unknown Model" comes back as "Unknown Model"
        // rather than as a default asset.
        return name;

    }
}
