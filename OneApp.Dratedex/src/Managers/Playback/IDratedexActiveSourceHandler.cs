using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using ProductSource = OneApp.Core.Models.Product.Source.Source;

namespace OneApp.Dratedex.Managers.Playback;

/// <summary>
/// Observables emit each change along with its origin. SetActiveSourceError pushes the failure to
/// subscribers.
/// </summary>
public interface IDratedexActiveSourceHandler
{
  ProductSource? ActiveSource { get; }

  ProductSource? SecondarySource { get; }

  IObservable<Observation<ProductSource>> ActiveSourceObservable { get; }

  IObservable<Observation<ProductSource>> SecondarySourceObservable { get; }

  void SetActiveSource(ProductSource? source, EmissionOrigin app = EmissionOrigin.App);

  void SetActiveSourceError(Exception exception);

  /// <summary>
  /// Returns the PlayQueue id that is expected when the source has been activated.
  /// </summary>
  string? GetExpectedPlayQueueId();

  /// <summary>
  /// Reads the source from the product instead of the cached ActiveSource.
  /// </summary>
  Task<ProductSource?> GetActiveSourceAsync();
}
