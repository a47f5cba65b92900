using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the deviceHistoryStatus_t enum
    /// </summary>
    [ProtoContract(Name = @"deviceHistoryStatus_t")]
    public enum deviceHistoryStatust
    {

        /// <summary>
        /// Defines the device_history_status_na enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_status_na")]
        DeviceHistoryStatusNa = 0,


        /// <summary>
        /// Defines the device_history_status_connected enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_status_connected")]
        DeviceHistoryStatusConnected = 1,


        /// <summary>
        /// Defines the device_history_status_disconnected enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_status_disconnected")]
        DeviceHistoryStatusDisconnected = 2,


        /// <summary>
        /// Defines the device_history_status_playing enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_status_playing")]
        DeviceHistoryStatusPlaying = 3,
    }
}
