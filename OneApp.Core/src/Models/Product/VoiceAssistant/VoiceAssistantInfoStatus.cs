namespace OneApp.Core.Models.Product.VoiceAssistant
{
    /// <summary>
    /// Undefined is zero, so a fresh status reads as Undefined and polling continues until a valid
    /// value arrives.
    /// </summary>
    public enum VoiceAssistantInfoStatus
    {
        /// <summary>
        /// This is initial state, discussed with SW-engine, if cannot handle this state, no VA engine will be started.
        /// Used as initial state when no status value has yet been read.
        /// Also used in case of failed reading of the status or received value is undefined.
        /// Continue polling until there are valid values.
        /// </summary>
        Undefined,

        /// <summary>
        /// Device is busy transitioning between VA states (i.e. in middle of disconnecting one state and taking the connection to second state).
        /// Wait and Retry..
        /// </summary>
        Busy,

        /// <summary>
        /// Device is in a state where the current (read) VA engine status is valid.
        /// </summary>
        Succes,
        NotSupported,
        Success = Succes,
        ProductIsBusyTryAgainLater = Busy
    }
}
