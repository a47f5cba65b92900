namespace OneApp.Strings {
    public static partial class FeatureResources {
        public static string WirelessPowerLinkErrorText => ResourceManager.GetString("WirelessPowerLinkErrorText");
        public static string WirelessPowerLinkIdentifySpeakers => ResourceManager.GetString("WirelessPowerLinkIdentifySpeakers");
        public static string WirelessPowerLinkIsSpeakerPlayingSound => ResourceManager.GetString("WirelessPowerLinkIsSpeakerPlayingSound");
        public static string WirelessPowerLinkPowerLinkExplanationText => ResourceManager.GetString("WirelessPowerLinkPowerLinkExplanationText");
        public static string WirelessPowerLinkPowerLinkResetButtonText => ResourceManager.GetString("WirelessPowerLinkPowerLinkResetButtonText");
        public static string WirelessPowerLinkPowerLinkResetExplanationText => ResourceManager.GetString("WirelessPowerLinkPowerLinkResetExplanationText");
        public static string WirelessPowerLinkPowerLinkResetSuccessfulText => ResourceManager.GetString("WirelessPowerLinkPowerLinkResetSuccessfulText");
        public static string WirelessPowerLinkPowerLinkResetUnsuccessfulText => ResourceManager.GetString("WirelessPowerLinkPowerLinkResetUnsuccessfulText");
        public static string WirelessPowerLinkResettingWirelessPowerLink => ResourceManager.GetString("WirelessPowerLinkResettingWirelessPowerLink");
        public static string WirelessPowerLinkSectionHeader => ResourceManager.GetString("WirelessPowerLinkSectionHeader");
        public static string WirelessPowerLinkSelectSpeaker => ResourceManager.GetString("WirelessPowerLinkSelectSpeaker");
        public static string WirelessPowerLinkSetUpWithTv => ResourceManager.GetString("WirelessPowerLinkSetUpWithTv");
        public static string WirelessPowerLinkTitle => ResourceManager.GetString("WirelessPowerLinkTitle");
        public static string WirelessPowerLinkUnknownValue => ResourceManager.GetString("WirelessPowerLinkUnknownValue");
        public static string WirelessPowerLinkWelcomeDescriptionText => ResourceManager.GetString("WirelessPowerLinkWelcomeDescriptionText");
        public static string WirelessPowerLinkWisaExplanationText => ResourceManager.GetString("WirelessPowerLinkWisaExplanationText");
        public static string WirelessSignalQualityLabel => ResourceManager.GetString("WirelessSignalQualityLabel");
        public static string WisaPowerLinkSearchViewAddSpeakersText => ResourceManager.GetString("WisaPowerLinkSearchViewAddSpeakersText");
        public static string WisaPowerLinkSearchViewPowerLinkInfoViewHeader => ResourceManager.GetString("WisaPowerLinkSearchViewPowerLinkInfoViewHeader");
        public static string WisaPowerLinkSearchViewPowerLinkInfoViewValueMultiple => ResourceManager.GetString("WisaPowerLinkSearchViewPowerLinkInfoViewValueMultiple");
        public static string WisaPowerLinkSearchViewPowerLinkInfoViewValueSingle => ResourceManager.GetString("WisaPowerLinkSearchViewPowerLinkInfoViewValueSingle");
        public static string WorldVolumeDownLabel => ResourceManager.GetString("WorldVolumeDownLabel");
        public static string WorldVolumeLabel => ResourceManager.GetString("WorldVolumeLabel");
        public static string WorldVolumeUpLabel => ResourceManager.GetString("WorldVolumeUpLabel");
        public static string XboxPairBody => ResourceManager.GetString("XboxPairBody");
        public static string XboxPairButtonAllGood => ResourceManager.GetString("XboxPairButtonAllGood");
        public static string XboxPairButtonMakeNew => ResourceManager.GetString("XboxPairButtonMakeNew");
        public static string XboxPairButtonStart => ResourceManager.GetString("XboxPairButtonStart");
        public static string XboxPairConnecting => ResourceManager.GetString("XboxPairConnecting");
        public static string XboxPairFailedConnection => ResourceManager.GetString("XboxPairFailedConnection");
        public static string XboxPairFailedLostConnection => ResourceManager.GetString("XboxPairFailedLostConnection");
        public static string XboxPairFailedReestablish => ResourceManager.GetString("XboxPairFailedReestablish");
        public static string XboxPairFailedStart => ResourceManager.GetString("XboxPairFailedStart");
        public static string XboxPairFailedTimeout => ResourceManager.GetString("XboxPairFailedTimeout");
        public static string XboxPairFailedTitle => ResourceManager.GetString("XboxPairFailedTitle");
        public static string XboxPairNoConnection => ResourceManager.GetString("XboxPairNoConnection");
        public static string XboxPairNormal => ResourceManager.GetString("XboxPairNormal");
        public static string XboxPairOverwritePairing => ResourceManager.GetString("XboxPairOverwritePairing");
        public static string XboxPairPcBody => ResourceManager.GetString("XboxPairPcBody");
        public static string XboxPairPcTitle => ResourceManager.GetString("XboxPairPcTitle");
        public static string XboxPairStarted => ResourceManager.GetString("XboxPairStarted");
        public static string XboxPairSuccess => ResourceManager.GetString("XboxPairSuccess");
        public static string XboxPairTitle => ResourceManager.GetString("XboxPairTitle");
        public static string XboxPairWiredWarning => ResourceManager.GetString("XboxPairWiredWarning");
        public static string YourXProductNowHasXLanguageVoicePrompts => ResourceManager.GetString("YourXProductNowHasXLanguageVoicePrompts");
        public static string HomesSelectOrReorder => ResourceManager.GetString("HomesSelectOrReorder");
        public static string HomesAvailable => ResourceManager.GetString("HomesAvailable");
        public static string HomesEdit => ResourceManager.GetString("HomesEdit");
        public static string HomesDelete => ResourceManager.GetString("HomesDelete");
        public static string OneHomeDeleted => ResourceManager.GetString("OneHomeDeleted");
        public static string HomesProductsUnassigned => ResourceManager.GetString("HomesProductsUnassigned");
        public static string HomesSingularProductUnassigned => ResourceManager.GetString("HomesSingularProductUnassigned");
        public static string HomesAutoSuggest => ResourceManager.GetString("HomesAutoSuggest");
        public static string HomesAutoSuggestDescription => ResourceManager.GetString("HomesAutoSuggestDescription");
        public static string HomesCreate => ResourceManager.GetString("HomesCreate");
        public static string GeneralNameEmpty => ResourceManager.GetString("GeneralNameEmpty");
        public static string HomesSelectProducts => ResourceManager.GetString("HomesSelectProducts");
        public static string HomesDeleteOneHome => ResourceManager.GetString("HomesDeleteOneHome");
        public static string HomesNotInHome => ResourceManager.GetString("HomesNotInHome");

        /// <summary>
        /// Texts of the notification center, read under their page-prefixed keys.
        /// </summary>
        public static class NotificationCenterPage
        {
            public static string IssueHasBeenResolved => ResourceManager.GetString("NotificationCenterPage_IssueHasBeenResolved");
        }
    }
}
