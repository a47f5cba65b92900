/*
 * Wired speaker scan states with no wire-string attributes; Unknown (0) is the default.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired
{
    public enum SpeakerScanType
    {
        Unknown = 0,

        NotInitiated = 1,
    
        InProgress = 2,

        Complete = 3,
    }
}
