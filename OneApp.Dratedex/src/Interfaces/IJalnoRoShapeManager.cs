using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Managers.Sound;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Shape;

namespace OneApp.Dratedex.Interfaces;

/// <summary>
///   Creates and Controls a new instance of the wallStart configuration process.
/// </summary>
public interface IJalnoRoShapeManager
{
  /// <summary>
  ///   ToneActiveEvent will be called whenever a TileTone is activated or deactivated from another means
  /// </summary>
  event EventHandler<(ShapeTile tile, bool isActive)>? ToneActiveEvent;

  /// <summary>
  ///   Get the wall-start configuration process status from the product.
  /// </summary>
  /// <param name="product">Related product</param>
  /// <returns>Wall-start status information or null if wall-start is not supported</returns>
  Task<SoundWallInformation> ObtainSoundWallStatusAsync(IProduct product);

  /// <summary>
  ///   Checks if the soundwall is already configured
  /// </summary>
  Task<bool> IsAlreadyConfiguredAsync(IProduct product);

  /// <summary>
  ///   Gets the current soundwall state, including how and which tiles are playing.
  /// </summary>
  Task<ShapeProductStatus> GetShapeStatusAsync(IProduct product);

  /// <summary>
  ///   Sets the selected tile to start playing the test tone
  /// </summary>
  Task<bool> SetToneOnTileAsync(IProduct product, ShapeTile tile, bool activate);

  /// <summary>
  /// Product may be null. The result is null when no adapter is available.
  /// </summary>
  Task<ISoundWallAdapter?> GetSoundwallInterfaceAsync(IProduct? product);

  /// <summary>
  /// Polls until returnCondition holds, the timeout elapses or the token is cancelled. A null
  /// result means no matching status was obtained.
  /// </summary>
  Task<SoundWallStatusInfo?> WaitForSoundWallStatusAsync(IProduct product, TimeSpan timeout,
    CancellationToken cancellationToken, Predicate<SoundWallStatus> returnCondition);
}
