#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace OneApp.Syrotec.Ble.Protocol
{

    /// <summary>
    /// Numbers cluster by tens, going by the names: playback 1–5, volume and microphone 10–16,
    /// calls 20–23, the assistant trigger 31, ANC 40–43, gaming 50–56, audio routing and EQ 60–62,
    /// pairing and power 70–76, app actions 80–82, and 90–94. There are gaps between and inside the
    /// clusters. Code must not assume a dense range or derive one action by adding to another.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"uiAction_t")]
    public enum uiActiont
    {
        /// <summary>
        /// Protobuf decodes an absent field as 0, so a received ActionNotUsed cannot be told apart
        /// from a message that never set the field.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"action_not_used")]
        ActionNotUsed = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"action_play")]
        ActionPlay = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"action_pause")]
        ActionPause = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"action_play_pause")]
        ActionPlayPause = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"action_next_track")]
        ActionNextTrack = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"action_prev_track")]
        ActionPrevTrack = 5,
        /// <summary>
        /// Jumps from 5 to 10, and 12, 14 and 15 are skipped too. A C# enum still holds any integer
        /// it receives, so a switch over this type needs a default branch for unlisted numbers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"action_volume_up")]
        ActionVolumeUp = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"action_volume_down")]
        ActionVolumeDown = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"action_volume_mute")]
        ActionVolumeMute = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"action_microphone_mute")]
        ActionMicrophoneMute = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"action_call_accept")]
        ActionCallAccept = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"action_call_hang_up")]
        ActionCallHangUp = 21,
        [global::ProtoBuf.ProtoEnum(Name = @"action_call_reject")]
        ActionCallReject = 22,
        [global::ProtoBuf.ProtoEnum(Name = @"action_call_hold")]
        ActionCallHold = 23,
        [global::ProtoBuf.ProtoEnum(Name = @"action_va_trigger")]
        ActionVaTrigger = 31,
        [global::ProtoBuf.ProtoEnum(Name = @"action_anc_toggle")]
        ActionAncToggle = 40,
        [global::ProtoBuf.ProtoEnum(Name = @"action_anc_wind_suppression_toggle")]
        ActionAncWindSuppressionToggle = 41,
        [global::ProtoBuf.ProtoEnum(Name = @"action_anc_increase")]
        ActionAncIncrease = 42,
        [global::ProtoBuf.ProtoEnum(Name = @"action_anc_decrease")]
        ActionAncDecrease = 43,
        [global::ProtoBuf.ProtoEnum(Name = @"action_gaming_pair_connect")]
        ActionGamingPairConnect = 50,
        [global::ProtoBuf.ProtoEnum(Name = @"action_gaming_connect")]
        ActionGamingConnect = 51,
        [global::ProtoBuf.ProtoEnum(Name = @"action_gaming_disconnect")]
        ActionGamingDisconnect = 52,
        [global::ProtoBuf.ProtoEnum(Name = @"action_gaming_connect_toggle")]
        ActionGamingConnectToggle = 53,
        [global::ProtoBuf.ProtoEnum(Name = @"action_gaming_microphone_mute_toggle")]
        ActionGamingMicrophoneMuteToggle = 54,
        [global::ProtoBuf.ProtoEnum(Name = @"action_gaming_disconnect_and_unpair")]
        ActionGamingDisconnectAndUnpair = 55,
        [global::ProtoBuf.ProtoEnum(Name = @"action_gaming_cancel_connecting")]
        ActionGamingCancelConnecting = 56,
        [global::ProtoBuf.ProtoEnum(Name = @"action_audio_transfer_hfp")]
        ActionAudioTransferHfp = 60,
        [global::ProtoBuf.ProtoEnum(Name = @"action_audio_transfer_ag")]
        ActionAudioTransferAg = 61,
        [global::ProtoBuf.ProtoEnum(Name = @"action_audio_next_eq")]
        ActionAudioNextEq = 62,
        [global::ProtoBuf.ProtoEnum(Name = @"action_authentication_confirm")]
        ActionAuthenticationConfirm = 70,
        [global::ProtoBuf.ProtoEnum(Name = @"action_enter_pairing")]
        ActionEnterPairing = 71,
        [global::ProtoBuf.ProtoEnum(Name = @"action_cancel_pairing")]
        ActionCancelPairing = 72,
        [global::ProtoBuf.ProtoEnum(Name = @"action_bt_toggle_connection")]
        ActionBtToggleConnection = 73,
        /// <summary>
        /// 74 is unassigned between ActionBtToggleConnection and this member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"action_poweroff")]
        ActionPoweroff = 75,
        [global::ProtoBuf.ProtoEnum(Name = @"action_poweron")]
        ActionPoweron = 76,
        [global::ProtoBuf.ProtoEnum(Name = @"action_app_launch")]
        ActionAppLaunch = 80,
        [global::ProtoBuf.ProtoEnum(Name = @"action_teams_controls")]
        ActionTeamsControls = 81,
        [global::ProtoBuf.ProtoEnum(Name = @"action_teams_raise_hand")]
        ActionTeamsRaiseHand = 82,
        [global::ProtoBuf.ProtoEnum(Name = @"action_factory_reset")]
        ActionFactoryReset = 90,
        [global::ProtoBuf.ProtoEnum(Name = @"action_ralvinex_join")]
        ActionRalvinexJoin = 91,
        [global::ProtoBuf.ProtoEnum(Name = @"action_spatial_audio_on_off")]
        ActionSpatialAudioOnOff = 92,
        [global::ProtoBuf.ProtoEnum(Name = @"action_quick_listen_start")]
        ActionQuickListenStart = 93,
        [global::ProtoBuf.ProtoEnum(Name = @"action_quick_listen_stop")]
        ActionQuickListenStop = 94,
    }
    /// <summary>
    /// Numbers fall in separate blocks: 1–8, 33–34, 51–55, 61–63, the contiguous radio-test block
    /// 70–83, and 89 on its own. As with the other enums, the number is what the receiver matches
    /// on, so a value here must not be moved or reused for another command.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"dutCmdType_t")]
    public enum dutCmdTypet
    {
        /// <summary>
        /// Zero is the value an absent command field decodes to.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_na")]
        DutCmdNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_i2c")]
        DutCmdI2c = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_wheels")]
        DutCmdWheels = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_jalnoro")]
        DutCmdJalnoro = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_volume_ctrl")]
        DutCmdVolumeCtrl = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_as3460_ctrl")]
        DutCmdAs3460Ctrl = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_as3460_mic_loopback")]
        DutCmdAs3460MicLoopback = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_as3460_spk_passthrough")]
        DutCmdAs3460SpkPassthrough = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_mic_passthrough_select")]
        DutCmdMicPassthroughSelect = 8,
        /// <summary>
        /// Numbering resumes at 33 after 8, leaving 9–32 unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_feature_ignore_power_down")]
        DutCmdFeatureIgnorePowerDown = 33,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_feature_charger_disable")]
        DutCmdFeatureChargerDisable = 34,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_test_accelerometer")]
        DutCmdTestAccelerometer = 51,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_test_eeprom")]
        DutCmdTestEeprom = 52,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_test_rtc")]
        DutCmdTestRtc = 53,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_test_iqs269")]
        DutCmdTestIqs269 = 54,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_test_fuel_gauge")]
        DutCmdTestFuelGauge = 55,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_alu_touch_cal_no_weight")]
        DutCmdAluTouchCalNoWeight = 61,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_alu_touch_cal_weight")]
        DutCmdAluTouchCalWeight = 62,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_alu_touch_read_calibration")]
        DutCmdAluTouchReadCalibration = 63,
        /// <summary>
        /// Starts the contiguous block 70–83. Adding a command inside it would need an unused
        /// number, and the block has none left.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_dtm_reset")]
        DutCmdBtRadioTestDtmReset = 70,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_dtm_receive")]
        DutCmdBtRadioTestDtmReceive = 71,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_dtm_transmit")]
        DutCmdBtRadioTestDtmTransmit = 72,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_dtm_end")]
        DutCmdBtRadioTestDtmEnd = 73,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_phy_mode_set")]
        DutCmdBtRadioTestPhyModeSet = 74,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_config_xtal")]
        DutCmdBtRadioTestConfigXtal = 75,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_enable_xtal")]
        DutCmdBtRadioTestEnableXtal = 76,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_chip_id_get")]
        DutCmdBtRadioTestChipIdGet = 77,
        /// <summary>
        /// Renaming this C# member leaves the wire unchanged. The schema name comes from the
        /// ProtoEnum attribute above it, so that string must stay as it is to keep the schema the
        /// same.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_rssi_meassure")]
        DutCmdBtRadioTestRssiMeassure = 78,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_rssi_get")]
        DutCmdBtRadioTestRssiGet = 79,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_cw_trasmitter")]
        DutCmdBtRadioTestCwTrasmitter = 80,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_prbs_transmitter")]
        DutCmdBtRadioTestPrbsTransmitter = 81,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_output_power")]
        DutCmdBtRadioTestOutputPower = 82,
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_bt_radio_test_rx_measure")]
        DutCmdBtRadioTestRxMeasure = 83,
        /// <summary>
        /// Stands apart from the radio-test block, with 84–88 unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"dut_cmd_iqs269_set_touch_sensitivity")]
        DutCmdIqs269SetTouchSensitivity = 89,
    }
    /// <summary>
    /// The number sent is a band index, not a frequency: EqFrequency1Khz travels as 6 and
    /// EqFrequency16Khz as 10. A doubling formula such as 32·2^(index−1) gives 128 for index 3, but
    /// the name says 125 Hz. Labels should therefore come from the member, not from arithmetic.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"equaliserFrequency_t")]
    public enum equaliserFrequencyt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_na")]
        EqFrequencyNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_32_hz")]
        EqFrequency32Hz = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_64_hz")]
        EqFrequency64Hz = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_125_hz")]
        EqFrequency125Hz = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_250_hz")]
        EqFrequency250Hz = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_500_hz")]
        EqFrequency500Hz = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_1_khz")]
        EqFrequency1Khz = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_2_khz")]
        EqFrequency2Khz = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_4_khz")]
        EqFrequency4Khz = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_8_khz")]
        EqFrequency8Khz = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"eq_frequency_16_khz")]
        EqFrequency16Khz = 10,
    }
    /// <summary>
    /// Mirrors exceptionSetCmdt in shape: 0 means unset and 3 means settings in both. The two are
    /// still different types, and casting one to the other maps ExceptionGetCmdInfo (1) onto
    /// ExceptionSetCmdCollectStart (1).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"exceptionGetCmd_t")]
    public enum exceptionGetCmdt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"exception_get_cmd_na")]
        ExceptionGetCmdNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_get_cmd_info")]
        ExceptionGetCmdInfo = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_get_cmd_page")]
        ExceptionGetCmdPage = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_get_cmd_settings")]
        ExceptionGetCmdSettings = 3,
    }
    /// <summary>
    /// Runs 0 to 5 with no gaps. ExceptionSetCmdSettings shares its number 3 with the get-side
    /// settings command, but belongs to this enum only.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"exceptionSetCmd_t")]
    public enum exceptionSetCmdt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"exception_set_cmd_na")]
        ExceptionSetCmdNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_set_cmd_collect_start")]
        ExceptionSetCmdCollectStart = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_set_cmd_collect_stop")]
        ExceptionSetCmdCollectStop = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_set_cmd_settings")]
        ExceptionSetCmdSettings = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_set_cmd_test_assert")]
        ExceptionSetCmdTestAssert = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_set_cmd_erase")]
        ExceptionSetCmdErase = 5,
    }
    /// <summary>
    /// Zero is unset; 1 and 2 tell apart the two record kinds named by the members.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"exceptionType_t")]
    public enum exceptionTypet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"exception_type_na")]
        ExceptionTypeNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_type_log")]
        ExceptionTypeLog = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"exception_type_minidump")]
        ExceptionTypeMinidump = 2,
    }
    /// <summary>
    /// Unlike most enums here, 0 is a real command. A message that omits this field therefore
    /// decodes as ForceSensorCalibNeutral, and omission cannot mean "no command".
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"forceSensorCalibrationCmd_t")]
    public enum forceSensorCalibrationCmdt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_calib_neutral")]
        ForceSensorCalibNeutral = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_calib_activated")]
        ForceSensorCalibActivated = 1,
    }
    /// <summary>
    /// Zero is unset, and press and release are 1 and 2. The click counts follow at 3, 4 and 5, so
    /// the count equals the value minus 2: ForceSensorTripleClick is 5 − 2 = 3.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"forceStatus_t")]
    public enum forceStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_na")]
        ForceSensorNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_press")]
        ForceSensorPress = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_release")]
        ForceSensorRelease = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_short_click")]
        ForceSensorShortClick = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_double_click")]
        ForceSensorDoubleClick = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"force_sensor_triple_click")]
        ForceSensorTripleClick = 5,
    }
    /// <summary>
    /// Names the same operations as uiActiont members 50, 51, 52 and 55, but with different
    /// numbers. An offset of 49 maps the first three (1→50, 2→51, 3→52) but fails for
    /// disconnect-and-unpair (4 here, 55 there). Translating between the two needs an explicit map.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"gamingConnectionAction_t")]
    public enum gamingConnectionActiont
    {
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_action_na")]
        GamingActionNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_action_pair_and_connect")]
        GamingActionPairAndConnect = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_action_connect")]
        GamingActionConnect = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_action_disconnect")]
        GamingActionDisconnect = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_action_disconnect_and_unpair")]
        GamingActionDisconnectAndUnpair = 4,
    }
    /// <summary>
    /// Uses the same layout as gamingPairStatust: idle 0, in progress 1, failed 2, done 3. Because
    /// disconnected is 0, an absent status field reads as disconnected.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"gamingConnectStatus_t")]
    public enum gamingConnectStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_disconnected")]
        GamingDisconnected = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_connecting")]
        GamingConnecting = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_connecting_failed")]
        GamingConnectingFailed = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_connected")]
        GamingConnected = 3,
    }
    /// <summary>
    /// Same numbers as gamingConnectStatust, but a separate type. Comparing a pair status with a
    /// connect-status member would compile only after a cast and would match on number alone.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"gamingPairStatus_t")]
    public enum gamingPairStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_not_paired")]
        GamingNotPaired = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_pairing")]
        GamingPairing = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_pairing_failed")]
        GamingPairingFailed = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"gaming_paired")]
        GamingPaired = 3,
    }
    /// <summary>
    /// Zero is a real event here, so an unset field reads as TiltDetection. The values run 0–5
    /// without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"icm45605Event_t")]
    public enum icm45605Eventt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"tilt_detection")]
        TiltDetection = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"single_tap")]
        SingleTap = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"double_tap")]
        DoubleTap = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"wom")]
        Wom = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"smd")]
        Smd = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"r2w")]
        R2w = 5,
    }
    /// <summary>
    /// Auto (2) sits between Off (1) and On (3). A test such as value != MicrophoneMuteOff is true
    /// for Auto and for the unset 0 as well as for On.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneMuteStatus_t")]
    public enum microphoneMuteStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"microphone_mute_na")]
        MicrophoneMuteNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"microphone_mute_off")]
        MicrophoneMuteOff = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"microphone_mute_auto")]
        MicrophoneMuteAuto = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"microphone_mute_on")]
        MicrophoneMuteOn = 3,
    }
    /// <summary>
    /// Off is 0, so an omitted field means Off, not Default. The member named Default has the value
    /// 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"nearTapDetectionSetting_t")]
    public enum nearTapDetectionSettingt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"off")]
        Off = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"default")]
        Default = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"light")]
        Light = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"earbud_only")]
        EarbudOnly = 3,
    }
    /// <summary>
    /// A tri-state with 0 unset, 1 off and 2 on. Turning it into a bool with value != 0 would treat
    /// StatusOff as true.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"onOffStatus_t")]
    public enum onOffStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"status_na")]
        StatusNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"status_off")]
        StatusOff = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"status_on")]
        StatusOn = 2,
    }
    /// <summary>
    /// Members without a ProtoEnum attribute (alwaysOn, autoStandby, powerState) use their C# names
    /// as schema names. Renaming them changes the schema, while renaming Shipping or powerModena
    /// does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"powerMode_t")]
    public enum powerModet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"powerMode_na")]
        powerModena = 0,
        alwaysOn = 1,
        autoStandby = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"shipping")]
        Shipping = 3,
        /// <summary>
        /// Shares its name with the powerStatet type but is simply the value 4 of this enum.
        /// </summary>
        powerState = 4,
    }
    [global::ProtoBuf.ProtoContract(Name = @"powerSource_t")]
    public enum powerSourcet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"powerSource_na")]
        powerSourcena = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"battery")]
        Battery = 1,
        /// <summary>
        /// Has no ProtoEnum attribute, so its C# name is its schema name.
        /// </summary>
        powerCableConnected = 2,
    }
    /// <summary>
    /// Only the 0 member has a ProtoEnum name; the three live states use their C# names in a
    /// schema. Casting from onOffStatust would mislead, because StatusOn is 2 there while 2 is
    /// powerStateOff here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"powerState_t")]
    public enum powerStatet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"powerState_na")]
        powerStatena = 0,
        powerStateOn = 1,
        powerStateOff = 2,
        powerStateStandby = 3,
    }
    /// <summary>
    /// Version (1) is the only non-zero member, and an omitted field reads as Dummy (0).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"protocolVersion_t")]
    public enum protocolVersiont
    {
        [global::ProtoBuf.ProtoEnum(Name = @"dummy")]
        Dummy = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"version")]
        Version = 1,
    }
    /// <summary>
    /// Zero is unset; 1 and 2 pick between the two calibration positions named.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"proximityCalibrationType_t")]
    public enum proximityCalibrationTypet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_calibration_type_na")]
        ProximityCalibrationTypeNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_calibration_type_on_table")]
        ProximityCalibrationTypeOnTable = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_calibration_type_on_head")]
        ProximityCalibrationTypeOnHead = 2,
    }
    /// <summary>
    /// Ordered by level from off (0) to high (3), so value &gt;= ProximityDetectNormal selects
    /// normal and high. An omitted field reads as off.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"proximityDetectLevel_t")]
    public enum proximityDetectLevelt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_detect_off")]
        ProximityDetectOff = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_detect_low")]
        ProximityDetectLow = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_detect_normal")]
        ProximityDetectNormal = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_detect_high")]
        ProximityDetectHigh = 3,
    }
    /// <summary>
    /// Start is 0, so an omitted field reads as the start point. Error (6) is greater than every
    /// other member, so an ordered check such as value &gt;= Commit is also true for Error and has
    /// to exclude it explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"resumePoint_t")]
    public enum resumePointt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"start")]
        Start = 0,
        /// <summary>
        /// This member and the next two have no ProtoEnum attribute, so their C# names are their
        /// schema names.
        /// </summary>
        preValidation = 1,
        preReboot = 2,
        postReboot = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"commit")]
        Commit = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"erase")]
        Erase = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"error")]
        Error = 6,
    }
    /// <summary>
    /// The number is an index, not a rate: 48 kHz is sent as 0 and 96 kHz as 1. An omitted field
    /// reads as 48 kHz.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"sampleRate_t")]
    public enum sampleRatet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"sample_48KHz")]
        sample48KHz = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"sample_96KHz")]
        sample96KHz = 1,
    }
    /// <summary>
    /// GetSession is 0, so a message that leaves this field unset decodes as GetSession.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"sessionsMsgType_t")]
    public enum sessionsMsgTypet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"get_session")]
        GetSession = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"get_supported_sessions")]
        GetSupportedSessions = 1,
    }
    /// <summary>
    /// No numeric pattern separates connected from audio sessions. 4 and 5 are both connected
    /// states and 6 and 7 are both audio, while 2/3 and 8–13 alternate. Classify by member, not by
    /// parity. Zero is SessionHsAwake, so an absent field reads as that.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"sessionType_t")]
    public enum sessionTypet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"session_hs_awake")]
        SessionHsAwake = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"session_hs_charging")]
        SessionHsCharging = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"session_usb_connected")]
        SessionUsbConnected = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"session_usb_audio")]
        SessionUsbAudio = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"session_ble_connected")]
        SessionBleConnected = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"session_bt_connected")]
        SessionBtConnected = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"session_bt_classic_audio")]
        SessionBtClassicAudio = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"session_bt_hfp_audio")]
        SessionBtHfpAudio = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"session_analog_connected")]
        SessionAnalogConnected = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"session_analog_audio")]
        SessionAnalogAudio = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"session_xbox_connected")]
        SessionXboxConnected = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"session_xbox_audio")]
        SessionXboxAudio = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"session_nxh_connected")]
        SessionNxhConnected = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"session_nxh_audio")]
        SessionNxhAudio = 13,
    }
    /// <summary>
    /// Off is 0, so an omitted field reads as off; 1 and 2 are distinct modes, not levels.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"spatialAudioMode_t")]
    public enum spatialAudioModet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"spatial_audio_mode_off")]
        SpatialAudioModeOff = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"spatial_audio_mode_virtualize")]
        SpatialAudioModeVirtualize = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"spatial_audio_mode_immersive")]
        SpatialAudioModeImmersive = 2,
    }
    /// <summary>
    /// Zero disables. Both 1 and 2 are non-zero, so value != 0 is true for the reverb-only mode as
    /// well as the full enable.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"stereoVirtualizerMode_t")]
    public enum stereoVirtualizerModet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"stereo_virtualizer_disable_mode")]
        StereoVirtualizerDisableMode = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"stereo_virtualizer_enable_mode")]
        StereoVirtualizerEnableMode = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"stereo_virtualizer_reverb_only_mode")]
        StereoVirtualizerReverbOnlyMode = 2,
    }
    /// <summary>
    /// Has the same unset/off/on layout (0, 1, 2) as onOffStatust, but is a separate type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"transparencyMode_t")]
    public enum transparencyModet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"transparency_mode_na")]
        TransparencyModeNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"transparency_mode_off")]
        TransparencyModeOff = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"transparency_mode_on")]
        TransparencyModeOn = 2,
    }
    /// <summary>
    /// 2 and 3 are unassigned; Left is 4 and Right is 5, and any other number is unlisted.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"twsChannelSetting_t")]
    public enum twsChannelSettingt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"twsChannelSetting_na")]
        twsChannelSettingna = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"party")]
        Party = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"left")]
        Left = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"right")]
        Right = 5,
    }
    /// <summary>
    /// The three command members have no ProtoEnum attribute and use their C# names in a schema.
    /// 2–4 are unassigned.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"twsCommandId_t")]
    public enum twsCommandIdt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"twsCommandId_na")]
        twsCommandIdna = 0,
        cmdDisconnect = 1,
        cmdChannelSwitch = 5,
        cmdPair = 6,
    }
    /// <summary>
    /// 3–6 are unassigned. Connected (8) is the highest value with Pairing (7) just below it, so
    /// ordered comparisons do not follow the sequence of states.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"twsStatus_t")]
    public enum twsStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"twsStatus_na")]
        twsStatusna = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"disconnected")]
        Disconnected = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"reconnecting")]
        Reconnecting = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"pairing")]
        Pairing = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"connected")]
        Connected = 8,
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
