using OneApp.Dratedex.Managers.Sound;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Models.Product.Shape;

namespace OneApp.Dratedex.Interfaces;

/// <summary>
/// Reaches the product either locally or remotely. UseIotHub reports which path this adapter uses.
/// </summary>
public interface ISoundWallAdapter
{
  bool UseIotHub { get; }

  public string Name { get; }

  /// <summary>
  ///   Get the soundwall information via the adapter from the product (local or remote)
  /// </summary>
  /// <returns>SoundWallInformation result object which is a mix of Codegen and Information model</returns>
  Task<SoundWallInformation?> GetInfoFromProductAsync();

  /// <summary>
  ///   Update the wall-start configuration via the adapter to the product (local or remote).
  /// </summary>
  /// <param name="configuration">Shape instance which is converted to JSON.</param>
  /// <param name="configurationAsJson">Configuration in json format</param>
  /// <returns>True on success else false</returns>
  Task<bool> UpdateConfigurationAsync(ShapeConfiguration configuration,
    string configurationAsJson);

  /// <summary>
  ///   Sets the selected tile to start playing the test tone
  /// </summary>
  Task<bool> SetTestToneAsync(ShapeTile? tile, bool activate);

  /// <summary>
  /// Checks the product's current state against the given configuration.
  /// </summary>
  Task<bool> ValidateAgainstConfigurationAsync(ShapeConfiguration configuration);

  /// <summary>
  /// Null when no status could be read.
  /// </summary>
  Task<ShapeProductStatus?> GetSoundwallProductStatusAsync();
}
