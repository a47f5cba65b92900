/*
 * Immutable stand details: whether a stand is present, plus its type, version string and serial
 * number.
 */
namespace OneApp.Core.Models.Product.TVStand;

public class StandInfo(bool gotStand, StandType standType, string version, string serialNumber)
{
    public bool GotStand { get; } = gotStand;

    public string Version { get; } = version;

    public string SerialNumber { get; } = serialNumber;

    public StandType StandType { get; } = standType;
}
