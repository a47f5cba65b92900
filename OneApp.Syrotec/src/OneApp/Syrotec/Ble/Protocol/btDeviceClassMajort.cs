using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the btDeviceClassMajor_t enum
    /// </summary>
    [ProtoContract(Name = @"btDeviceClassMajor_t")]
    public enum btDeviceClassMajort
    {

        /// <summary>
        /// Defines the bt_device_class_major_na enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_na")]
        BtDeviceClassMajorNa = 0,


        /// <summary>
        /// Defines the bt_device_class_major_miscellaneous enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_miscellaneous")]
        BtDeviceClassMajorMiscellaneous = 1,


        /// <summary>
        /// Defines the bt_device_class_major_computer enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_computer")]
        BtDeviceClassMajorComputer = 2,


        /// <summary>
        /// Defines the bt_device_class_major_phone enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_phone")]
        BtDeviceClassMajorPhone = 3,


        /// <summary>
        /// Defines the bt_device_class_major_lan_network enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_lan_network")]
        BtDeviceClassMajorLanNetwork = 4,


        /// <summary>
        /// Defines the bt_device_class_major_audio_video enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_audio_video")]
        BtDeviceClassMajorAudioVideo = 5,


        /// <summary>
        /// Defines the bt_device_class_major_peripheral enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_peripheral")]
        BtDeviceClassMajorPeripheral = 6,


        /// <summary>
        /// Defines the bt_device_class_major_imaging enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_imaging")]
        BtDeviceClassMajorImaging = 7,


        /// <summary>
        /// Defines the bt_device_class_major_wearable enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_wearable")]
        BtDeviceClassMajorWearable = 8,


        /// <summary>
        /// Defines the bt_device_class_major_toy enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_toy")]
        BtDeviceClassMajorToy = 9,


        /// <summary>
        /// Defines the bt_device_class_major_health enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_health")]
        BtDeviceClassMajorHealth = 10,


        /// <summary>
        /// Defines the bt_device_class_major_uncategorized enum member
        /// </summary>
        [ProtoEnum(Name = @"bt_device_class_major_uncategorized")]
        BtDeviceClassMajorUncategorized = 11
    }
}
