using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Defines the ralvinexPartition_t enum
    /// </summary>
    [ProtoContract(Name = @"ralvinexPartition_t")]
    public enum ralvinexPartitiont
    {

        /// <summary>
        /// Defines the ralvinexPartition_t_default enum member
        /// </summary>
        [ProtoEnum(Name = @"ralvinexPartition_t_default")]
        ralvinexPartitiontdefault = 0,


        /// <summary>
        /// Defines the app0 enum member
        /// </summary>
        [ProtoEnum(Name = @"app0")]
        App0 = 1,


        /// <summary>
        /// Defines the app1 enum member
        /// </summary>
        [ProtoEnum(Name = @"app1")]
        App1 = 2,


        /// <summary>
        /// Defines the curator enum member
        /// </summary>
        [ProtoEnum(Name = @"curator")]
        Curator = 3,


        /// <summary>
        /// Defines the ro_cfg_fs enum member
        /// </summary>
        [ProtoEnum(Name = @"ro_cfg_fs")]
        RoCfgFs = 4,


        /// <summary>
        /// Defines the ro_fs enum member
        /// </summary>
        [ProtoEnum(Name = @"ro_fs")]
        RoFs = 5,


        /// <summary>
        /// Defines the dchs_left enum member
        /// </summary>
        [ProtoEnum(Name = @"dchs_left")]
        DchsLeft = 6,


        /// <summary>
        /// Defines the dchs_right enum member
        /// </summary>
        [ProtoEnum(Name = @"dchs_right")]
        DchsRight = 7,
    }
}
