namespace OneApp.Core.Models.Product.Preset;

/// <summary>
/// What a preset sets besides its content: listening mode, listening positions and volume. A
/// null value leaves that setting as it is.
/// </summary>
public class AtmosphereSettings
{
    public int? ListeningModeId { get; set; }

    public List<Guid>? ListeningPositionIds { get; set; }

    public int? Volume { get; set; }
}
