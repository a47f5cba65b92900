/*
 * Bundles nine app-wide dependencies behind one interface, so a consumer can take a single
 * dependency instead of nine. These are navigation, dialogs, storage, notifications, network,
 * device and external-app access, essentials, and the current device information.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.DeviceInfo;

namespace OneApp.Application.Interfaces.Services;

public interface IAppServices
{
    IAppEssentialsService AppEssentials { get; }

    INavigationService Navigation { get; }

    INotificationManager Notification { get; }

    IDialogService Dialog { get; }

    IStorageService Storage { get; }

    CoreDeviceInformation DeviceInformation { get; }

    IExternalAppService ExternalApp { get; }

    IDeviceService DeviceService { get; }

    INetworkService Network { get; }
}
