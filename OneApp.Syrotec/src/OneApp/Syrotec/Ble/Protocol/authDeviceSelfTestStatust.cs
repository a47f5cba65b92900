using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the authDeviceSelfTestStatus_t enum
    /// </summary>
    [ProtoContract(Name = @"authDeviceSelfTestStatus_t")]
    public enum authDeviceSelfTestStatust
    {

        /// <summary>
        /// Defines the auth_self_test_ok enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_ok")]
        AuthSelfTestOk = 0,


        /// <summary>
        /// Defines the auth_self_test_error enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error")]
        AuthSelfTestError = 1,


        /// <summary>
        /// Defines the auth_self_test_error_sn enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_sn")]
        AuthSelfTestErrorSn = 2,


        /// <summary>
        /// Defines the auth_self_test_error_typenumber enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_typenumber")]
        AuthSelfTestErrorTypenumber = 3,


        /// <summary>
        /// Defines the auth_self_test_error_itemnumber enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_itemnumber")]
        AuthSelfTestErrorItemnumber = 4,


        /// <summary>
        /// Defines the auth_self_test_error_bt_address enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_bt_address")]
        AuthSelfTestErrorBtAddress = 5,


        /// <summary>
        /// Defines the auth_self_test_error_calibration_data_l_side enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_calibration_data_l_side")]
        AuthSelfTestErrorCalibrationDataLSide = 6,


        /// <summary>
        /// Defines the auth_self_test_error_calibration_data_r_side enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_calibration_data_r_side")]
        AuthSelfTestErrorCalibrationDataRSide = 7,


        /// <summary>
        /// Defines the auth_self_test_error_cloud_pub_key enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_cloud_pub_key")]
        AuthSelfTestErrorCloudPubKey = 8,


        /// <summary>
        /// Defines the auth_self_test_error_device_private_key enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_device_private_key")]
        AuthSelfTestErrorDevicePrivateKey = 9,


        /// <summary>
        /// Defines the auth_self_test_error_device_options_version enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_device_options_version")]
        AuthSelfTestErrorDeviceOptionsVersion = 10,


        /// <summary>
        /// Defines the auth_self_test_error_production_time enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_production_time")]
        AuthSelfTestErrorProductionTime = 11,


        /// <summary>
        /// Defines the auth_self_test_error_end enum member
        /// </summary>
        [ProtoEnum(Name = @"auth_self_test_error_end")]
        AuthSelfTestErrorEnd = 12,
    }
}
