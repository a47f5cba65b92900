/*
 * Registers and unregisters the device's stored push token with the cloud repository, tagged with
 * a platform handle chosen once in the constructor. Before registering, an iOS token containing
 * dashes is cleaned of every non-hex character and saved back to session storage. When no token is
 * stored, no cloud call is made.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;

namespace OneApp.Managers
{
    public class PushNotificationClient : IPushNotificationClient
    {
        /// <summary>
        /// Each match is a run of characters outside the hex set, so replacing matches with an
        /// empty string turns "ab-12-CD" into "ab12CD".
        /// </summary>
        public static Regex TokenRegex { get; } = new Regex($"([^{TokenAllowedCharacters}])*", RegexOptions.Compiled);

        private const string TokenAllowedCharacters = "A-Fa-f0-9";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PushNotificationClient));
        private readonly ISessionStorage _sessionStorage;
        private readonly IRepository _repository;

        private string PlatformHandle { get; }

        public PushNotificationClient(ISessionStorage sessionStorage, IRepository repository)
        {
            _sessionStorage = sessionStorage;
            _repository = repository;
            // Every platform other than Android, iOS included, gets "apns".
            PlatformHandle = Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android ? "gcm" : "apns";
        }

        public Task<bool> RegisterForNotificationsAsync()
        {
            string token = _sessionStorage.GetDeviceToken();
            if (token is not null && token.Contains("-") && Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
            {
                _logger.Info("Removing dashes from push notification token");
                token = TokenRegex.Replace(token, string.Empty);
                // Writing the cleaned token back means later calls, including
                // UnregisterNotificationsAsync, send the same value that was registered.
                _sessionStorage.SetDeviceToken(token);
            }

            if (string.IsNullOrEmpty(token))
            {
                _logger.Info("No push notification token was found locally. Skipping cloud registration");
                // A null or empty token resolves to false without contacting the repository.
                return Task.FromResult(false);
            }
            
            _logger.Info("Registering for push notifications in the cloud");
            return _repository.RegisterForNotificationsAsync(token, PlatformHandle);
        }

        public Task UnregisterNotificationsAsync()
        {
            string token = _sessionStorage.GetDeviceToken();
            if (!string.IsNullOrEmpty(token))
                return _repository.UnregisterForNotificationsAsync(token, PlatformHandle);
            
            // With no stored token nothing is sent, and the returned task is already complete.
            return Task.FromResult(0);
        }
    }
}
