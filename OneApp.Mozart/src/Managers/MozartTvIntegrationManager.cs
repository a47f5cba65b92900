/*
 * Reports whether the product is tied to a TV, either on request from the device info or as a
 * pushed event. The constructor subscribes to OnTvInfoChanged, so later TV-info notifications are
 * relayed through IntegrationChanged.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Bus;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.TvIntegration;
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.Info;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers
{
    internal class MozartTvIntegrationManager : IProductTvIntegrationManager
    {
        private MozartInfoApi _infoApi;
        private IMozartNotificationEvents _mozartNotificationEvents;

        public MozartTvIntegrationManager(MozartInfoApi infoApi, IMozartNotificationEvents mozartNotificationEvents)
        {
            _infoApi = infoApi;
            _mozartNotificationEvents = mozartNotificationEvents;
            _mozartNotificationEvents.OnTvInfoChanged += MozartNotificationEvents_OnTvInfoChanged;
        }

        public event EventHandler<TvIntegrationInfo> IntegrationChanged;

        public async Task<TvIntegrationInfo> GetIntegrationInfoAsync()
        {
            TvIntegrationInfo info = new TvIntegrationInfo();
            MozartResponse<MozartProductInformation> response = await _infoApi.GetDeviceInfo();
            // A failed or empty response still returns the default TvIntegrationInfo rather than
            // null, so callers always get an object.
            if (response is not null && response.IsSuccessful && response.Result is not null)
            {
                MozartLgeTvInformation lge = response.Result.Tv?.Lge;
                info.ScreenSize = lge?.ScreenSize;
                // Integration is inferred from a non-empty Lge DeviceId. A missing Tv or Lge
                // section gives false and a null ScreenSize.
                info.IsIntegrated = !string.IsNullOrEmpty(lge?.DeviceId);
            }
            return info;
        }

        private void MozartNotificationEvents_OnTvInfoChanged(object sender, NotificationEventArgs<MozartTvInfoEventData> e)
        {
            if (e is not null && e.Notification is { } data)
            {
                // The event payload sets only IsIntegrated, by comparing the integration value
                // with Lge. ScreenSize stays at its default, unlike in GetIntegrationInfoAsync.
                IntegrationChanged?.Invoke(this, new TvIntegrationInfo()
                {
                    IsIntegrated = data.Integration.Value == MozartTvIntegrationTypesValue.Lge,
                });
            }
        }
    }
}
