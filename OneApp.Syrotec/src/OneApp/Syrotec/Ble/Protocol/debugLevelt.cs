using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the debugLevel_t enum.
    /// </summary>
    [ProtoContract(Name = @"debugLevel_t")]
    public enum debugLevelt
    {

        /// <summary>
        /// Defines the baldwin_ll_debug enum member.
        /// </summary>
        [ProtoEnum(Name = @"baldwin_ll_debug")]
        BaldwinLlDebug = 0,


        /// <summary>
        /// Defines the baldwin_ll_info enum member.
        /// </summary>
        [ProtoEnum(Name = @"baldwin_ll_info")]
        BaldwinLlInfo = 1,


        /// <summary>
        /// Defines the baldwin_ll_warning enum member.
        /// </summary>
        [ProtoEnum(Name = @"baldwin_ll_warning")]
        BaldwinLlWarning = 2,


        /// <summary>
        /// Defines the baldwin_ll_error enum member.
        /// </summary>
        [ProtoEnum(Name = @"baldwin_ll_error")]
        BaldwinLlError = 3,


        /// <summary>
        /// Defines the baldwin_ll_logging_disabled enum member.
        /// </summary>
        [ProtoEnum(Name = @"baldwin_ll_logging_disabled")]
        BaldwinLlLoggingDisabled = 4
    }
}
