using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace OneApp.Mozart
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPlacementEnumValue
    {
        [JsonStringEnumMemberName("unknown")]
        Unknown = 0,

        [JsonStringEnumMemberName("standing")]
        Standing = 1,

        [JsonStringEnumMemberName("flat")]
        Flat = 2,

        [JsonStringEnumMemberName("wall")]
        Wall = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPlayQueueItemPlaylistSortBy
    {
        [JsonStringEnumMemberName("name")]
        Name = 0,

        [JsonStringEnumMemberName("artist")]
        Artist = 1,

        [JsonStringEnumMemberName("date")]
        Date = 2,

        [JsonStringEnumMemberName("album")]
        Album = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPlayQueueItemTypeValue
    {
        [JsonStringEnumMemberName("uri")]
        Uri = 0,

        [JsonStringEnumMemberName("dlna")]
        Dlna = 1,

        [JsonStringEnumMemberName("radio")]
        Radio = 2,

        [JsonStringEnumMemberName("deezer")]
        Deezer = 3,

        [JsonStringEnumMemberName("ralvinexCloud")]
        RalvinexCloud = 4,

        [JsonStringEnumMemberName("tidal")]
        Tidal = 5,
        [JsonStringEnumMemberName("spotify")]
        Spotify = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPlaybackContentMetadataEncoding
    {
        [JsonStringEnumMemberName("pcm")]
        Pcm = 0,

        [JsonStringEnumMemberName("wav")]
        Wav = 1,

        [JsonStringEnumMemberName("mp3")]
        Mp3 = 2,

        [JsonStringEnumMemberName("oggvorbis")]
        Oggvorbis = 3,

        [JsonStringEnumMemberName("aac")]
        Aac = 4,

        [JsonStringEnumMemberName("flac")]
        Flac = 5,

        [JsonStringEnumMemberName("sbc")]
        Sbc = 6,

        [JsonStringEnumMemberName("alac")]
        Alac = 7,

        [JsonStringEnumMemberName("opus")]
        Opus = 8,

        [JsonStringEnumMemberName("DolbyDigital")]
        DolbyDigital = 9,

        [JsonStringEnumMemberName("DolbyDigitalPlus")]
        DolbyDigitalPlus = 10,

        [JsonStringEnumMemberName("DolbyTrueHD")]
        DolbyTrueHD = 11,

        [JsonStringEnumMemberName("unknown")]
        Unknown = 12,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPlaybackContentMetadataOutputChannelProcessing
    {
        [JsonStringEnumMemberName("Direct")]
        Direct = 0,

        [JsonStringEnumMemberName("Downmix")]
        Downmix = 1,

        [JsonStringEnumMemberName("TrueImage")]
        TrueImage = 2,

        [JsonStringEnumMemberName("DolbyMode")]
        DolbyMode = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPowerLinkStatusState
    {
        [JsonStringEnumMemberName("disabled")]
        Disabled = 0,

        [JsonStringEnumMemberName("disconnected")]
        Disconnected = 1,

        [JsonStringEnumMemberName("connected")]
        Connected = 2,

        [JsonStringEnumMemberName("playing")]
        Playing = 3,

        [JsonStringEnumMemberName("paused")]
        Paused = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPowerStateEnumValue
    {
        [JsonStringEnumMemberName("networkStandby")]
        NetworkStandby = 0,

        [JsonStringEnumMemberName("on")]
        On = 1,

        [JsonStringEnumMemberName("standby")]
        Standby = 2,

        [JsonStringEnumMemberName("shutdown")]
        Shutdown = 3,

        [JsonStringEnumMemberName("storage")]
        Storage = 4,
        [JsonStringEnumMemberName("off")]
        Off = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartProductCurtainStatusPosition
    {
        [JsonStringEnumMemberName("unknown")]
        Unknown = 0,

        [JsonStringEnumMemberName("closed")]
        Closed = 1,

        [JsonStringEnumMemberName("narrow")]
        Narrow = 2,

        [JsonStringEnumMemberName("wide")]
        Wide = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartProductStateSystemState
    {
        [JsonStringEnumMemberName("error")]
        Error = 0,

        [JsonStringEnumMemberName("booted")]
        Booted = 1,

        [JsonStringEnumMemberName("firmwareUpdate")]
        FirmwareUpdate = 2,

        [JsonStringEnumMemberName("idle")]
        Idle = 3,

        [JsonStringEnumMemberName("initializing")]
        Initializing = 4,

        [JsonStringEnumMemberName("playback")]
        Playback = 5,

        [JsonStringEnumMemberName("roomCompensation")]
        RoomCompensation = 6,

        [JsonStringEnumMemberName("selfDiagnostics")]
        SelfDiagnostics = 7,

        [JsonStringEnumMemberName("shuttingDown")]
        ShuttingDown = 8,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartProductionAutoCalibrationInfoStatus
    {
        [JsonStringEnumMemberName("unknown")]
        Unknown = 0,

        [JsonStringEnumMemberName("notStarted")]
        NotStarted = 1,

        [JsonStringEnumMemberName("running")]
        Running = 2,

        [JsonStringEnumMemberName("done")]
        Done = 3,

        [JsonStringEnumMemberName("error")]
        Error = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartProductionTestingAudioPathProcessingModeValue
    {
        [JsonStringEnumMemberName("normal")]
        Normal = 0,

        [JsonStringEnumMemberName("simpleCrossOver")]
        SimpleCrossOver = 1,

        [JsonStringEnumMemberName("passthroughFromLeftInput")]
        PassthroughFromLeftInput = 2,

        [JsonStringEnumMemberName("thermalTesting")]
        ThermalTesting = 3,

        [JsonStringEnumMemberName("production")]
        Production = 4,

        [JsonStringEnumMemberName("approbation")]
        Approbation = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartPucSettingsStandbyOption
    {
        [JsonStringEnumMemberName("OffAtTvStandby")]
        OffAtTvStandby = 0,

        [JsonStringEnumMemberName("OffAtSourceChange")]
        OffAtSourceChange = 1,

        [JsonStringEnumMemberName("AlwaysOn")]
        AlwaysOn = 2,

        [JsonStringEnumMemberName("ManualControl")]
        ManualControl = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartRemoteUIKeyStateState
    {
        [JsonStringEnumMemberName("ShortPress")]
        ShortPress = 0,

        [JsonStringEnumMemberName("LongPress")]
        LongPress = 1,

        [JsonStringEnumMemberName("Down")]
        Down = 2,

        [JsonStringEnumMemberName("Continue")]
        Continue = 3,

        [JsonStringEnumMemberName("Release")]
        Release = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartRenderingStateValue
    {
        [JsonStringEnumMemberName("idle")]
        Idle = 0,

        [JsonStringEnumMemberName("buffering")]
        Buffering = 1,

        [JsonStringEnumMemberName("started")]
        Started = 2,

        [JsonStringEnumMemberName("paused")]
        Paused = 3,

        [JsonStringEnumMemberName("stopped")]
        Stopped = 4,

        [JsonStringEnumMemberName("ended")]
        Ended = 5,

        [JsonStringEnumMemberName("error")]
        Error = 6,

        [JsonStringEnumMemberName("unknown")]
        Unknown = 7,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartRoomCompensationCurrentMeasurementState
    {
        [JsonStringEnumMemberName("started")]
        Started = 0,

        [JsonStringEnumMemberName("done")]
        Done = 1,

        [JsonStringEnumMemberName("lastDone")]
        LastDone = 2,

        [JsonStringEnumMemberName("error")]
        Error = 3,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartRoomCompensationMeasurementErrorError
    {
        [JsonStringEnumMemberName("noError")]
        NoError = 0,

        [JsonStringEnumMemberName("lowSignal")]
        LowSignal = 1,

        [JsonStringEnumMemberName("speakerSilent")]
        SpeakerSilent = 2,

        [JsonStringEnumMemberName("noisyLeftMicrophone")]
        NoisyLeftMicrophone = 3,

        [JsonStringEnumMemberName("noisyRightMicrophone")]
        NoisyRightMicrophone = 4,

        [JsonStringEnumMemberName("noisyExternalMicrophone")]
        NoisyExternalMicrophone = 5,

        [JsonStringEnumMemberName("externalMicrophoneLocation")]
        ExternalMicrophoneLocation = 6,

        [JsonStringEnumMemberName("externalMicrophoneMissing")]
        ExternalMicrophoneMissing = 7,

        [JsonStringEnumMemberName("microphonesDisabled")]
        MicrophonesDisabled = 8,

        [JsonStringEnumMemberName("noisyMeasurement")]
        NoisyMeasurement = 9,

        [JsonStringEnumMemberName("internalError")]
        InternalError = 10,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartRoomCompensationStateError
    {
        [JsonStringEnumMemberName("noError")]
        NoError = 0,

        [JsonStringEnumMemberName("microphoneMuted")]
        MicrophoneMuted = 1,

        [JsonStringEnumMemberName("microphoneSwitchOff")]
        MicrophoneSwitchOff = 2,

        [JsonStringEnumMemberName("microphoneSignalMissing")]
        MicrophoneSignalMissing = 3,

        [JsonStringEnumMemberName("externalMicrophoneMissing")]
        ExternalMicrophoneMissing = 4,

        [JsonStringEnumMemberName("externalMicrophoneInvalidPosition")]
        ExternalMicrophoneInvalidPosition = 5,

        [JsonStringEnumMemberName("noisyEnvironment")]
        NoisyEnvironment = 6,

        [JsonStringEnumMemberName("speakerMeasurementFailed")]
        SpeakerMeasurementFailed = 7,

        [JsonStringEnumMemberName("invalidSpeakerList")]
        InvalidSpeakerList = 8,

        [JsonStringEnumMemberName("invalidAction")]
        InvalidAction = 9,

        [JsonStringEnumMemberName("internalError")]
        InternalError = 10,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
    internal enum MozartSoftwareUpdateStateValue
    {
        [JsonStringEnumMemberName("idle")]
        Idle = 0,

        [JsonStringEnumMemberName("checking")]
        Checking = 1,

        [JsonStringEnumMemberName("updateCheckFailed")]
        UpdateCheckFailed = 2,

        [JsonStringEnumMemberName("noUpdatesAvailable")]
        NoUpdatesAvailable = 3,

        [JsonStringEnumMemberName("updateAvailable")]
        UpdateAvailable = 4,

        [JsonStringEnumMemberName("downloadingUpdate")]
        DownloadingUpdate = 5,

        [JsonStringEnumMemberName("updateDownloaded")]
        UpdateDownloaded = 6,

        [JsonStringEnumMemberName("downloadFailed")]
        DownloadFailed = 7,

        [JsonStringEnumMemberName("installingUpdate")]
        InstallingUpdate = 8,

        [JsonStringEnumMemberName("installingAutomaticUpdate")]
        InstallingAutomaticUpdate = 9,

        [JsonStringEnumMemberName("installationFailed")]
        InstallationFailed = 10,

        [JsonStringEnumMemberName("installationDonePendingReboot")]
        InstallationDonePendingReboot = 11,

        [JsonStringEnumMemberName("schedulerFailed")]
        SchedulerFailed = 12,

        [JsonStringEnumMemberName("rebooting")]
        Rebooting = 13,
    }
}
