/*
 * Converts the four-byte voice assistant characteristic to and from VoiceAssistantData. Positions
 * 0 to 3 carry assistant status, update progress, automatic standby and wind noise reduction. The
 * configuration passed in is kept so that both decoding and encoding can skip the standby byte on
 * products without automatic standby.
 */
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.SharedPortableAudio.Services;

namespace OneApp.Play.Api.GVA
{
    public class GVAProperty : ByteArrayProperty<VoiceAssistantData, VoiceAssistantData>
    {
        private readonly PortableAudioCapabilities _productConfiguration;

        public GVAProperty(Func<Task<ICharacteristic>> characteristicTask,
            PortableAudioCapabilities productConfiguration,
            bool notifyPropertyChanged = true) : base(characteristicTask, productConfiguration, notifyPropertyChanged)
        {
            _productConfiguration = productConfiguration;
        }

        protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        {
            // The voice assistant flag is read from the argument, but the standby flag comes from
            // the configuration stored at construction.
            return productConfiguration?.SupportsVoiceAssistant == true || _productConfiguration.SupportsAutomaticStandby;
        }

        protected override VoiceAssistantData InnerRead(byte[] data)
        {
            // A null array or any other length yields a default VoiceAssistantData rather than an
            // exception.
            if (data != null && data.Length == 4)
            {
                // Unknown status bytes fall back to On, so a byte of 7 reads as On.
                VoiceAssistantStatusEnum voiceAssistantStatus = data[0] switch
                {
                    0 => VoiceAssistantStatusEnum.On,
                    1 => VoiceAssistantStatusEnum.Sleep,
                    2 => VoiceAssistantStatusEnum.Off,
                    3 => VoiceAssistantStatusEnum.Error,
                    _ => VoiceAssistantStatusEnum.On
                };

                // Any nonzero byte means an update is in progress.
                var otaState = data[1] > 0 ? GVAOTAStatus.InProgress : GVAOTAStatus.NoChange;
                var automaticStandbyStatus = _productConfiguration.SupportsAutomaticStandby ? GetAutomaticStandby(data[2]) : AutomaticStandbyStatus.Disabled;
                // Only the exact value 1 means On, so 2 or 255 read as Off.
                var windReductionStatus = data[3] == 1 ? WindNoiseReduction.On : WindNoiseReduction.Off;

                return VoiceAssistantData.FromPlay(voiceAssistantStatus, otaState, automaticStandbyStatus, windReductionStatus);
            }

            return new VoiceAssistantData();
        }

        protected override byte[] InnerWrite(VoiceAssistantData result)
        {
            // Always and On both encode as 0, so Always reads back as On.
            byte gensetState = result.VoiceAssistantStatus switch
            {
                VoiceAssistantStatusEnum.On => 0,
                VoiceAssistantStatusEnum.Always => 0,
                VoiceAssistantStatusEnum.Sleep => 1,
                VoiceAssistantStatusEnum.Off => 2,
                VoiceAssistantStatusEnum.Error => 3,
                _ => 0
            };

            //When enabling/disabling via app OTA status should be 0
            byte otaStatus = 0;
            //When enabling/disabling via app automatic standby should be 0 unless _productConfiguration supports Automatic Standby
            byte automaticStandby = _productConfiguration.SupportsAutomaticStandby ? ToByte(result.AutomaticStandbyStatus) : (byte)0;
            byte windNoiseReductionStatus = (byte)(result.WindNoiseReduction == WindNoiseReduction.On ? 1 : 0);

            // Example: status Sleep, standby Enabled on a supporting product and wind reduction On
            // give [1, 0, 1, 1].
            return [gensetState, otaStatus, automaticStandby, windNoiseReductionStatus];
        }

        private AutomaticStandbyStatus GetAutomaticStandby(byte byteValue)
        {
            return byteValue switch
            {
                0 => AutomaticStandbyStatus.Disabled,
                1 => AutomaticStandbyStatus.Enabled,
                2 => AutomaticStandbyStatus.BeforeLink,
                _ => AutomaticStandbyStatus.Disabled,
            };
        }

        /// <summary>
        /// This is the inverse of GetAutomaticStandby for the three known values, and anything else
        /// writes 0.
        /// </summary>
        private byte ToByte(AutomaticStandbyStatus automaticStandbyStatus) => automaticStandbyStatus switch
        {
            AutomaticStandbyStatus.Disabled => 0,
            AutomaticStandbyStatus.Enabled => 1,
            AutomaticStandbyStatus.BeforeLink => 2,
            _ => 0
        };
    }
}
