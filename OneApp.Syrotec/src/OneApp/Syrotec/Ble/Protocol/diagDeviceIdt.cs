using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the diagDeviceId_t enum
    /// </summary>
    [ProtoContract(Name = @"diagDeviceId_t")]
    public enum diagDeviceIdt
    {

        /// <summary>
        /// Defines the ICM_45605 enum member
        /// </summary>
        [ProtoEnum(Name = @"ICM_45605")]
        Icm45605 = 0,


        /// <summary>
        /// Defines the IQS323 enum member
        /// </summary>
        [ProtoEnum(Name = @"IQS323")]
        Iqs323 = 1,


        /// <summary>
        /// Defines the IQS572 enum member
        /// </summary>
        [ProtoEnum(Name = @"IQS572")]
        Iqs572 = 2,


        /// <summary>
        /// Defines the IQS7223 enum member
        /// </summary>
        [ProtoEnum(Name = @"IQS7223")]
        Iqs7223 = 3,


        /// <summary>
        /// Defines the IQS7225A enum member
        /// </summary>
        [ProtoEnum(Name = @"IQS7225A")]
        Iqs7225a = 4,


        /// <summary>
        /// Defines the MAX17262 enum member
        /// </summary>
        [ProtoEnum(Name = @"MAX17262")]
        Max17262 = 5,


        /// <summary>
        /// Defines the MAX17330 enum member
        /// </summary>
        [ProtoEnum(Name = @"MAX17330")]
        Max17330 = 6,


        /// <summary>
        /// Defines the TMD2635 enum member
        /// </summary>
        [ProtoEnum(Name = @"TMD2635")]
        Tmd2635 = 7,


        /// <summary>
        /// Defines the AK5706 enum member
        /// </summary>
        [ProtoEnum(Name = @"AK5706")]
        Ak5706 = 8,


        /// <summary>
        /// Defines the QM98000 enum member
        /// </summary>
        [ProtoEnum(Name = @"QM98000")]
        Qm98000 = 9,


        /// <summary>
        /// Defines the DF8800 enum member
        /// </summary>
        [ProtoEnum(Name = @"DF8800")]
        Df8800 = 10,


        /// <summary>
        /// Defines the LP5523 enum member
        /// </summary>
        [ProtoEnum(Name = @"LP5523")]
        Lp5523 = 11,


        /// <summary>
        /// Defines the MFI343S00176 enum member
        /// </summary>
        [ProtoEnum(Name = @"MFI343S00176")]
        Mfi343s00176 = 12,


        /// <summary>
        /// Defines the BHI260AP enum member
        /// </summary>
        [ProtoEnum(Name = @"BHI260AP")]
        Bhi260ap = 13,


        /// <summary>
        /// Defines the BMM150 enum member
        /// </summary>
        [ProtoEnum(Name = @"BMM150")]
        Bmm150 = 14,


        /// <summary>
        /// Defines the FUSB303 enum member
        /// </summary>
        [ProtoEnum(Name = @"FUSB303")]
        Fusb303 = 15,


        /// <summary>
        /// Defines the FSA4485D enum member
        /// </summary>
        [ProtoEnum(Name = @"FSA4485D")]
        Fsa4485d = 16,


        /// <summary>
        /// Defines the TCA6418 enum member
        /// </summary>
        [ProtoEnum(Name = @"TCA6418")]
        Tca6418 = 17,


        /// <summary>
        /// Defines the SLG468 enum member
        /// </summary>
        [ProtoEnum(Name = @"SLG468")]
        Slg468 = 18,


        /// <summary>
        /// Defines the MX25U6432FZNI02 enum member
        /// </summary>
        [ProtoEnum(Name = @"MX25U6432FZNI02")]
        Mx25u6432fzni02 = 19,


        /// <summary>
        /// Defines the RALVINEX_SMARTCHARGER enum member
        /// </summary>
        [ProtoEnum(Name = @"RALVINEX_SMARTCHARGER")]
        RalvinexSmartcharger = 20,


        /// <summary>
        /// Defines the LBUA0VG2BP enum member
        /// </summary>
        [ProtoEnum(Name = @"LBUA0VG2BP")]
        Lbua0vg2bp = 21,


        /// <summary>
        /// Defines the W25Q64JW enum member
        /// </summary>
        [ProtoEnum(Name = @"W25Q64JW")]
        W25q64jw = 22,


        /// <summary>
        /// Defines the LEDS enum member
        /// </summary>
        [ProtoEnum(Name = @"LEDS")]
        Leds = 23,


        /// <summary>
        /// Defines the RA9510 enum member
        /// </summary>
        [ProtoEnum(Name = @"RA9510")]
        Ra9510 = 24,


        /// <summary>
        /// Defines the PCAL6416A enum member
        /// </summary>
        [ProtoEnum(Name = @"PCAL6416A")]
        Pcal6416a = 25,


        /// <summary>
        /// Defines the CPS4019 enum member
        /// </summary>
        [ProtoEnum(Name = @"CPS4019")]
        Cps4019 = 26,


        /// <summary>
        /// Defines the LP5569 enum member
        /// </summary>
        [ProtoEnum(Name = @"LP5569")]
        Lp5569 = 27,


        /// <summary>
        /// Defines the NUM_DEVICE_IDS enum member
        /// </summary>
        [ProtoEnum(Name = @"NUM_DEVICE_IDS")]
        NumDeviceIds = 28
    }
}
