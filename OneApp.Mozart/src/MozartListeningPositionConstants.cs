namespace OneApp.Mozart;

/// <summary>
/// Constant values for Listening Position
/// </summary>
public class MozartListeningPositionConstants
{
    /// <summary>
    /// The max distance value for a Listening Position is 1500
    /// </summary>
    public const int MaxDistance = 1500;

    /// <summary>
    /// The max distance value for a legacy system (ZaldeLio 5, Jalnoro Balance) is 1000
    /// </summary>
    public const int LegacyMaxDistance = 1000;
}
