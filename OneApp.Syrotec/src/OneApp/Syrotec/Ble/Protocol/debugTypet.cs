using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the debugType_t enum.
    /// </summary>
    [ProtoContract(Name = @"debugType_t")]
    public enum debugTypet
    {

        /// <summary>
        /// Defines the debug_na enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_na")]
        DebugNa = 0,


        /// <summary>
        /// Defines the debug_usb_debug enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_usb_debug")]
        DebugUsbDebug = 1,


        /// <summary>
        /// Defines the debug_ahi_usb_hid enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_ahi_usb_hid")]
        DebugAhiUsbHid = 2,


        /// <summary>
        /// Defines the debug_live_stream enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_live_stream")]
        DebugLiveStream = 3,


        /// <summary>
        /// Defines the debug_level enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_level")]
        DebugLevel = 4,


        /// <summary>
        /// Defines the debug_supported_modules enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_supported_modules")]
        DebugSupportedModules = 5,


        /// <summary>
        /// Defines the debug_panic_report enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_panic_report")]
        DebugPanicReport = 6,


        /// <summary>
        /// Defines the debug_temperatures enum member.
        /// </summary>
        [ProtoEnum(Name = @"debug_temperatures")]
        DebugTemperatures = 7,
    }
}
