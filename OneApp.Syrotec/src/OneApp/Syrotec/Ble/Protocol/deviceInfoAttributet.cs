using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the deviceInfoAttribute_t enum
    /// </summary>
    [ProtoContract(Name = @"deviceInfoAttribute_t")]
    public enum deviceInfoAttributet
    {

        /// <summary>
        /// Defines the deviceInfoAttribute_na enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_na")]
        deviceInfoAttributena = 0,


        /// <summary>
        /// Defines the deviceInfoAttribute_modelNumberString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_modelNumberString")]
        deviceInfoAttributemodelNumberString = 1,


        /// <summary>
        /// Defines the deviceInfoAttribute_serialNumberString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_serialNumberString")]
        deviceInfoAttributeserialNumberString = 2,


        /// <summary>
        /// Defines the deviceInfoAttribute_hardwareRevisionString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_hardwareRevisionString")]
        deviceInfoAttributehardwareRevisionString = 3,


        /// <summary>
        /// Defines the deviceInfoAttribute_firmwareRevisionString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_firmwareRevisionString")]
        deviceInfoAttributefirmwareRevisionString = 4,


        /// <summary>
        /// Defines the deviceInfoAttribute_productTypeString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_productTypeString")]
        deviceInfoAttributsolledexTypeString = 5,


        /// <summary>
        /// Defines the deviceInfoAttribute_productCfmString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_productCfmString")]
        deviceInfoAttributsolledexCfmString = 6,


        /// <summary>
        /// Defines the deviceInfoAttribute_productionDateString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_productionDateString")]
        deviceInfoAttributsolledexionDateString = 7,


        /// <summary>
        /// Defines the deviceInfoAttribute_ancVersionString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_ancVersionString")]
        deviceInfoAttributeancVersionString = 8,


        /// <summary>
        /// Defines the deviceInfoAttribute_touchVersionString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_touchVersionString")]
        deviceInfoAttributetouchVersionString = 9,


        /// <summary>
        /// Defines the deviceInfoAttribute_localeString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_localeString")]
        deviceInfoAttributelocaleString = 10,


        /// <summary>
        /// Defines the deviceInfoAttribute_uptimeString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_uptimeString")]
        deviceInfoAttributeuptimeString = 11,


        /// <summary>
        /// Defines the deviceInfoAttribute_firmwareTypeString enum member
        /// </summary>
        [ProtoEnum(Name = @"deviceInfoAttribute_firmwareTypeString")]
        deviceInfoAttributefirmwareTypeString = 12
    }
}
