using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the deviceHistorySearchCriteria_t enum
    /// </summary>
    [ProtoContract(Name = @"deviceHistorySearchCriteria_t")]
    public enum deviceHistorySearchCriteriat
    {

        /// <summary>
        /// Defines the device_history_search_criteria_all enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_search_criteria_all")]
        DeviceHistorySearchCriteriaAll = 0,


        /// <summary>
        /// Defines the device_history_search_criteria_connected_only enum member
        /// </summary>
        [ProtoEnum(Name = @"device_history_search_criteria_connected_only")]
        DeviceHistorySearchCriteriaConnectedOnly = 1,
    }
}
