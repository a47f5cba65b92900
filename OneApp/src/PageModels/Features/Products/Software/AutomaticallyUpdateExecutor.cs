using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Products.Software;

/// <summary>
/// Writes the automatic-update choice to a product and to every secondary of its speaker link
/// group, so the whole group updates the same way. A failed write shows an error notification.
/// </summary>
public class AutomaticallyUpdateExecutor
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AutomaticallyUpdateExecutor));

    private readonly IAppServices _appServices;
    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;

    public AutomaticallyUpdateExecutor(IAppServices appServices, ISpeakerLinkGroupManager speakerLinkGroupManager)
    {
        _appServices = appServices;
        _speakerLinkGroupManager = speakerLinkGroupManager;
    }

    public void SetAutomaticallyUpdate(IProduct product, bool shouldAutomaticallyUpdate)
    {
        SetAutomaticallyUpdateAsync(product, shouldAutomaticallyUpdate)
            .RunNonBlocking(ex => _logger.Error(ex, "Failed setting automatic updates"));
    }

    private async Task SetAutomaticallyUpdateAsync(IProduct product, bool shouldAutomaticallyUpdate)
    {
        if (product?.SoftwareUpdate == null)
        {
            return;
        }

        var succeeded = await product.SoftwareUpdate.SetAutomaticallyUpdateAsync(shouldAutomaticallyUpdate);
        _logger.Info($"Product {product.FriendlyName} automatic updates set to {shouldAutomaticallyUpdate}: {succeeded}");

        var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(product) ?? new List<IProduct>();
        foreach (var secondaryProduct in secondaries)
        {
            var secondaryResult = await secondaryProduct.SoftwareUpdate.SetAutomaticallyUpdateAsync(shouldAutomaticallyUpdate);
            _logger.Info($"Product {secondaryProduct.FriendlyName} automatic updates set to {shouldAutomaticallyUpdate}: {secondaryResult}");
            succeeded &= secondaryResult;
        }

        if (!succeeded)
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralSomethingWentWrong, NotificationType.Error));
        }
    }
}
