using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Models.Product.Shape;

using System.Diagnostics.CodeAnalysis;

namespace OneApp.Dratedex.Managers.Sound;

/// <summary>
/// Status of a modular wall speaker installation, with design id and name that a configuration can
/// override.
/// </summary>
public class ShapeProductStatus
{
    private readonly string? _designId;
    private readonly string? _name;
    private readonly SoundWallInformation _information;

    public ShapeProductStatus(SoundWallInformation information, int numberOfAmplifiers, string? designId = null, string? name = null)
    {
        _information = information;
        NumberOfAmplifiers = numberOfAmplifiers;
        _designId = designId;
        _name = name;
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public SoundWallStatus SoundWallStatus => _information.Status;

    public int NumberOfAmplifiers { get; }
    /// <summary>
    /// A design id or name passed in wins; otherwise the value reported by the wall itself is used.
    /// </summary>
    public string? DesignId => _designId ?? _information.DesignId;
    public string? Name => _name ?? _information.Name;
    public string? ErrorMessage => _information.ErrorMessage;
    public string? A2BStatus => _information.A2BStatus;

    /// <summary>
    /// Complete only when the wall reports Complete and a design id is known from either source.
    /// </summary>
    public bool IsComplete => SoundWallStatus == SoundWallStatus.Complete && string.IsNullOrEmpty(DesignId) is false;

    public ShapeProductStatus WithConfigurationInformation(ShapeConfiguration? configurationDto)
    {
        // The configuration's read-write token becomes the design id; a null configuration falls
        // back to the wall's own values.
        return new ShapeProductStatus(_information, this.NumberOfAmplifiers, configurationDto?.ReadWriteToken, configurationDto?.Name);
    }

    public override string ToString()
    {
        return $"Design: {DesignId}, Status: {SoundWallStatus}, ErrorMessage: {ErrorMessage}, A2BStatus: {A2BStatus}";
    }
}
