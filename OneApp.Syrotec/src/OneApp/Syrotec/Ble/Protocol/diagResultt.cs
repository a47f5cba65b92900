using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the diagResult_t enum.
    /// </summary>
    [ProtoContract(Name = @"diagResult_t")]
    public enum diagResultt
    {


        /// <summary>
        /// Defines the diagSuccess enum member.
        /// </summary>
        diagSuccess = 0,


        /// <summary>
        /// Defines the diagFail enum member.
        /// </summary>
        diagFail = 1,


        /// <summary>
        /// Defines the diagUnimplemented enum member.
        /// </summary>
        diagUnimplemented = 2,


        /// <summary>
        /// Defines the diagTimeout enum member.
        /// </summary>
        diagTimeout = 3,


        /// <summary>
        /// Defines the diagInvalidDeviceId enum member.
        /// </summary>
        diagInvalidDeviceId = 4,


        /// <summary>
        /// Defines the diagUnavailable enum member.
        /// </summary>
        diagUnavailable = 5,


        /// <summary>
        /// Defines the diagUnknown enum member.
        /// </summary>
        diagUnknown = 6,


        /// <summary>
        /// Defines the diagDeviceIdMismatch enum member.
        /// </summary>
        diagDeviceIdMismatch = 7,


        /// <summary>
        /// Defines the diagNumResults enum member.
        /// </summary>
        diagNumResults = 8,
    }
}
