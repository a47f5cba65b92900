using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the caseBondingStatus_t enum
    /// </summary>
    [ProtoContract(Name = @"caseBondingStatus_t")]
    public enum caseBondingStatust
    {

        /// <summary>
        /// Defines the case_bonding_na enum member
        /// </summary>
        [ProtoEnum(Name = @"case_bonding_na")]
        CaseBondingNa = 0,


        /// <summary>
        /// Defines the case_bonding_window_open enum member
        /// </summary>
        [ProtoEnum(Name = @"case_bonding_window_open")]
        CaseBondingWindowOpen = 1,


        /// <summary>
        /// Defines the case_bonding_case_not_present enum member
        /// </summary>
        [ProtoEnum(Name = @"case_bonding_case_not_present")]
        CaseBondingCaseNotPresent = 2,
    }
}
