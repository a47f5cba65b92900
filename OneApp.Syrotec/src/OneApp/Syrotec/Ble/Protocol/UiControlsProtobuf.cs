#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Values 0 to 15 run without gaps, and ComponentNa at 0 is what default(uiComponentt) yields.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"uiComponent_t")]
    public enum uiComponentt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"component_na")] ComponentNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"touch_panel_left")] TouchPanelLeft = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"touch_panel_right")] TouchPanelRight = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"button_gva_micmute_volmute")] ButtonGvaMicmuteVolmute = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"sensor_proximity")] SensorProximity = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"button_anc")] ButtonAnc = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"button_gaming")] ButtonGaming = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"button_power")] ButtonPower = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"button_left")] ButtonLeft = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"button_right")] ButtonRight = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"wheel_left")] WheelLeft = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"wheel_right")] WheelRight = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"button_dual")] ButtonDual = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"imu_left")] ImuLeft = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"imu_right")] ImuRight = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"button_user")] ButtonUser = 15,
    }

    /// <summary>
    /// Members 0 to 13 are contiguous, but ContextAll jumps to 255. A range check such as value
    /// &lt;= ContextBothEarbudsInCaseAndLidOpen therefore leaves ContextAll out.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"uiContext_t")]
    public enum uiContextt
    {
        /// <summary>
        /// ContextNa at 0 is the default value of this type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"context_na")] ContextNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"context_call")] ContextCall = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"context_music")] ContextMusic = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"context_call_establish")] ContextCallEstablish = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"context_idle")] ContextIdle = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"context_gaming")] ContextGaming = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"context_wired_gaming")] ContextWiredGaming = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"context_authentication")] ContextAuthentication = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"context_three_way_call")] ContextThreeWayCall = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"context_three_way_call_establish")] ContextThreeWayCallEstablish = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"context_off")] ContextOff = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"context_pairing")] ContextPairing = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"context_one_or_more_earbuds_outside_case")] ContextOneOrMoreEarbudsOutsideCase = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"context_both_earbuds_in_case_and_lid_open")] ContextBothEarbudsInCaseAndLidOpen = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"context_all")] ContextAll = 255,
    }

    /// <summary>
    /// These members carry no ProtoEnum attribute, so their schema names are the C# member names
    /// themselves, ui prefix included.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"uiControls_t")]
    public enum uiControlst
    {
        uiMediaControls = 0,
        uiCallControls = 1,
        uiSliderControls = 2,
        uiAssistantControl = 3,
    }

    /// <summary>
    /// Gesture codes 0 to 25 are contiguous. A new gesture needs the next free number, because
    /// renumbering changes the meaning of integers already in use.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"uiGesture_t")]
    public enum uiGesturet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"gesture_na")] GestureNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"tap")] Tap = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"tap_and_hold")] TapAndHold = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"tap_double")] TapDouble = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"tap_double_and_hold")] TapDoubleAndHold = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"tap_triple")] TapTriple = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"swipe_forward")] SwipeForward = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"swipe_backward")] SwipeBackward = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"turn_up")] TurnUp = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"turn_down")] TurnDown = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"press_short")] PressShort = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"press_long")] PressLong = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"press_very_long")] PressVeryLong = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"press_very_very_long")] PressVeryVeryLong = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"press_repeat")] PressRepeat = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"press_double")] PressDouble = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"press_triple")] PressTriple = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_detect")] ProximityDetect = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"proximity_not_detect")] ProximityNotDetect = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"swipe_up")] SwipeUp = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"swipe_down")] SwipeDown = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"tap_double_two_fingers")] TapDoubleTwoFingers = 21,
        /// <summary>
        /// TapLongPress (22) and TapAndHold (2) are separate codes, so a match on one does not
        /// catch the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"tap_long_press")] TapLongPress = 22,
        [global::ProtoBuf.ProtoEnum(Name = @"palm_cover")] PalmCover = 23,
        [global::ProtoBuf.ProtoEnum(Name = @"palm_remove")] PalmRemove = 24,
        [global::ProtoBuf.ProtoEnum(Name = @"tap_continuous")] TapContinuous = 25,
    }

    /// <summary>
    /// uiLockedNA at 0 is the default, so an unassigned lock status is neither uiUnlocked nor
    /// uiLocked.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"uiLockStatus_t")]
    public enum uiLockStatust
    {
        uiLockedNA = 0,
        uiUnlocked = 1,
        uiLocked = 2,
    }

    /// <summary>
    /// The numbering has gaps: nothing is defined at 3–8, 14, 27–48, 50–99 or 103–109. Casting such
    /// an integer yields an unnamed value, and Enum.IsDefined returns false for it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"upgradeError_t")]
    public enum upgradeErrort
    {
        /// <summary>
        /// noError is 0, so default(upgradeErrort) reads as no error.
        /// </summary>
        noError = 0,
        transportDisconnect = 1,
        transportBusy = 2,
        unknownError = 9,
        upgradeLibInAbortingState = 10,
        upgradeLibValidationFailedHeader = 11,
        upgradeLibValidationFailedFooter = 12,
        upgradeLibDfuIdIsDifferent = 13,
        upgradeLibLoaderError = 15,
        upgradeLibVersionIncompatible = 16,
        upgradeLibFileTooBig = 17,
        upgradeLibFileTooSmall = 18,
        upgradeLibSqifEraseError = 19,
        upgradeLibBatteryLow = 20,
        upgradeLibNoMemory = 21,
        upgradeLibWrongVariant = 22,
        upgradeLibWrongPartitionNumber = 23,
        upgradeLibSqifCopyError = 24,
        upgradeLibPartitionSizeMismatch = 25,
        upgradeLibUnknownId = 26,
        /// <summary>
        /// upgradeLibUnknownError (49) and unknownError (9) are different codes. The upgradeLib
        /// members lie between 10 and 49, and the members after them start at 100.
        /// </summary>
        upgradeLibUnknownError = 49,
        partitionTypeError = 100,
        checksumMethodError = 101,
        checksumReportMissing = 102,
        notFullyUpgraded = 110,
    }

    /// <summary>
    /// WearDetectNa is 99 rather than 0, so default(wearDetectStatust) is WearDetectFalse, not the
    /// NA value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wearDetectStatus_t")]
    public enum wearDetectStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"wear_detect_false")] WearDetectFalse = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"wear_detect_true")] WearDetectTrue = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"wear_detect_na")] WearDetectNa = 99,
    }

    /// <summary>
    /// The NA member is 0 and NoAssistant is 1, so an unset value is distinct from an explicit
    /// NoAssistant.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"voiceAssistant_t")]
    public enum voiceAssistantt
    {
        [global::ProtoBuf.ProtoEnum(Name = @"voice_assistant_na")] VoiceAssistantNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"no_assistant")] NoAssistant = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"alexa")] Alexa = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"tencent")] Tencent = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"siri")] Siri = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"gva")] Gva = 5,
    }

    /// <summary>
    /// Values 0 to 18 are contiguous and WakeUpReasonUnknown is 255. No named reason exists from 19
    /// to 254.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wakeUpReason_t")]
    public enum wakeUpReasont
    {
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_none")] WakeUpReasonNone = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_watchdog")] WakeUpReasonWatchdog = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_power_key")] WakeUpReasonPowerKey = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_imu_tilt_detection")] WakeUpReasonImuTiltDetection = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_imu_single_tap")] WakeUpReasonImuSingleTap = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_imu_double_tap")] WakeUpReasonImuDoubleTap = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_imu_wom")] WakeUpReasonImuWom = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_imu_r2w")] WakeUpReasonImuR2w = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_imu_smd")] WakeUpReasonImuSmd = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_force_sensor")] WakeUpReasonForceSensor = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_v18_supplied")] WakeUpReasonV18Supplied = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_rtc_alarm")] WakeUpReasonRtcAlarm = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_lid_state_change")] WakeUpReasonLidStateChange = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_user_button")] WakeUpReasonUserButton = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_system_reset")] WakeUpReasonSystemReset = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_1wire_reset_pattern")] WakeUpReason1wireResetPattern = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_charger_in")] WakeUpReasonChargerIn = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_sleep_wakeup_timer")] WakeUpReasonSleepWakeupTimer = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_wireless_charger")] WakeUpReasonWirelessCharger = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"wake_up_reason_unknown")] WakeUpReasonUnknown = 255,
    }

    /// <summary>
    /// The schema names mix case (xboxGameChat_mode_*), and the C# members keep that casing with
    /// the underscores removed.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"xboxGameChatMode_t")]
    public enum xboxGameChatModet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"xboxGameChat_mode_na")] xboxGameChatmodena = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"xboxGameChat_mode_off")] xboxGameChatmodeoff = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"xboxGameChat_mode_on")] xboxGameChatmodeon = 2,
    }

    /// <summary>
    /// UpgradeSuccess is 0, so default(upgradeStatust) and a zero value received both read as
    /// UpgradeSuccess.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"upgradeStatus_t")]
    public enum upgradeStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"upgrade_success")] UpgradeSuccess = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"upgrade_failure")] UpgradeFailure = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"upgrade_wait")] UpgradeWait = 2,
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
