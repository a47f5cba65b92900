/*
 * Sound-wall operations: support check, configuration push as object plus JSON, info read, tile
 * test tone, node count.
 */
using OneApp.Core.Models.Product.Shape;
using OneApp.Dratedex.Models.Sound;

namespace OneApp.Dratedex.Interfaces.Managers;

public interface ISoundWallSetup
{
  Task<bool> IsSupportedAsync();

  Task<bool> UpdateConfigurationAsync(ShapeConfiguration configuration, string configurationAsJson);


  Task<SoundWallInformation?> GetSoundwallInfoAsync();

  /// <summary>
  /// The tile parameter is nullable.
  /// </summary>
  Task<bool> SetTestToneAsync(ShapeTile? tile, bool activate);

  Task<int> GetNumberOfNodesAsync();
}
