/*
 * Reads and changes a device's remote-control pairings through its device and zone APIs, and keeps
 * a cached Pairing snapshot that PairingChanged announces. Most public methods fetch a fresh
 * pairing profile through GetRemoteControlPairingAsync and then either map it or build a modify or
 * delete request from it. A remote-control notification of any kind refreshes the cached snapshot.
 * A notification whose reason is Paired also raises Paired with the device name first. The
 * configure-item operations are routed to DebugTask rather than to the device.
 */
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Device;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using OneApp.Dratedex.Api.Device.Profiles.RemoteControl;
using OneApp.Dratedex.Api.Notification;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Models.Notification;
using OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;
using OneApp.Logging;
using OneApp.Dratedex.Api.Zone;

namespace OneApp.Dratedex.Managers.Remote
{
    public class DratedexRemoteControlManager : IProductRemoteControlManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexRemoteControlManager");
        public event EventHandler<EventArgs> PairingChanged;
        public event EventHandler<string> Paired;
        private readonly ZoneApi _zoneApi;
        private readonly DeviceApi _deviceApi;
        private readonly IRalvinexNotifyClient _notificationClient;
        
        /// <summary>
        /// The handler is attached here, so pairing notifications can arrive and refresh Pairing as
        /// soon as construction ends, even before InitPairingAsync is called.
        /// </summary>
        public DratedexRemoteControlManager(BnrProtocolApi bnrProtocolApi, ProductInfo productInfo, IRalvinexNotifyClient notificationClient)
        {
            _deviceApi = bnrProtocolApi.DeviceApi;
            _zoneApi = bnrProtocolApi.ZoneApi;
            _notificationClient = notificationClient;
            _notificationClient.RemoteControlNotification += HandleRemoteControlNotification;
        }

        public RemoteControlPairingStatus Pairing { get; private set; }

        public async Task<bool> InitPairingAsync()
        {
            var result = await GetRemoteControlPairingAsync();
            // PairedItems becomes null when the profile or its Paired list is null, so subscribers
            // must handle a null list as well as an empty one.
            Pairing = new RemoteControlPairingStatus() { 
                PairedItems = result?.Paired?.Select(s => new RemoteControlPairingItem() { 
                    Id = s.Id, 
                    DeviceAddress = s.DeviceAddress,
                    Name = FixName(s.DeviceName)
                }).ToList()
            };

            PairingChanged?.Invoke(this, EventArgs.Empty);
            // Pairing is assigned a new object just above, so this returns true whenever the fetch
            // completes without throwing.
            return Pairing != null;
        }

        public async Task<List<RemoteControlPairingItem>> GetBluetoothPairingsAsync()
        {
            var result = await GetRemoteControlPairingAsync();
            return result?.Paired?.Select(s => new RemoteControlPairingItem()
            {
                Id = s.Id,
                DeviceAddress = s.DeviceAddress,
                Name = FixName(s.DeviceName)
            })
            .ToList();
        }

        public async Task<bool> SetPairingModeAsync(bool pairingMode)
        {
            // The modify request is built from the settings the device reports now. It returns
            // false if there are no settings, if no request can be built, or if the response is
            // not successful.
            var presetPairing = (await GetRemoteControlPairingAsync())?.Settings;
            if (presetPairing != null)
            {
                var request = presetPairing.BuildModifyRequest(pairingMode);
                if (request == null)
                {
                    return false;
                }

                var response = await request.ExecuteAsync();

                if (response?.IsSuccessful == true)
                {
                    return true;
                }
            }
            return false;
        }


        public async Task<bool> DeletePairingAsync(string macAddress)
        {
            var remotePairing = await GetRemoteControlPairingAsync();
            // The address is compared with string.Equals, which is ordinal and case-sensitive, so
            // a MAC address written in different letter case does not match and the method returns
            // false.
            var pairedDevice = remotePairing?.Paired?.FirstOrDefault(s => s.DeviceAddress?.Equals(macAddress) == true);

            if (pairedDevice is null)
            {
                return false;
            }

            var request = pairedDevice.BuildDeleteRequest();
            if (request == null)
            {
                _logger.Error("Coudn't delete remote control. Request is DeleteRequest is null.");
                return false;
            }

            var response = await request.ExecuteAsync();
            if (response?.IsSuccessful != true)
            {
                _logger.Error($"Coudn't delete remote control. Response wasn't successful.");
                return false;
            }

            return true;
        }

        public Task<List<RemoteControlConfigureItem>> GetConfigureRemoteItemsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(new List<RemoteControlConfigureItem>());
        }

        public Task<bool> MoveRemoteItemAsync(string id, string parentId, string nextId)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<RemoteControlConfigureItem> GetConfiguredRemoteItemByIdAsync(string id)
        {
            return DebugTask.ShouldNotBeCalledAsync(new RemoteControlConfigureItem());
        }

        public Task<bool> UpdateRemoteItemNameAsync(string id, string name)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public async Task<bool> UpdateRemoteItemEnableAsync(string id, bool enable)
        {
            // This switches the zone's source with this id in or out of use. A missing zone API or
            // request gives false without any call being made.
            var request = _zoneApi?.SourcesResource.BuildSourceInUseModifyRequest(id, enable);
            if (request == null)
            {
                return false;
            }

            var response = await request.ExecuteAsync();
            return response.IsSuccessful;
        }

        public async Task<bool> IsRemoteControlPairedAsync(bool useCachedValue = false)
        {
            var pairing = await GetRemoteControlPairingAsync();
            // A null profile or a null list makes the lifted comparison false, so the result is
            // true only when at least one paired device is listed.
            return pairing?.Paired?.Count > 0;
        }

        public Task<bool> UpdateRemoteItemActionAsync(string id, string contentId)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        private async Task<RemoteControlPairing> GetRemoteControlPairingAsync()
        {
            // A missing API and a failed response both give an empty RemoteControlPairing. A
            // successful response with no body gives null, which is why callers use
            // null-conditional access.
            var request = _deviceApi?.GetRemoteControlPairingProfile();
            if (request == null)
            {
                return new RemoteControlPairing();
            }

            var response = await request.ExecuteAsync();
            if (response.IsSuccessful)
            {
                return response.Body()?.RemoteControlPairing;
            }

            return new RemoteControlPairing();
        }

        /// <summary>
        /// Because this is an async void event handler, the refresh runs after the handler returns
        /// to the notifier. Exceptions from InitPairingAsync are not passed back to the event
        /// source.
        /// </summary>
        private async void HandleRemoteControlNotification(object sender, NotificationEventArgs<RemoteControlNotification> e)
        {
            var remoteControlNotification = e.Notification;

            if (remoteControlNotification != null)
            {
                var data = remoteControlNotification.Data;
                if(data?.Reason == RemoteControlReason.Paired)
                {
                    // Paired is raised before the refresh, so its subscribers run while Pairing
                    // still holds the old snapshot. The name comes straight from the notification
                    // and can be null.
                    Paired?.Invoke(this, data.RemoteControl?.DeviceName);
                }
                await InitPairingAsync();
            }
        }

        private static string FixName(string name)
        {
            // Lowercasing first makes ToTitleCase recase words written in all capitals. For
            // example, "LIVING ROOM" becomes "Living Room" and a null name becomes an empty
            // string.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(name?.ToLower() ?? string.Empty);
        }
    }
}
