using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Shape;

namespace OneApp.Dratedex.Interfaces;

/// <summary>
///   Provides wall-start trigger mechanism, which starts the wall-start configuration process.
///   Implementation should get product information (wall-start status) via acquired interface
///   and execute loading of saved configuration.
/// </summary>
public interface IConfigurationLoader
{
  /// <summary>
  ///   Triggers the execution of wall-start configuration process.
  /// </summary>
  /// <param name="product">Acquired interface to RalvinexCommunicator.</param>
  /// <param name="soundWallAdapter">Connection adapter towards the product being configured.</param>
  /// <param name="callback">Service callback interface for process events.</param>
  /// <param name="configuration">
  ///   Shape configuration to be loaded.
  /// </param>
  /// <returns>Task or null.</returns>
  Task RunLoadConfigurationProcessAsync(IProduct product, ISoundWallAdapter soundWallAdapter,
    ShapeConfiguration configuration, string designToken, IShapeConfigurationCallback callback,
    CancellationToken cancellationToken);
}
