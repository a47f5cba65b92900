/*
 * Forwards Bluetooth pairing queries and commands to MozartBluetoothPairingApi. It also turns
 * generic websocket notifications into a BluetoothPairingsChanged event. The constructor
 * subscribes to the notification handler and Dispose unsubscribes. Until Dispose is called, the
 * handler's event keeps a reference to this manager and keeps invoking OnNotification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Bluetooth;
using OneApp.Core.Models.Notification;
using OneApp.Mozart.Api.Source;
using OneApp.Mozart.Managers.Extensions;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers.Sources
{
    internal class MozartBluetoothPairingManager : IProductBluetoothPairingManager, IDisposable
    {
        private readonly MozartBluetoothPairingApi _api;
        private readonly IMozartNotificationHandler _notificationHandler;

        public MozartBluetoothPairingManager(MozartBluetoothPairingApi api, IMozartNotificationHandler mozartNotificationHandler)
        {
            _api = api;
            _notificationHandler = mozartNotificationHandler;

            AttachEventHandlers();
        }

        public event EventHandler BluetoothPairingsChanged;

        public async Task<List<BluetoothPairing>> GetBluetoothPairingsAsync()
        {
            MozartResponse<MozartBluetoothDeviceList> response = await _api.GetBluetoothParingsAsync();
            // A failed read yields an empty list rather than null. On success, each device item
            // becomes a BluetoothPairing built from its address and name.
            if (response.IsSuccessful)
            {
                return response.Result.Items.Select(i => new BluetoothPairing(i.Address, i.Name)).ToList();
            }

            return new List<BluetoothPairing>();
        }

        public async Task<bool> StartPairingAsync()
        {
            MozartEmptyResponse response = await _api.StartPairingAsync();
            return response.IsSuccessful;
        }

        public async Task<bool> DeleteBluetoothPairingAsync(string address)
        {
            MozartEmptyResponse response = await _api.DeleteBluetoothPairingAsync(address);
            return response.IsSuccessful;
        }

        /// <summary>
        /// Ends the subscription made in the constructor. Calling it more than once does nothing
        /// further, because removing a delegate that is not attached has no effect.
        /// </summary>
        public void Dispose()
        {
            DetachEventHandlers();
        }

        void AttachEventHandlers()
        {
            _notificationHandler.OnGenericNotificationEvent += OnNotification;
        }

        void DetachEventHandlers()
        {
            _notificationHandler.OnGenericNotificationEvent -= OnNotification;
        }

        void OnNotification(object sender, NotificationEventArgs<MozartWebsocketNotificationTagValue> e)
        {
            // Only the BluetoothDevices tag is relayed. The incoming notification args are passed
            // on as the event's EventArgs, and no device list is attached.
            if (e.Notification == MozartWebsocketNotificationTagValue.BluetoothDevices)
            {
                BluetoothPairingsChanged?.Invoke(this, e);
            }
        }
    }
}
