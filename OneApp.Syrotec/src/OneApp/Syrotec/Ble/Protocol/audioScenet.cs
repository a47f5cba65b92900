using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the audioScene_t enum
    /// </summary>
    [ProtoContract(Name = @"audioScene_t")]
    public enum audioScenet
    {

        /// <summary>
        /// Defines the calm_passive enum member
        /// </summary>
        [ProtoEnum(Name = @"calm_passive")]
        CalmPassive = 0,


        /// <summary>
        /// Defines the calm_active enum member
        /// </summary>
        [ProtoEnum(Name = @"calm_active")]
        CalmActive = 1,


        /// <summary>
        /// Defines the boring_noisy enum member
        /// </summary>
        [ProtoEnum(Name = @"boring_noisy")]
        BoringNoisy = 2,


        /// <summary>
        /// Defines the chaotic_noisy enum member
        /// </summary>
        [ProtoEnum(Name = @"chaotic_noisy")]
        ChaoticNoisy = 3,
    }
}
