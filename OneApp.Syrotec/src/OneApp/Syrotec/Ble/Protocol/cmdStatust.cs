using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the cmdStatus_t enum
    /// </summary>
    [ProtoContract(Name = @"cmdStatus_t")]
    public enum cmdStatust
    {

        /// <summary>
        /// Defines the cmd_success enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_success")]
        CmdSuccess = 0,
        CmdOk = CmdSuccess,


        /// <summary>
        /// Defines the cmd_failure_not_supported enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_failure_not_supported")]
        CmdFailureNotSupported = 1,


        /// <summary>
        /// Defines the cmd_failure_invalid_parameters enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_failure_invalid_parameters")]
        CmdFailureInvalidParameters = 2,


        /// <summary>
        /// Defines the cmd_operation_busy enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_operation_busy")]
        CmdOperationBusy = 3,


        /// <summary>
        /// Defines the cmd_operation_not_permitted enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_operation_not_permitted")]
        CmdOperationNotPermitted = 4,


        /// <summary>
        /// Defines the cmd_insufficient_data enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_insufficient_data")]
        CmdInsufficientData = 5,


        /// <summary>
        /// Defines the cmd_communication_error enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_communication_error")]
        CmdCommunicationError = 6,


        /// <summary>
        /// Defines the cmd_unexpected_result enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_unexpected_result")]
        CmdUnexpectedResult = 7,


        /// <summary>
        /// Defines the cmd_limit_exceeded enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_limit_exceeded")]
        CmdLimitExceeded = 8,


        /// <summary>
        /// Defines the cmd_insufficient_memory enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_insufficient_memory")]
        CmdInsufficientMemory = 9,


        /// <summary>
        /// Defines the cmd_failure_other enum member
        /// </summary>
        [ProtoEnum(Name = @"cmd_failure_other")]
        CmdFailureOther = 100
    }
}
