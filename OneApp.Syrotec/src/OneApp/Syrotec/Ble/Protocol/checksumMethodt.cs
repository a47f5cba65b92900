using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the checksumMethod_t enum
    /// </summary>
    [ProtoContract(Name = @"checksumMethod_t")]
    public enum checksumMethodt
    {

        /// <summary>
        /// Defines the checksum_method_na enum member
        /// </summary>
        [ProtoEnum(Name = @"checksum_method_na")]
        ChecksumMethodNa = 0,


        /// <summary>
        /// Defines the none enum member
        /// </summary>
        [ProtoEnum(Name = @"none")]
        None = 1,


        /// <summary>
        /// Defines the md5 enum member
        /// </summary>
        [ProtoEnum(Name = @"md5")]
        Md5 = 2,
    }
}
