using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the debugModule_t enum
    /// </summary>
    [ProtoContract(Name = @"debugModule_t")]
    public enum debugModulet
    {

        /// <summary>
        /// Defines the debug_module_analytics enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_analytics")]
        DebugModuleAnalytics = 0,


        /// <summary>
        /// Defines the debug_module_accel enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_accel")]
        DebugModuleAccel = 1,


        /// <summary>
        /// Defines the debug_module_led enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_led")]
        DebugModuleLed = 2,


        /// <summary>
        /// Defines the debug_module_interaction_selection enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_interaction_selection")]
        DebugModuleInteractionSelection = 3,


        /// <summary>
        /// Defines the debug_module_bitserial enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_bitserial")]
        DebugModuleBitserial = 4,


        /// <summary>
        /// Defines the debug_module_user_control enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_user_control")]
        DebugModuleUserControl = 5,


        /// <summary>
        /// Defines the debug_module_mute enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_mute")]
        DebugModuleMute = 6,


        /// <summary>
        /// Defines the debug_module_macinnis enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_macinnis")]
        DebugModuleMacinnis = 7,


        /// <summary>
        /// Defines the debug_module_main enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_main")]
        DebugModuleMain = 8,


        /// <summary>
        /// Defines the debug_module_as3460 enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_as3460")]
        DebugModuleAs3460 = 9,


        /// <summary>
        /// Defines the debug_module_ia8201 enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_ia8201")]
        DebugModuleIa8201 = 10,


        /// <summary>
        /// Defines the debug_module_alutouch enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_alutouch")]
        DebugModuleAlutouch = 11,


        /// <summary>
        /// Defines the debug_module_iqs269 enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_iqs269")]
        DebugModuleIqs269 = 12,


        /// <summary>
        /// Defines the debug_module_eeprom enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_eeprom")]
        DebugModuleEeprom = 13,


        /// <summary>
        /// Defines the debug_module_authentication enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_authentication")]
        DebugModuleAuthentication = 14,


        /// <summary>
        /// Defines the debug_module_sessions enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_sessions")]
        DebugModuleSessions = 15,


        /// <summary>
        /// Defines the debug_module_nxh3670 enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_nxh3670")]
        DebugModuleNxh3670 = 16,


        /// <summary>
        /// Defines the debug_module_panic enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_panic")]
        DebugModulePanic = 17,


        /// <summary>
        /// Defines the debug_module_slg4ax enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_slg4ax")]
        DebugModuleSlg4ax = 18,


        /// <summary>
        /// Defines the debug_module_hid_telephony enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_hid_telephony")]
        DebugModuleHidTelephony = 19,


        /// <summary>
        /// Defines the debug_module_hid_calranex enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_hid_calranex")]
        DebugModuleHidCalranex = 20,


        /// <summary>
        /// Defines the debug_module_hid_microsoft enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_hid_microsoft")]
        DebugModuleHidMicrosoft = 21,


        /// <summary>
        /// Defines the debug_module_calranex_musy enum member
        /// </summary>
        [ProtoEnum(Name = @"debug_module_calranex_musy")]
        DebugModuleCalranexMusy = 22
    }
}
