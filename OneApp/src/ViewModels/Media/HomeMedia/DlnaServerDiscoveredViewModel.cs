/*
 * Row for a discovered DLNA server whose account action adds the server through the server
 * manager, showing a failed-to-add error when the manager reports false.
 */
using OneApp.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Sources.Dlna.Models;
using OneApp.Utilities.Extensions;
using OneApp.Strings;

namespace OneApp.ViewModels.Media.HomeMedia;

public class DlnaServerDiscoveredViewModel : DlnaServerViewModelBase<DlnaServer>
{
    #region Constructors

    public DlnaServerDiscoveredViewModel(IDlnaServerManager dlnaServerManager, INotificationManager notificationManager, DlnaServer dlnaServer)
        : base(dlnaServerManager, notificationManager)
    {
        // A null server throws here, so DlnaServer is set for the lifetime of the row.
        DlnaServer = dlnaServer.ThrowIfParameterIsNull(nameof(dlnaServer));

        AccountCommandFailureMessage = new NotificationMessage(FeatureResources.DlnaServerFailedToAdd, NotificationType.Error);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Rows match when their servers are equal; a null first row gives false, and a null second row
    /// compares the server with null.
    /// </summary>
    public static bool Comparison(DlnaServerDiscoveredViewModel? a, DlnaServerDiscoveredViewModel? b) => a?.DlnaServer.Equals(b?.DlnaServer) ?? false;

    #endregion

    #region Protected

    protected override Task<bool> PerformAccountTaskAsync(DlnaServer dlnaServer)
    {
        return DlnaServerManager.AddDlnaServerAsync(dlnaServer);
    }
    #endregion
}
