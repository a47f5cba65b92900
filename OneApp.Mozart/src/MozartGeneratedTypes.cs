#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor.

namespace OneApp.Mozart
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartWebsocketNotificationTagValue
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("configuration")]
        Configuration = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("uri")]
        Uri = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("generatorSettings")]
        GeneratorSettings = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("lineInSettings")]
        LineInSettings = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("bluetoothDevices")]
        BluetoothDevices = 4,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("remoteControlDevices")]
        RemoteControlDevices = 5,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("secondariesList")]
        SecondariesList = 6,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("queueHasBeenChanged")]
        QueueHasBeenChanged = 7,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("endOfQueueHasBeenReached")]
        EndOfQueueHasBeenReached = 8,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("dranolorPeers")]
        DranolorPeers = 9,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("dranolorListeners")]
        DranolorListeners = 10,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("dranolorAvailableListeners")]
        DranolorAvailableListeners = 11,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("bluetoothPairingStateChanged")]
        BluetoothPairingStateChanged = 12,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("outputsChanged")]
        OutputsChanged = 13,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("speakerGroupOverviewChanged")]
        SpeakerGroupOverviewChanged = 14,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("remoteMenuChanged")]
        RemoteMenuChanged = 15,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("proximityPresenceDetected")]
        ProximityPresenceDetected = 16,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("proximityPresenceNotDetected")]
        ProximityPresenceNotDetected = 17,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartVideoPixelFormatColorimetry
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("rGB")]
        RGB = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("opRGB")]
        OpRGB = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("rGBP3D65")]
        RGBP3D65 = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("rGBP3DCI")]
        RGBP3DCI = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("rGB2020")]
        RGB2020 = 4,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("yCC601")]
        YCC601 = 5,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("yCC709")]
        YCC709 = 6,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("xvYCC601")]
        XvYCC601 = 7,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("xvYCC709")]
        XvYCC709 = 8,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("sYCC601")]
        SYCC601 = 9,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("opYCC601")]
        OpYCC601 = 10,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("yCC2020NCL")]
        YCC2020NCL = 11,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("yCC2020NL")]
        YCC2020NL = 12,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartWirelessNetworkInformationQuality
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("none")]
        None = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("weak")]
        Weak = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("average")]
        Average = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("good")]
        Good = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("excellent")]
        Excellent = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartStandTypeStandType
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("wallBracketLeft")]
        WallBracketLeft = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("wallBracketRight")]
        WallBracketRight = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("floorStand")]
        FloorStand = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("floorStandExtendedRange")]
        FloorStandExtendedRange = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartSpeakerLinkAssociationType
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("standalone")]
        Standalone = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("secondary")]
        Secondary = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("stereo")]
        Stereo = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("surround")]
        Surround = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("none")]
        None = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartSpatialProcessingValue
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("direct")]
        Direct = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("trueimage")]
        Trueimage = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("downmix")]
        Downmix = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("dolbymode")]
        Dolbymode = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartSpeakerOutputType
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("internal")]
        Internal = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("internalReflective")]
        InternalReflective = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("virtual")]
        Virtual = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("powerLink")]
        PowerLink = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("wisa")]
        Wisa = 4,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("bluetooth")]
        Bluetooth = 5,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("dranolor")]
        Dranolor = 6,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("speakerlink")]
        Speakerlink = 7,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("a2b")]
        A2b = 8,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("usb")]
        Usb = 9,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("other")]
        Other = 10,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartWisaOutStateState
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("idle")]
        Idle = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("discovering")]
        Discovering = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("deleting")]
        Deleting = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("updatingSpeakerFirmware")]
        UpdatingSpeakerFirmware = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartWisaStatusState
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("disabled")]
        Disabled = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("poweroff")]
        Poweroff = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("pairing")]
        Pairing = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("unpairing")]
        Unpairing = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("reconnect")]
        Reconnect = 4,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("connected")]
        Connected = 5,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("streaming")]
        Streaming = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartTvPrilaTorModeStatusValue
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("disabled")]
        Disabled = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("enabled")]
        Enabled = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("pendingDisable")]
        PendingDisable = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("pendingEnable")]
        PendingEnable = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartStandMovementStandMotion
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("continuousCCW")]
        ContinuousCCW = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("stepCCW")]
        StepCCW = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("stop")]
        Stop = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("stepCW")]
        StepCW = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("continuousCW")]
        ContinuousCW = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartStandAutoCalibrationStateAutoCalibrationState
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("calibrationNotConnected")]
        CalibrationNotConnected = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("calibrationNotStarted")]
        CalibrationNotStarted = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("calibrationRunning")]
        CalibrationRunning = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("calibrationSuccess")]
        CalibrationSuccess = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("calibrationFailed")]
        CalibrationFailed = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartSpeakerLinkRoleChannel
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("all")]
        All = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("any")]
        Any = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("left")]
        Left = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("right")]
        Right = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("none")]
        None = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartSpeakerLinkChannelChannel
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("all")]
        All = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("any")]
        Any = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("left")]
        Left = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("right")]
        Right = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartStandInfoStandType
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("wallBracketLeft")]
        WallBracketLeft = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("wallBracketRight")]
        WallBracketRight = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("floorStand")]
        FloorStand = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("floorStandExtendedRange")]
        FloorStandExtendedRange = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartWirelessChargingStateState
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("unknown")]
        Unknown = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("noDevice")]
        NoDevice = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("charging")]
        Charging = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("full")]
        Full = 3,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("error")]
        Error = 4,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("paused")]
        Paused = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartWirelessNetworkInformationEncryption
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("unknown")]
        Unknown = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("none")]
        None = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("wep")]
        Wep = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("psk")]
        Psk = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartStandMovementStatusMovementState
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("stopped")]
        Stopped = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("movingCW")]
        MovingCW = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("movingCCW")]
        MovingCCW = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("blocked")]
        Blocked = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartSoftwareUpdateStatusUpdateType
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName("none")]
        None = 0,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("normal")]
        Normal = 1,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("critical")]
        Critical = 2,
        [System.Text.Json.Serialization.JsonStringEnumMemberName("forced")]
        Forced = 3,
    }

}

#pragma warning restore  CS8618
