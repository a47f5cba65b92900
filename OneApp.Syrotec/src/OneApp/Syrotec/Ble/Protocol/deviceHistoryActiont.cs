using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the deviceHistoryAction_t enum
    /// </summary>
    [ProtoContract(Name = @"deviceHistoryAction_t")]
    public enum deviceHistoryActiont
    {

        /// <summary>
        /// Defines the device_history_action_na enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_action_na")]
        DeviceHistoryActionNa = 0,


        /// <summary>
        /// Defines the device_history_action_connect enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_action_connect")]
        DeviceHistoryActionConnect = 1,


        /// <summary>
        /// Defines the device_history_action_disconnect enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_action_disconnect")]
        DeviceHistoryActionDisconnect = 2,


        /// <summary>
        /// Defines the device_history_action_remove enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_action_remove")]
        DeviceHistoryActionRemove = 3,
    }
}
