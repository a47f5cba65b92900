using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the audioSource_t enum
    /// </summary>
    [ProtoContract(Name = @"audioSource_t")]
    public enum audioSourcet
    {

        /// <summary>
        /// Defines the audio_source_na enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_source_na")]
        AudioSourceNa = 0,


        /// <summary>
        /// Defines the no_source enum member
        /// </summary>
        [ProtoEnum(Name = @"no_source")]
        NoSource = 1,


        /// <summary>
        /// Defines the aux enum member
        /// </summary>
        [ProtoEnum(Name = @"aux")]
        Aux = 2,


        /// <summary>
        /// Defines the usb enum member
        /// </summary>
        [ProtoEnum(Name = @"usb")]
        Usb = 3,


        /// <summary>
        /// Defines the bt_classic enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_classic")]
        BtClassic = 4,


        /// <summary>
        /// Defines the xbox enum member
        /// </summary>
        [ProtoEnum(Name = @"xbox")]
        Xbox = 5,


        /// <summary>
        /// Defines the unknown_source enum member
        /// </summary>
        [ProtoEnum(Name = @"unknown_source")]
        UnknownSource = 6,


        /// <summary>
        /// Defines the bt_hfp enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_hfp")]
        BtHfp = 7,


        /// <summary>
        /// Defines the nxh3670 enum member
        /// </summary>
        [ProtoEnum(Name = @"nxh3670")]
        Nxh3670 = 8,
    }
}
