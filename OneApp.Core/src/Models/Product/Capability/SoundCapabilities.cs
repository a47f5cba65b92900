using OneApp.Core.Models.Product.Configurations;
using System;

namespace OneApp.Core.Models.Product.Capability
{
    public class SoundCapabilities        
    {
        #region Features

        /// <summary>
        /// Does the device support Active Noise Cancelling?
        /// </summary>
        public bool SupportsAnc { get; set; }

        /// <summary>
        /// Does the device support Transparency Mode?
        /// </summary>
        public bool SupportsTransparencyMode { get; set; }

        /// <summary>
        /// Does the device support Transparency Mode Settings?
        /// </summary>
        public bool SupportsTransparencyModeSettings { get; set; }

        /// <summary>
        /// Does the device support Sound Settings?
        /// </summary>
        public bool SupportsSoundSettings { get; set; }
        
        /// <summary>
        /// Does the device support Sound Adjustment?
        /// </summary>
        public bool SupportsSoundAdjustment { get; set; }
        
        /// <summary>
        /// Does the device support DSP Filters?
        /// </summary>
        public bool SupportsSoundDspFilter { get; set; }

        /// <summary>
        /// Does the device support Loudness?
        /// </summary>
        public bool SupportsLoudness { get; set; }

        /// <summary>
        /// Does the device have Mozart listening modes, Ixsavex and ASM/LFR?
        /// </summary>
        public bool HasListeningModesAdvancedOnProduct { get; set; }

        /// <summary>
        /// Does the device have Mozart listening modes on product?
        /// </summary>
        public Func<Version, bool> HasMozartListeningModesOnProduct { get; set; } = (v => false);
        
        /// <summary>
        /// Does the device support Sensitivity?
        /// </summary>
        public bool SupportsSpeakerSensitivity { get; set; }

        /// <summary>
        /// Does the device support directivity?
        /// </summary>
        public bool SupportsDirectivity { get; internal set; }

        /// <summary>
        /// Does the tutorial show Ixsavex option for a speaker product.
        /// </summary>
        public bool SupportsIxsaVexInTutorial { get; internal set; }

        /// <summary>
        /// Does the device support LineInSensitivity?
        /// </summary>
        public bool SupportsLineInSensitivity { get; set; }

        /// <summary>
        /// Does the device support FadeIn?
        /// </summary>
        public bool SupportsFadeIn { get; set; }

        /// <summary>
        /// Does the device support LR Balance (e.g. Mozart and Bug)?
        /// </summary>
        public Func<Version, bool> SupportsLRBalance { get; set; } = (v => false);

        /// <summary>
        /// Does the device have placement dependent listening modes?
        /// </summary>
        public bool HasPlacementBasedListeningModes { get; set; }

        /// <summary>
        /// Does the device have SoundModes
        /// </summary>
        public bool SupportsSoundModes { get; set; }

        /// <summary>
        /// Does the device support W.I.S.A as a secondary network?
        /// </summary>
        public bool SupportsWISAAsSecondary { get; set; }

        public bool SupportsPowerLink { get; set; }

        /// <summary>
        /// Does the device support W.I.S.A connections when connecting speakers
        /// </summary>
        public bool SupportsWisaConnections { get; set; }

        public bool SupportsDigitalPowerLinkConnections { get; set; }

        public bool SupportsPowerLinkConnections { get; set; }

        /// <summary>
        /// Does the device support adaptive ANC mode
        /// </summary>
        public bool HasAdaptiveAnc { get; set; }

        /// <summary>
        /// Does the device support equaliser
        /// </summary>
        public bool HasEqualizer { get; set; }

        /// <summary>
        /// Does the device support Mozart Speaker group?
        /// </summary>
        public bool SupportsMozartSpeakerGroup { get; set; }

        /// <summary>
        /// Does the device support Mozart type listening modes, multi-channel?
        /// </summary>
        public bool SupportMultichannelListeningModes { get; set; }

        /// <summary>
        /// Does the device support the old theme of Mozart (1 to 10) for TP and volume.
        /// </summary>
        public bool HasMozartToneTouch1To10 { get; set; }

        /// <summary>
        /// Defaults to true; products without pinch support, such as De16, must set it to false.
        /// </summary>
        public bool SupportsToneTouchPinch { get; set; } = true;

        /// <summary>
        /// Does the device support Spatial Audio.
        /// </summary>
        public bool SupportsSpatialAudio { get; set; }

        /// <summary>
        /// Does the device support Calls settings (noise cancelling during calls).
        /// </summary>
        public bool SupportsCallSettings { get; set; }

        // ODIN-4821
        /// <summary>
        /// Does the device support Spatial Audio with Calls.
        /// </summary>
        public bool SupportsSpatialAudioCalls { get; set; }

        /// <summary>
        /// Does the device support Spatial Audio with Calls Settings.
        /// </summary>
        public bool SupportsSpatialAudioCallsSettings { get; set; }

        // ODIN-2686
        /// <summary>
        /// Should ToneTouch (performance slider) be paused when dragging to max.
        /// </summary>
        public bool PauseOnMaxTransparency { get; set; } = true;

        // ODIN-2687
        /// <summary>
        /// Should you only show ANC levels where you're in a noisy environnment.
        /// </summary>
        public bool HasAncInSurroundings { get; set; } = true;

        /// <summary>
        /// Version-gated: the default returns false for every software version until a
        /// configuration assigns a check.
        /// </summary>
        public Func<Version, bool> SupportsMozartAlarmTonePreview { get; set; } = (v => false);

        public Func<Version, bool> SupportsLowLatencyLineIn { get; set; } = (v => false);

        public Func<Version, bool> SupportsDirectivityChangeWhenStereoPair { get; set; } = (v => false);

        /// <summary>
        /// Does the device support Default volume adjustment (set on product only).
        /// </summary>
        public bool SupportsDefaultVolumeAdjustment { get; set; } = true;
        #endregion
    }
}
