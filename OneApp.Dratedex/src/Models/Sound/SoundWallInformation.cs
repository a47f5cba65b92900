using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

namespace OneApp.Dratedex.Models.Sound;

/// <summary>
/// Sound wall status. The primary constructor sets only status, design id and name; the response
/// constructor also fills the error and A2B fields and flags the extended information.
/// </summary>
public class SoundWallInformation(SoundWallStatus status, string? designId = null, string? name = null)
{
    public const string MismatchError = "MismatchError";

    public SoundWallInformation(SoundWallInformationResponse response)
        : this(response.Status, response.DesignId, response.ShapeName)
    {
        HasExtendedInformation = true;
        Status = response.Status;
        DesignId = response.DesignId;
        Name = response.ShapeName;
        A2BStatus = response.A2BStatus;
        ErrorMessage = response.ErrorMessage;
    }

    /// <summary>
    /// Gets the Sound Wall status
    /// </summary>
    public SoundWallStatus Status { get; } = status;

    /// <summary>
    /// Gets a value indicating if the info block has extended information
    /// </summary>
    public bool HasExtendedInformation { get; }

    public string? DesignId { get; } = designId;

    /// <summary>
    /// Returns the name of the SoundWall.
    /// </summary>
    public string? Name { get; } = name;

    public string? ErrorMessage { get; }

    public string? A2BStatus { get; }

    /// <summary>
    /// True when Status matches any of the given states; an empty list always yields false.
    /// </summary>
    public bool IsInStates(params SoundWallStatus[] statuses) => statuses.Any(status => Status == status);

    public override string ToString()
    {
        return $"Status={Status} {ErrorMessage} {A2BStatus}";
    }
}
