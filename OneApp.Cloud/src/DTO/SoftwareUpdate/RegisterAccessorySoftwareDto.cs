/*
 * Immutable record of an accessory's observed software, set once through the constructor.
 */
namespace OneApp.Cloud.DTO.SoftwareUpdate;

public class RegisterAccessorySoftwareDto
{
    public string RelatedSerialNumber { get; }
    public string ObservedIdentifier { get; }
    public string SoftwareVersion { get; }
    public string Message { get; }
    public string State { get; }

    /// <summary>
    /// The fourth argument becomes State, and message is optional with a default of null. The
    /// argument order differs from the order of the properties.
    /// </summary>
    public RegisterAccessorySoftwareDto(string relatedSerialNumber, string observedIdentifier, string softwareVersion,
        string accessoryStates, string message = null)
    {
        RelatedSerialNumber = relatedSerialNumber;
        ObservedIdentifier = observedIdentifier;
        SoftwareVersion = softwareVersion;
        Message = message;
        State = accessoryStates;
    }
}
