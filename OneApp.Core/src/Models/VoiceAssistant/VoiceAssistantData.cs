/*
 * Read-only snapshot of voice assistant state: assistant status, assistant update status,
 * automatic standby and wind noise reduction. Factories build it per device source and fill unset
 * fields with defaults, and each UpdatedWith returns a new snapshot with one field replaced and
 * the other three copied, so holders of an older instance see no change.
 */
namespace OneApp.Core.Models.VoiceAssistant
{
#pragma warning disable SA1201 // elements must appear in the correct order
#pragma warning disable SA1402 // File may only contain a single type

    /// <summary>
    /// Represents status of voice assistant.
    /// </summary>
    public class VoiceAssistantData
    {
        public VoiceAssistantStatusEnum VoiceAssistantStatus { get; private set; }

        public GVAOTAStatus GVAOTAStatus { get; private set; }

        public AutomaticStandbyStatus AutomaticStandbyStatus { get; private set; }

        public WindNoiseReduction WindNoiseReduction { get; private set; }

        /// <summary>
        /// Standby and wind noise reduction default to Off when the caller omits them.
        /// </summary>
        public static VoiceAssistantData FromPlay(VoiceAssistantStatusEnum gvaStatus, GVAOTAStatus gvaOtaStatus, AutomaticStandbyStatus automaticStandbyStatus = AutomaticStandbyStatus.Off, WindNoiseReduction windNoiseReduction = WindNoiseReduction.Off)
            => new()
            {
                VoiceAssistantStatus = gvaStatus,
                GVAOTAStatus = gvaOtaStatus,
                AutomaticStandbyStatus = automaticStandbyStatus,
                WindNoiseReduction = windNoiseReduction
            };

        /// <summary>
        /// Baldwin does not use AutomaticStandByStatus for voice assistant. Instead the app uses different BLE Getter to get VA status.
        /// </summary>
        public static VoiceAssistantData FromBaldwin(VoiceAssistantStatusEnum gvaStatus)
            => new()
            {
                VoiceAssistantStatus = gvaStatus,
                GVAOTAStatus = GVAOTAStatus.OTANotInProgress,
                AutomaticStandbyStatus = AutomaticStandbyStatus.Off
            };

        /// <summary>
        /// Only the status is set; the other three properties keep their enum default values,
        /// whatever members those are.
        /// </summary>
        public static VoiceAssistantData FromSimulation(VoiceAssistantStatusEnum gvaStatus)
            => new()
            {
                VoiceAssistantStatus = gvaStatus,
            };

        /// <summary>
        /// Replaces only the assistant status; callers use this instead of setting properties,
        /// since the setters are private.
        /// </summary>
        public VoiceAssistantData UpdatedWith(VoiceAssistantStatusEnum gvaStatus)
            => new()
            {
                VoiceAssistantStatus = gvaStatus,
                AutomaticStandbyStatus = AutomaticStandbyStatus,
                GVAOTAStatus = GVAOTAStatus,
                WindNoiseReduction = WindNoiseReduction
            };

        /// <summary>
        /// Same copy-and-replace pattern for standby; a new property must also be copied in all
        /// three UpdatedWith methods, or it resets to its default here.
        /// </summary>
        public VoiceAssistantData UpdatedWith(AutomaticStandbyStatus automaticStandby)
            => new()
            {
                VoiceAssistantStatus = VoiceAssistantStatus,
                AutomaticStandbyStatus = automaticStandby,
                GVAOTAStatus = GVAOTAStatus,
                WindNoiseReduction = WindNoiseReduction
            };

        public VoiceAssistantData UpdatedWith(WindNoiseReduction windNoiseReduction)
            => new()
            {
                VoiceAssistantStatus = VoiceAssistantStatus,
                AutomaticStandbyStatus = AutomaticStandbyStatus,
                GVAOTAStatus = GVAOTAStatus,
                WindNoiseReduction = windNoiseReduction
            };
    }
}
