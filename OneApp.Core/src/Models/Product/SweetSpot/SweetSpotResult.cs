namespace OneApp.Core.Models.Product.SweetSpot
{
    public enum SweetSpotResult
    {
        /// <summary>
        /// Result from calling on demand measurement, typically done on uneven stereo
        /// </summary>
        Success = 0,

        /// <summary>
        /// Result from calling on demand measurement, but that product which the measurement was called on is not active and hence no measurement was done.
        /// </summary>
        SuccessNotActive,

        /// <summary>
        /// Failed is 2, following the two success values.
        /// </summary>
        Failed,

        NoPermissions,

        UwbNotSupported,

        UwbNotEnabled,

        NotStereoPair,

        NotConnected,

        OnDemandTimedOut,

        /// <summary>
        /// The three Limits values are the last members; a new member added before them renumbers
        /// them.
        /// </summary>
        LimitsTooFar,

        LimitsTooClose,

        LimitsOutsideRatio,
        Active,
        Ready,
        SweetSpotDisableError,
        SweetSpotLimitsUnavailable,
        UnableToGetProductStatus,
        UwbError,
        Successful = Success,
        NotSupported = UwbNotSupported,
        UnsupportedHardware = UwbNotSupported,
        NotEnabled = UwbNotEnabled,
        NotInStereoConfig = NotStereoPair,
        NotPairedInStereo = NotStereoPair,
        OperationFailed = Failed,
        GrantPermissions = NoPermissions,
        NotReachable = NotConnected
    }
}
