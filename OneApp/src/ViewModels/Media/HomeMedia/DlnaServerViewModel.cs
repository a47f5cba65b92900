/*
 * Row for a saved DLNA server whose account action removes it through the server manager, showing
 * a failed-to-remove error when the manager reports false.
 */
using OneApp.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Sources.Dlna.Models.Interfaces;
using OneApp.Utilities.Extensions;
using OneApp.Strings;

namespace OneApp.ViewModels.Media.HomeMedia;

public class DlnaServerViewModel : DlnaServerViewModelBase<IDlnaServer>
{
    #region Constructors

    public DlnaServerViewModel(IDlnaServerManager dlnaServerManager, INotificationManager notificationManager, IDlnaServer dlnaServer)
        : base(dlnaServerManager, notificationManager)
    {
        // A null server throws here, so DlnaServer is always set once construction ends.
        DlnaServer = dlnaServer.ThrowIfParameterIsNull(nameof(dlnaServer));

        AccountCommandFailureMessage = new NotificationMessage(FeatureResources.DlnaServerFailedToRemove, NotificationType.Error);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Rows match when their servers are equal; a null first row gives false, and a null second row
    /// compares the server with null.
    /// </summary>
    public static bool Comparison(DlnaServerViewModel? a, DlnaServerViewModel? b) => a?.DlnaServer.Equals(b?.DlnaServer) ?? false;

    #endregion

    #region Protected

    protected override Task<bool> PerformAccountTaskAsync(IDlnaServer dlnaServer)
    {
        return DlnaServerManager.RemoveDlnaServerAsync(dlnaServer);
    }

    #endregion
}
