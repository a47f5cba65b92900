/*
 * Holds Chromecast setup state: the source id, two consent flags and the cast version string.
 */
namespace OneApp.Core.Models.ChromeCast;

public class ChromeCastSetupInfo
{
    public string SourceId { get; set; }

    public bool HasShareUsageData { get; set; }
    
    public bool HasAcceptedTermsAndConditions { get; set; }
    
    public string CastVersion { get; set; }
}
