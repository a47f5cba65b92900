/*
 * Exposes a Play speaker's power state, battery, wireless charging and automatic standby through
 * the shared portable-audio power interface. Each read or write goes through PlayProduct, so when
 * the base product isn't a Play product, reads return an empty LazyResultBlock and setters do
 * nothing. Power updates reach PowerStatusChanged by two paths: OnLoad attaches OnPowerChanged to
 * the power property, and InitAsync pushes the current state once. CleanUp detaches the same
 * handler.
 */
using System;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.SharedPortableAudio.Utilities;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Play.Api.Battery;
using OneApp.SharedPortableAudio.Interfaces.Managers;
using System.Threading.Tasks;
using OneApp.Core.Models;

namespace OneApp.Play.Managers.Power
{
    public class PlayAudioPowerManager : PortableAudioProductManagerBase, IPortableAudioPowerManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayAudioPowerManager));

        public PlayAudioPowerManager()
        {
            PowerCableStatusChanged?.Invoke(this, PowerCableStatus.Connected);
        }

        /// <summary>
        /// True only when the voice assistant info is non-null and its standby status is Enabled;
        /// any other status or a null value gives false.
        /// </summary>
        public LazyResultBlock<bool> AutomaticStandbyEnabled =>
            LazyResultBlock<bool>.FromTaskWithNullHandling(PlayProduct?.VoiceAssistantInfo?.ValueTask,
                gva => gva is { AutomaticStandbyStatus: AutomaticStandbyStatus.Enabled });

        public LazyResultBlock<bool> WirelessChargingEnabled => PlayProduct?.WirelessChargingProperty?.Value
                                                                ?? new LazyResultBlock<bool>();

        public async Task SetAutomaticStandbyEnabledAsync(bool isEnabled)
        {
            if (PlayProduct?.Gva is not null)
            {
                // Reads the current assistant value first so the write is built from the device's
                // present state with only the standby status changed.
                var value = await PlayProduct.Gva.Value.ValueTask;
                var newValue = value.Value.UpdatedWith(isEnabled ? AutomaticStandbyStatus.Enabled : AutomaticStandbyStatus.Disabled);
                await PlayProduct.Gva.WriteAsync(newValue);
            }
        }

        public async Task SetWirelessChargingEnabledAsync(bool isEnabled)
        {
            if (PlayProduct?.WirelessChargingProperty is not null)
            {
                await PlayProduct.WirelessChargingProperty.WriteAsync(isEnabled);
            }
        }

        /// <summary>
        /// Null when PortableProduct is missing or of another type, which is why every member
        /// guards with ?. before touching product properties.
        /// </summary>
        private PlayPortableAudioProduct PlayProduct => PortableProduct as PlayPortableAudioProduct;

        public LazyResultBlock<BlePowerState> PowerStatus =>
            PlayProduct?.PowerProperty?.Value ?? new LazyResultBlock<BlePowerState>();

        public LazyResultBlock<PlayBatteryData> BatteryLevelResult => PlayProduct?.BatteryProperty?.Value 
                                                                      ?? new LazyResultBlock<PlayBatteryData>();
        /// <summary>
        /// Always reports Connected; no product property is read for cable status.
        /// </summary>
        public LazyResultBlock<PowerCableStatus> CableStatusResult => new LazyResultBlock<PowerCableStatus>
                                                                            (PowerCableStatus.Connected);
        /// <summary>
        /// Returns null when the product has no battery property; otherwise it forces a fresh read
        /// and returns that read's value.
        /// </summary>
        public async Task<PlayBatteryData?> ReadCurrentBatteryLevelAsync()
        {
            var batteryProperty = PlayProduct?.BatteryProperty;
            if (batteryProperty is not null)
            {
                var lazyResultBlockWithException = await batteryProperty.ReadValueAsync();
                var result = await lazyResultBlockWithException.ValueTask;
                return result.Value;
            }

            return null;
        }

        protected override void OnLoad()
        {
            if (PlayProduct?.PowerProperty is not null)
            {
                PlayProduct.PowerProperty.ValueChanged += OnPowerChanged;
            }
        }

        /// <summary>
        /// Must remove the same handler that OnLoad attached, or the manager keeps receiving power
        /// events after cleanup.
        /// </summary>
        protected override void CleanUp()
        {
            if (PlayProduct?.PowerProperty is not null)
            {
                PlayProduct.PowerProperty.ValueChanged -= OnPowerChanged;
            }
        }

        protected override async Task InitAsync()
        {
            if (PlayProduct is not null)
            {
                // Seeds subscribers with the current power state so they don't have to wait for
                // the next change.
                var result = await PowerStatus.ValueTask;
                if (result?.IsSuccess is true)
                {
                    OnPowerChanged(this, result.Value);
                }
                else
                {
                    // A failed read only logs; no event is raised, so subscribers see nothing
                    // until the property changes.
                    _logger.Info("Failed initialize reading power");
                }
            }
        }

        private void OnPowerChanged(object sender, BlePowerState e)
        {
            // Re-raises with the manager as sender rather than the power property.
            PowerStatusChanged?.Invoke(this, e);
        }

        public event EventHandler<BlePowerState> PowerStatusChanged;
        public event EventHandler<PowerCableStatus> PowerCableStatusChanged;
    }
}
