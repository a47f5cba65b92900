using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the deviceHistorySearch_t enum
    /// </summary>
    [ProtoContract(Name = @"deviceHistorySearch_t")]
    public enum deviceHistorySearcht
    {

        /// <summary>
        /// Defines the device_history_search_na enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_search_na")]
        DeviceHistorySearchNa = 0,


        /// <summary>
        /// Defines the device_history_search_first enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_search_first")]
        DeviceHistorySearchFirst = 1,


        /// <summary>
        /// Defines the device_history_search_next enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_search_next")]
        DeviceHistorySearchNext = 2,
    }
}
