/*
 * Exposes the product's UWB API as boolean or tri-state results and keeps the latest distance,
 * direction and horizontal angle. A change event is raised on every assignment to these values.
 * Most commands go through ExecuteTaskAsync, which awaits the API task, logs failures and turns
 * them into false. Stopping a session, by mobile identifier or by session id, and deleting all
 * sessions pass Reset as a finalisation step. As a result, the three ranging values go back to
 * zero after such a call, whatever its outcome. GetConfigDataAsync packs the accessory
 * configuration into a byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Uwb;
using OneApp.Logging;
using OneApp.Mozart.Api;

namespace OneApp.Mozart.Managers
{
    internal class MozartUwbManager : IProductUwbManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartUwbManager");

        private readonly MozartUwbApi _api;

        /// <summary>
        /// Ranging state shared by the three properties. It is written only through UpdateValue, so
        /// each write raises the matching event.
        /// </summary>
        private float _distance;
        private float _horizontalAngle;
        private Vector3 _direction = Vector3.Zero;

        public MozartUwbManager(MozartApi mozartApi)
        {
            _api = mozartApi.UwbApi;
        }

        public event EventHandler<UwbValueChangedEventArgs<float>> DistanceChanged;
        public event EventHandler<UwbValueChangedEventArgs<Vector3>> DirectionChanged;
        public event EventHandler<UwbValueChangedEventArgs<float>> HorizontalAngleChanged;

        public float Distance
        {
            get => _distance;
            set => UpdateValue(ref _distance, value, DistanceChanged);
        }

        public Vector3 Direction
        {
            get => _direction;
            set => UpdateValue(ref _direction, value, DirectionChanged);
        }

        public float HorizontalAngle
        {
            get => _horizontalAngle;
            set => UpdateValue(ref _horizontalAngle, value, HorizontalAngleChanged);
        }

        public Task<bool> StartPairingToProductAsync(byte[] data, string mobileIdentifier, CancellationToken cancellationToken)
        {
            // The pairing data is sent Base64-encoded. The API call begins when this argument is
            // evaluated, before ExecuteTaskAsync awaits it.
            return ExecuteTaskAsync(_api.InitUwbMobileSessionsAsync(Convert.ToBase64String(data), mobileIdentifier, cancellationToken), nameof(MozartUwbApi.InitUwbMobileSessionsAsync));
        }

        public Task<bool> StopPairingToProductAsync(string mobileIdentifier, CancellationToken cancellationToken)
        {
            // Reset runs in ExecuteTaskAsync's finally block. The ranging values are therefore
            // zeroed, and their events raised, even when the stop request fails or throws.
            return ExecuteTaskAsync(_api.StopUwbMobileSessionsAsync(mobileIdentifier, cancellationToken), nameof(MozartUwbApi.StopUwbMobileSessionsAsync), _ => Reset());
        }

        public Task<bool> StopPairingToProductAsync(uint sessionId, CancellationToken cancellationToken)
        {
            return ExecuteTaskAsync(_api.StopUwbSessionAsync(sessionId, cancellationToken), nameof(MozartUwbApi.StopUwbSessionAsync), _ => Reset());
        }

        public async Task DeleteAllSessionsAsync(CancellationToken cancellationToken)
        {
            // Awaited only for completion; the boolean outcome is dropped, while Reset still runs.
            await ExecuteTaskAsync(_api.DeleteAllSessionsAsync(cancellationToken), nameof(MozartUwbApi.DeleteAllSessionsAsync), _ => Reset());
        }

        public async Task<byte[]> GetConfigDataAsync(CancellationToken cancellationToken)
        {
            try
            {
                MozartResponse<MozartUwbAccessoryConfiguration> response = await _api.GetConfigDataAsync(cancellationToken);
                if(response is not null && response.IsSuccessful)
                {
                    MozartUwbAccessoryConfiguration result = response.Result;
                    if(result is not null)
                    {
                        // The inner block is the ConfigData fields appended in a fixed order,
                        // ending with ClockDrift. Its element count is written into the outer
                        // header below.
                        List<byte> configData = new List<byte>()
                        .AddBytes(result.ConfigData.SpecVersionMajor)
                        .AddBytes(result.ConfigData.SpecVersionMinor)
                        .AddBytes(result.ConfigData.ManufacturerId)
                        .AddBytes(result.ConfigData.ModelId)
                        .AddBytes(result.ConfigData.MwVersion)
                        .AddByte(result.ConfigData.RangingRole)
                        .AddBytes(result.ConfigData.DeviceMacAddress)
                        .AddBytes(result.ConfigData.ClockDrift).ToList();

                        // The outer layout is CustomerSpecMajor, CustomerSpecMinor, one zero byte,
                        // ten zero bytes, the inner block's count passed to AddByte, and then the
                        // inner block itself. For example, an inner block of 20 bytes gives a
                        // count field of 20.
                        return new List<byte>()
                        .AddBytes(result.CustomerSpecMajor)
                        .AddBytes(result.CustomerSpecMinor)
                        .AddByte(0)
                        .AddBytes(new byte[10])
                        .AddByte(configData.Count)
                        .AddBytes(configData).ToArray();
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception while reading or packing, such as from a null ConfigData, is
                // logged at debug level. Execution then falls through to the empty result.
                _logger.Debug(() => $"Something went wrong creating the config object {exc}");
            }

            // An empty array is the single failure result. A null, unsuccessful or empty response
            // and any exception all end here.
            return Array.Empty<byte>();
        }

        public async Task<bool?> IsUwbAvailableAsync(CancellationToken cancellationToken)
        {
            MozartResponse<MozartUwbEnabled> response = await _api.GetUwbEnabledAsync(cancellationToken);
            // Availability needs only a successful read of the enabled endpoint. UWB counts as
            // available even when the reported Enabled is false.
            if (response is not null && response.IsSuccessful)
            {
                return true;
            }

            // A 404 status is taken as UWB being absent and returns false. Any other failure,
            // including a null response, is left undetermined and returns null.
            if(response?.ResponseError?.StatusCode == 404)
            {
                return false;
            }

            return null;
        }

        public async Task<bool?> GetUwbEnabledAsync(CancellationToken cancellationToken)
        {
            MozartResponse<MozartUwbEnabled> response = await _api.GetUwbEnabledAsync(cancellationToken);
            // Returns null when the read fails or the result is missing; otherwise returns the
            // reported Enabled value.
            return response is not null && response.IsSuccessful ? response.Result?.Enabled : null;
        }

        public Task<bool> SetUwbEnabledAsync(bool enabled, CancellationToken cancellationToken)
        {
            return ExecuteTaskAsync(_api.SetUwbEnabledAsync(enabled, cancellationToken), nameof(MozartUwbApi.SetUwbEnabledAsync));
        }

        public async Task<bool?> GetProximityPairingEnabledAsync(CancellationToken cancellationToken)
        {
            MozartResponse<MozartUwbProximityPairingEnabled> response = await _api.GetProximityPairingEnabledAsync(cancellationToken);
            return response is not null && response.IsSuccessful ? response.Result?.Enabled : null;
        }

        public Task<bool> SetProximityPairingEnabledAsync(bool enabled, CancellationToken cancellationToken)
        {
            return ExecuteTaskAsync(_api.SetProximityPairingEnabledAsync(enabled, cancellationToken), nameof(MozartUwbApi.SetProximityPairingEnabledAsync));
        }

        private void Reset()
        {
            Distance = 0;
            Direction = Vector3.Zero;
            HorizontalAngle = 0;
        }

        /// <summary>
        /// Assigns the value and raises the event unconditionally. Setting an unchanged value still
        /// notifies subscribers, so Reset always fires all three events.
        /// </summary>
        private void UpdateValue<T>(ref T field, T value, EventHandler<UwbValueChangedEventArgs<T>> changedEventHandler)
        {
            field = value;
            changedEventHandler?.Invoke(this, new UwbValueChangedEventArgs<T>(field));
        }

        /// <summary>
        /// Returns true only for a non-null, successful response. A failed response is logged with
        /// its error, and an exception is logged and swallowed. In every case, finalisation
        /// receives the final result.
        /// </summary>
        private async Task<bool> ExecuteTaskAsync(Task<MozartEmptyResponse> task, string apiName, Action<bool> finalisation = null)
        {
            bool result = false;
            try
            {
                MozartEmptyResponse response = await task;
                if (!response.IsSuccessful)
                {
                    _logger.Debug(() => $"{apiName} Error {response?.ResponseError}");
                }

                result = response is not null && response.IsSuccessful;
            }
            catch (Exception exc)
            {
                _logger.Debug(() => $"{apiName} Exception {exc}");
            }
            finally
            {
                finalisation?.Invoke(result);
            }

            return result;
        }
    }
}
