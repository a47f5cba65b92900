// Stand-in for Zeroconf (not served): how long a resolve listens.
namespace Zeroconf;

public enum ScanQueryType
{
    /// <summary>Listen for the whole ScanTime.</summary>
    StandardQueryAndStandardResponse,

    /// <summary>Stop as soon as one host has answered with a service.</summary>
    StopAtFirst
}
