/*
 * Runs one SSDP search for media servers and raises NewDeviceAvailable for each announced device
 * whose description lists a ContentDirectory service. SearchForMediaServersAsync creates a fresh
 * locator, hooks DeviceAvailable and starts the search without awaiting it. It then polls every
 * 200 ms until the locator stops searching or the token is cancelled, and unhooks, stops and
 * disposes the locator at the end. Each announced device is handled on its own in DeviceAvailable,
 * which fetches the description over HTTP through GetDeviceInfoAsync before raising the event.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models;
using OneApp.Utilities.Threading;
using Rssdp;
using Rssdp.Infrastructure;

namespace OneApp.Sources.Dlna.Managers
{
    public class DlnaDiscovery
    {
        /// <summary>
        /// Assigned as the locator's notification filter, so only devices announcing this device
        /// type reach DeviceAvailable.
        /// </summary>
        private const string MediaServerFilter = "urn:schemas-upnp-org:device:MediaServer:1";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DlnaDiscovery");

        /// <summary>
        /// Created anew by each search and disposed in that search's finally block, so between
        /// searches it refers to a disposed locator.
        /// </summary>
        private SsdpDeviceLocatorBase _locator;

        /// <summary>
        /// Raised from DeviceAvailable only after the description has been fetched and checked,
        /// which can happen after the search itself has returned.
        /// </summary>
        public event EventHandler<DiscoveredDlnaServerInfo> NewDeviceAvailable;

        public async Task SearchForMediaServersAsync(TimeSpan discoveryTimeout, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                _locator = new SsdpDeviceLocator();
                // The handler and filter are set before listening starts, so the first
                // notifications are already filtered and handled.
                _locator.DeviceAvailable += DeviceAvailable;
                _locator.NotificationFilter = MediaServerFilter;
                _locator.StartListeningForNotifications();

                // The search is not awaited here; its failures are only logged, and the loop below
                // detects completion through IsSearching.
                BackgroundTask.RunNonBlocking(_locator.SearchAsync(discoveryTimeout),
                    (ex) => _logger.Error(ex, "Failed to perform DLNA discovery"));

                // Wait for search discoveryTimeout. Also consider "manual" search cancellation token.
                var isSearching = true;
                // Example: with a 5 s timeout the loop wakes about 25 times before IsSearching
                // turns false. Cancellation either ends the loop at its next check or makes
                // Task.Delay throw, which the catch below handles.
                while (isSearching && !cancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(200), cancellationToken);
                    isSearching = _locator.IsSearching;
                }
            }
            catch (Exception ex)
            {
                // Cancellation and setup failures are logged at debug level only, so the method
                // completes normally instead of throwing to the caller.
                _logger.Debug(() => $"Failed to search for media servers. {ex.GetType()} {ex.Message}");
            }
            finally
            {
                // Runs on success, failure and cancellation; the filter and handler are removed
                // before listening stops, so this locator reports no further devices.
                _locator.NotificationFilter = null;
                _locator.DeviceAvailable -= DeviceAvailable;
                _locator.StopListeningForNotifications();
                _locator.Dispose();
            }
        }

        /// <summary>
        /// Each notification starts its own description fetch. Nothing awaits this handler, so its
        /// exceptions are caught and logged here. A null result from GetDeviceInfoAsync ends the
        /// handler without raising the event.
        /// </summary>
        private async void DeviceAvailable(object sender, DeviceAvailableEventArgs e)
        {
            try
            {
                _logger.Debug(() => $"Device became available: {e.DiscoveredDevice.Usn}, querying description at {e.DiscoveredDevice.DescriptionLocation}");

                var watch = Stopwatch.StartNew();

                var deviceInfo = await GetDeviceInfoAsync(e.DiscoveredDevice);

                watch.Stop();
                _logger.Debug(() => $"Got device info in {watch.ElapsedMilliseconds} ms for server: {e.DiscoveredDevice.Usn}");

                if (deviceInfo == null)
                {
                    _logger.Debug(() => "Device info was null: " + e.DiscoveredDevice.Usn);
                    return;
                }

                _logger.Debug(() => $"Device type is {deviceInfo.Device.DeviceType} Url of device description: {deviceInfo.Device.Location}");
                OnNewDeviceAvailable(deviceInfo);
                _logger.Info("Device list was updated with the new device " + deviceInfo.Device.FriendlyName);
            }
            catch (TaskCanceledException)
            {
                _logger.Debug(() => $"Timeout when requesting description from {e.DiscoveredDevice.DescriptionLocation}");
            }
            catch (Exception ex)
            {
                _logger.Info(ex, "Got exception in DeviceAvailable: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the fetch fails, when no root device comes back,
        /// or when no service type contains ContentDirectory. A new HttpClient is created and
        /// disposed for each call.
        /// </summary>
        private async Task<DiscoveredDlnaServerInfo> GetDeviceInfoAsync(DiscoveredSsdpDevice device)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    var rootDevice = await device.GetDeviceInfo(httpClient);

                    _logger.Debug(
                        () =>
                            $"Root device is available {rootDevice != null} Root device information: {rootDevice?.FriendlyName}");

                    if (rootDevice == null)
                        return null;

                    // A substring test on the service type, so a ContentDirectory service of any
                    // version is accepted.
                    var contentDirectoryService = rootDevice.Services?.FirstOrDefault(s => s.ServiceType.Contains("ContentDirectory"));

                    if (contentDirectoryService == null)
                    {
                        _logger.Debug(
                            () => "contentDirectoryService is null - Services: " + string.Join(", ", rootDevice.Services.Select(x => x.ServiceType)));
                        return null;
                    }

                    return new DiscoveredDlnaServerInfo(rootDevice);
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Got exception in GetDeviceInfoAsync: " + ex.Message);
                return null;
            }
        }

        private void OnNewDeviceAvailable(DiscoveredDlnaServerInfo deviceInfo)
        {
            NewDeviceAvailable?.Invoke(this, deviceInfo);
        }
    }
}
