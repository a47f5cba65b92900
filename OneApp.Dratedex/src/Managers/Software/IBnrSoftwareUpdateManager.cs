using System.Reactive;
using OneApp.Dratedex.Api.Types;
using OneApp.Core.Models.Common;

namespace OneApp.Dratedex.Managers.Software;

/// <summary>
/// Progress is null when no progress is known.
/// </summary>
public interface IBnrSoftwareUpdateManager
{
#region observable
  IObservable<Observation<SoftwareUpdateState>> SoftwareUpdateObservable { get; }
#endregion

#region parameters
  SoftwareUpdateState CurrentUpdateState { get; }
  int? Progress { get; }
#endregion

#region functions
  Task<ProductSoftwareUpdateInfo> CheckForUpdateAvailableAsync();

  /// <summary>
  /// Triggers the update.
  /// Failing this function call means that the update trigger wasn't succesful.
  /// </summary>
  Task<bool> TriggerUpdateAsync();

  Task<ProductSoftwareUpdateInfo> GetProductSoftwareUpdateInfoAsync();
#endregion
}
