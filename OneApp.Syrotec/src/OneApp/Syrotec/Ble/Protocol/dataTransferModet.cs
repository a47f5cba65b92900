using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the dataTransferMode_t enum
    /// </summary>
    [ProtoContract(Name = @"dataTransferMode_t")]
    public enum dataTransferModet
    {

        /// <summary>
        /// Defines the mode_na enum member
        /// </summary>
        [ProtoEnum(Name = @"mode_na")]
        ModeNa = 0,
        /// <summary>
        /// Only the numeric values 1 and 2 are sent, so they must match the device and stay fixed.
        /// </summary>
        dfuOta = 1,
        transmissionTest = 2
    }
}
