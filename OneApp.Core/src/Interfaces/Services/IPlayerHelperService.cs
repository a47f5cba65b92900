/*
 * Contract for playback checks: whether a service's preconditions hold for a product, whether a
 * track is available, and a limit check on a list that returns a list of the same type.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;

namespace OneApp.Core.Interfaces.Services;

public interface IPlayerHelperService
{
  bool HasEligiblePreconditions(PlayerServiceTypesEnum service, IProductManager productManager);

  bool IsTrackAvailable(AppTrack trackViewModel);

  List<T> CheckTrackViewModelsLimit<T>(List<T> list);
}
