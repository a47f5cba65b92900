namespace OneApp.Strings;

public static partial class FeatureResources
{
	public static string PageTitlePermissionRequestPushNotification => ResourceManager.GetString(nameof(PageTitlePermissionRequestPushNotification));

	public static string PageTitlePower => ResourceManager.GetString(nameof(PageTitlePower));

	public static string PageTitlsolleDexAdded => ResourceManager.GetString(nameof(PageTitlsolleDexAdded));

	public static string PageTitlsolleDexConfigure => ResourceManager.GetString(nameof(PageTitlsolleDexConfigure));

	public static string PageTitlsolleDexGuide => ResourceManager.GetString(nameof(PageTitlsolleDexGuide));

	public static string PageTitlsolleDexGuideAccessPointReset => ResourceManager.GetString(nameof(PageTitlsolleDexGuideAccessPointReset));

	public static string PageTitlsolleDexGuideANC => ResourceManager.GetString(nameof(PageTitlsolleDexGuideANC));

	public static string PageTitlsolleDexGuideBeamWidthControl => ResourceManager.GetString(nameof(PageTitlsolleDexGuideBeamWidthControl));

	public static string PageTitlsolleDexGuideBluetoothPairing => ResourceManager.GetString(nameof(PageTitlsolleDexGuideBluetoothPairing));

	public static string PageTitlsolleDexGuideCalls => ResourceManager.GetString(nameof(PageTitlsolleDexGuideCalls));

	public static string PageTitlsolleDexGuideCharge => ResourceManager.GetString(nameof(PageTitlsolleDexGuideCharge));

	public static string PageTitlsolleDexGuideChargingBattery => ResourceManager.GetString(nameof(PageTitlsolleDexGuideChargingBattery));

	public static string PageTitlsolleDexGuideChargingCaseIndicator => ResourceManager.GetString(nameof(PageTitlsolleDexGuideChargingCaseIndicator));

	public static string PageTitlsolleDexGuideChargingWithCase => ResourceManager.GetString(nameof(PageTitlsolleDexGuideChargingWithCase));

	public static string PageTitlsolleDexGuideChargingWithPad => ResourceManager.GetString(nameof(PageTitlsolleDexGuideChargingWithPad));

	public static string PageTitlsolleDexGuideChargingWithUSBC => ResourceManager.GetString(nameof(PageTitlsolleDexGuideChargingWithUSBC));

	public static string PageTitlsolleDexGuideConnectToTelevision => ResourceManager.GetString(nameof(PageTitlsolleDexGuideConnectToTelevision));

	public static string PageTitlsolleDexGuideCurtains => ResourceManager.GetString(nameof(PageTitlsolleDexGuideCurtains));

	public static string PageTitlsolleDexGuideDailyUse => ResourceManager.GetString(nameof(PageTitlsolleDexGuideDailyUse));

	public static string PageTitlsolleDexGuideEarbudLight => ResourceManager.GetString(nameof(PageTitlsolleDexGuideEarbudLight));

	public static string PageTitlsolleDexGuideEartips => ResourceManager.GetString(nameof(PageTitlsolleDexGuideEartips));

	public static string PageTitlsolleDexGuideFabric => ResourceManager.GetString(nameof(PageTitlsolleDexGuideFabric));

	public static string PageTitlsolleDexGuideFactoryReset => ResourceManager.GetString(nameof(PageTitlsolleDexGuideFactoryReset));

	public static string PageTitlsolleDexGuideFAQ => ResourceManager.GetString(nameof(PageTitlsolleDexGuideFAQ));

	public static string PageTitlsolleDexGuideFavourites => ResourceManager.GetString(nameof(PageTitlsolleDexGuideFavourites));

	public static string PageTitlsolleDexGuideFit => ResourceManager.GetString(nameof(PageTitlsolleDexGuideFit));

	public static string PageTitlsolleDexGuideLightIndicator => ResourceManager.GetString(nameof(PageTitlsolleDexGuideLightIndicator));

	public static string PageTitlsolleDexGuideLightIndicatorDongle => ResourceManager.GetString(nameof(PageTitlsolleDexGuideLightIndicatorDongle));

	public static string PageTitlsolleDexGuideLightIndicators => ResourceManager.GetString(nameof(PageTitlsolleDexGuideLightIndicators));

	public static string PageTitlsolleDexGuideLineIn => ResourceManager.GetString(nameof(PageTitlsolleDexGuideLineIn));

	public static string PageTitlsolleDexGuideListeningModes => ResourceManager.GetString(nameof(PageTitlsolleDexGuideListeningModes));

	public static string PageTitlsolleDexGuideMicrophone => ResourceManager.GetString(nameof(PageTitlsolleDexGuideMicrophone));

	public static string PageTitlsolleDexGuideMultiButton => ResourceManager.GetString(nameof(PageTitlsolleDexGuideMultiButton));

	public static string PageTitlsolleDexGuideMultiRoom => ResourceManager.GetString(nameof(PageTitlsolleDexGuideMultiRoom));

	public static string PageTitlsolleDexGuideMusicSources => ResourceManager.GetString(nameof(PageTitlsolleDexGuideMusicSources));

	public static string PageTitlsolleDexGuideNetworkConnections => ResourceManager.GetString(nameof(PageTitlsolleDexGuideNetworkConnections));

	public static string PageTitlsolleDexGuideOrientation => ResourceManager.GetString(nameof(PageTitlsolleDexGuideOrientation));

	public static string PageTitlsolleDexGuidePairing => ResourceManager.GetString(nameof(PageTitlsolleDexGuidePairing));

	public static string PageTitlsolleDexGuidePrimarySpeaker => ResourceManager.GetString(nameof(PageTitlsolleDexGuidePrimarySpeaker));

	public static string PageTitlsolleDexGuideRegulatory => ResourceManager.GetString(nameof(PageTitlsolleDexGuideRegulatory));

	public static string PageTitlsolleDexGuideRemoveCover => ResourceManager.GetString(nameof(PageTitlsolleDexGuideRemoveCover));

	public static string PageTitlsolleDexGuideSingleEarbud => ResourceManager.GetString(nameof(PageTitlsolleDexGuideSingleEarbud));

	public static string PageTitlsolleDexGuideSources => ResourceManager.GetString(nameof(PageTitlsolleDexGuideSources));

	public static string PageTitlsolleDexGuideStoreHeadphones => ResourceManager.GetString(nameof(PageTitlsolleDexGuideStoreHeadphones));

	public static string PageTitlsolleDexGuideSurroundings => ResourceManager.GetString(nameof(PageTitlsolleDexGuideSurroundings));

	public static string PageTitlsolleDexGuideTakingCare => ResourceManager.GetString(nameof(PageTitlsolleDexGuideTakingCare));

	public static string PageTitlsolleDexGuideTransparencyAnc => ResourceManager.GetString(nameof(PageTitlsolleDexGuideTransparencyAnc));

	public static string PageTitlsolleDexGuideTransparencyMode => ResourceManager.GetString(nameof(PageTitlsolleDexGuideTransparencyMode));

	public static string PageTitlsolleDexGuideTutorial => ResourceManager.GetString(nameof(PageTitlsolleDexGuideTutorial));

	public static string PageTitlsolleDexGuideVoiceAssistant => ResourceManager.GetString(nameof(PageTitlsolleDexGuideVoiceAssistant));

	public static string PageTitlsolleDexGuideVoiceControl => ResourceManager.GetString(nameof(PageTitlsolleDexGuideVoiceControl));

	public static string PageTitlsolleDexPlacement => ResourceManager.GetString(nameof(PageTitlsolleDexPlacement));

	public static string PageTitlsolleDexSettings => ResourceManager.GetString(nameof(PageTitlsolleDexSettings));

	public static string PageTitlsolleDexsOnAccount => ResourceManager.GetString(nameof(PageTitlsolleDexsOnAccount));

	public static string PageTitlsolleDexSpotify => ResourceManager.GetString(nameof(PageTitlsolleDexSpotify));

	public static string PageTitlsolleDexSupport => ResourceManager.GetString(nameof(PageTitlsolleDexSupport));

	public static string PageTitleProximitySensor => ResourceManager.GetString(nameof(PageTitleProximitySensor));

	public static string PageTitleRadioSettings => ResourceManager.GetString(nameof(PageTitleRadioSettings));

	public static string PageTitleReadyForGoogleHome => ResourceManager.GetString(nameof(PageTitleReadyForGoogleHome));

	public static string PageTitleReadyForSetup => ResourceManager.GetString(nameof(PageTitleReadyForSetup));

	public static string PageTitleRemoteControls => ResourceManager.GetString(nameof(PageTitleRemoteControls));

	public static string PageTitleRenameSource => ResourceManager.GetString(nameof(PageTitleRenameSource));

	public static string PageTitleResetPassword => ResourceManager.GetString(nameof(PageTitleResetPassword));

	public static string PageTitleRoomCompensation => ResourceManager.GetString(nameof(PageTitleRoomCompensation));

	public static string PageTitleSeeMoreExtendedSupport => ResourceManager.GetString(nameof(PageTitleSeeMoreExtendedSupport));

	public static string PageTitleSeeMoreMarketingPermission => ResourceManager.GetString(nameof(PageTitleSeeMoreMarketingPermission));

	public static string PageTitleSettings => ResourceManager.GetString(nameof(PageTitleSettings));

	public static string PageTitleSettingsControls => ResourceManager.GetString(nameof(PageTitleSettingsControls));

	public static string PageTitleSettingsLocalMusic => ResourceManager.GetString(nameof(PageTitleSettingsLocalMusic));

	public static string PageTitleSettingsMusic => ResourceManager.GetString(nameof(PageTitleSettingsMusic));

	public static string PageTitleSettingsPersonalization => ResourceManager.GetString(nameof(PageTitleSettingsPersonalization));

	public static string PageTitleSetupAttachLegs => ResourceManager.GetString(nameof(PageTitleSetupAttachLegs));

	public static string PageTitleSetupConnectCable => ResourceManager.GetString(nameof(PageTitleSetupConnectCable));

	public static string PageTitleSetupFabricCovers => ResourceManager.GetString(nameof(PageTitleSetupFabricCovers));

	public static string PageTitleSetupFixScrews => ResourceManager.GetString(nameof(PageTitleSetupFixScrews));

	public static string PageTitleSetupPowerCable => ResourceManager.GetString(nameof(PageTitleSetupPowerCable));

	public static string PageTitleSetupRubberCover => ResourceManager.GetString(nameof(PageTitleSetupRubberCover));

	public static string PageTitleSetupScrewBracket => ResourceManager.GetString(nameof(PageTitleSetupScrewBracket));

	public static string PageTitleSetupSelector => ResourceManager.GetString(nameof(PageTitleSetupSelector));

	public static string PageTitleSetupVideo => ResourceManager.GetString(nameof(PageTitleSetupVideo));

	public static string PageTitleSetupWallMount => ResourceManager.GetString(nameof(PageTitleSetupWallMount));

	public static string PageTitleShapeDiagnostics => ResourceManager.GetString(nameof(PageTitleShapeDiagnostics));

	public static string PageTitleSoftwareUpdate => ResourceManager.GetString(nameof(PageTitleSoftwareUpdate));

	public static string PageTitleSoftwareUpdated => ResourceManager.GetString(nameof(PageTitleSoftwareUpdated));

	public static string PageTitleSoundDirectivityInSetup => ResourceManager.GetString(nameof(PageTitleSoundDirectivityInSetup));

	public static string PageTitleSoundEqualizer => ResourceManager.GetString(nameof(PageTitleSoundEqualizer));

	public static string PageTitleSoundListeningModes => ResourceManager.GetString(nameof(PageTitleSoundListeningModes));

	public static string PageTitleSoundMode => ResourceManager.GetString(nameof(PageTitleSoundMode));

	public static string PageTitleSoundSettings => ResourceManager.GetString(nameof(PageTitleSoundSettings));

	public static string PageTitleSources => ResourceManager.GetString(nameof(PageTitleSources));

	public static string PageTitleSpeakerInfo => ResourceManager.GetString(nameof(PageTitleSpeakerInfo));

	public static string PageTitleStereoPairing => ResourceManager.GetString(nameof(PageTitleStereoPairing));

	public static string PageTitleSupport => ResourceManager.GetString(nameof(PageTitleSupport));

	public static string PageTitleSupportAccountControl => ResourceManager.GetString(nameof(PageTitleSupportAccountControl));

	public static string PageTitleSupportCategorySelector => ResourceManager.GetString(nameof(PageTitleSupportCategorySelector));

	public static string PageTitleSupportProductSelector => ResourceManager.GetString(nameof(PageTitleSupportProductSelector));

	public static string PageTitleSupportQuestionFormula => ResourceManager.GetString(nameof(PageTitleSupportQuestionFormula));

	public static string PageTitleSupportSummary => ResourceManager.GetString(nameof(PageTitleSupportSummary));

	public static string PageTitleSupportThankYou => ResourceManager.GetString(nameof(PageTitleSupportThankYou));

	public static string PageTitleSupportThirdPartyLoginCodes => ResourceManager.GetString(nameof(PageTitleSupportThirdPartyLoginCodes));

	public static string PageTitleSupportVideo => ResourceManager.GetString(nameof(PageTitleSupportVideo));

	public static string PageTitleTuneInAuthentication => ResourceManager.GetString(nameof(PageTitleTuneInAuthentication));

	public static string PageTitleTutorialHowTo => ResourceManager.GetString(nameof(PageTitleTutorialHowTo));

	public static string PageTitleUnleasedProduct => ResourceManager.GetString(nameof(PageTitleUnleasedProduct));

	public static string PageTitleVolumeControlByRoll => ResourceManager.GetString(nameof(PageTitleVolumeControlByRoll));

	public static string PageTitleWelcomeDeezer => ResourceManager.GetString(nameof(PageTitleWelcomeDeezer));

	public static string PageTitleWelcomeSpotify => ResourceManager.GetString(nameof(PageTitleWelcomeSpotify));

	public static string PageTitleWelcomeTuneIn => ResourceManager.GetString(nameof(PageTitleWelcomeTuneIn));

	public static string PageTitleWhatsNew => ResourceManager.GetString(nameof(PageTitleWhatsNew));

	public static string PairedDevicesDeleteFailed => ResourceManager.GetString(nameof(PairedDevicesDeleteFailed));

	public static string PairedDevicesDescription => ResourceManager.GetString(nameof(PairedDevicesDescription));

	public static string PairedDevicesNoDevices => ResourceManager.GetString(nameof(PairedDevicesNoDevices));

	public static string PairedDevicesPairingFailed => ResourceManager.GetString(nameof(PairedDevicesPairingFailed));

	public static string PairedDevicesPairingStarted => ResourceManager.GetString(nameof(PairedDevicesPairingStarted));

	public static string PairedDevicesStartPairing => ResourceManager.GetString(nameof(PairedDevicesStartPairing));

	public static string PairedDevicesTitle => ResourceManager.GetString(nameof(PairedDevicesTitle));

	public static string PairingProductDialogPairingErrorText => ResourceManager.GetString(nameof(PairingProductDialogPairingErrorText));

	public static string PairingWentWrongEarbudsDescription => ResourceManager.GetString(nameof(PairingWentWrongEarbudsDescription));

	public static string PairingWentWrongHeadphonesDescription => ResourceManager.GetString(nameof(PairingWentWrongHeadphonesDescription));

	public static string PairingWentWrongEarbudCaseDescription => ResourceManager.GetString(nameof(PairingWentWrongEarbudCaseDescription));

	public static string PairRemoteHeadline => ResourceManager.GetString(nameof(PairRemoteHeadline));

	public static string PairRemoteSecondaryHeadline => ResourceManager.GetString(nameof(PairRemoteSecondaryHeadline));

	public static string PairRemoteSubHeadline => ResourceManager.GetString(nameof(PairRemoteSubHeadline));

	public static string PanicLogs => ResourceManager.GetString(nameof(PanicLogs));

	public static string PatchNotesAppReleaseNotes => ResourceManager.GetString(nameof(PatchNotesAppReleaseNotes));

	public static string PatchNotesBugFixes => ResourceManager.GetString(nameof(PatchNotesBugFixes));

	public static string PatchNotesFeatures => ResourceManager.GetString(nameof(PatchNotesFeatures));

	public static string PatchNotesReleaseDate => ResourceManager.GetString(nameof(PatchNotesReleaseDate));

	public static string PatchNotesVersion => ResourceManager.GetString(nameof(PatchNotesVersion));

	public static string PeerPairingBeforePairingBody => ResourceManager.GetString(nameof(PeerPairingBeforePairingBody));

	public static string PeerPairingBeforePairingMeta => ResourceManager.GetString(nameof(PeerPairingBeforePairingMeta));

	public static string PeerPairingBeforePairingMetaDE11 => ResourceManager.GetString(nameof(PeerPairingBeforePairingMetaDE11));

	public static string PeerPairingBeforePairingTitle => ResourceManager.GetString(nameof(PeerPairingBeforePairingTitle));

	public static string PeerPairingBody_LostOneOfYourEarbuds => ResourceManager.GetString(nameof(PeerPairingBody_LostOneOfYourEarbuds));

	public static string PeerPairingFinishedBody => ResourceManager.GetString(nameof(PeerPairingFinishedBody));

	public static string PeerPairingRecommendUpdateTitle => ResourceManager.GetString(nameof(PeerPairingRecommendUpdateTitle));

	public static string PeerPairingUpdateRecommendedText => ResourceManager.GetString(nameof(PeerPairingUpdateRecommendedText));

	public static string PeerPairingWaitingForPairingLoadingText => ResourceManager.GetString(nameof(PeerPairingWaitingForPairingLoadingText));

	public static string PeerParingInstructions_BeforePairing => ResourceManager.GetString(nameof(PeerParingInstructions_BeforePairing));

	public static string PeerParingInstructions_PairingWithCase => ResourceManager.GetString(nameof(PeerParingInstructions_PairingWithCase));

	public static string PeerParingInstructions_PairingWithCase_AdditionalText => ResourceManager.GetString(nameof(PeerParingInstructions_PairingWithCase_AdditionalText));

	public static string PeerParingInstructions_PlaceEarbudsInCase => ResourceManager.GetString(nameof(PeerParingInstructions_PlaceEarbudsInCase));

	public static string PeerParingInstructions_TakeEarbudOutOfCase => ResourceManager.GetString(nameof(PeerParingInstructions_TakeEarbudOutOfCase));

	public static string PermissionAndroidBluetoothPermissionNotGrantedNewText => ResourceManager.GetString(nameof(PermissionAndroidBluetoothPermissionNotGrantedNewText));

	public static string PermissionAndroidBluetoothPermissionNotGrantedOldText => ResourceManager.GetString(nameof(PermissionAndroidBluetoothPermissionNotGrantedOldText));

	public static string PermissionAndroidProductSelectNotGrantedDescription => ResourceManager.GetString(nameof(PermissionAndroidProductSelectNotGrantedDescription));

	public static string PermissionAndroidProductSelectNotGrantedTitle => ResourceManager.GetString(nameof(PermissionAndroidProductSelectNotGrantedTitle));

	public static string PermissionIOSBluetoothPermissionNotGrantedText => ResourceManager.GetString(nameof(PermissionIOSBluetoothPermissionNotGrantedText));

	public static string PermissionIOSProductSelectNotGrantedDescription => ResourceManager.GetString(nameof(PermissionIOSProductSelectNotGrantedDescription));

	public static string PermissionIOSProductSelectNotGrantedTitle => ResourceManager.GetString(nameof(PermissionIOSProductSelectNotGrantedTitle));

	public static string PermissionLocalNetworkPermissionNotGrantedText => ResourceManager.GetString(nameof(PermissionLocalNetworkPermissionNotGrantedText));

	public static string PersonalisedContentLabel => ResourceManager.GetString(nameof(PersonalisedContentLabel));

	public static string PersonalizedFeedDeleteItemError => ResourceManager.GetString(nameof(PersonalizedFeedDeleteItemError));

	public static string PersonalizedFeedErrorGeneral => ResourceManager.GetString(nameof(PersonalizedFeedErrorGeneral));

	public static string PersonalizedFeedOfferValidity => ResourceManager.GetString(nameof(PersonalizedFeedOfferValidity));

	public static string PersonalizedFeedSoftwareUpdateTitle => ResourceManager.GetString(nameof(PersonalizedFeedSoftwareUpdateTitle));

	public static string PHCTutorialStepOneText => ResourceManager.GetString(nameof(PHCTutorialStepOneText));

	public static string PHCTutorialStepThreeText => ResourceManager.GetString(nameof(PHCTutorialStepThreeText));

	public static string PHCTutorialStepTwoText => ResourceManager.GetString(nameof(PHCTutorialStepTwoText));

	public static string PlaceholderTokenName => ResourceManager.GetString(nameof(PlaceholderTokenName));

	public static string Play => ResourceManager.GetString(nameof(Play));

	public static string PlayerDrawerNoProducts => ResourceManager.GetString(nameof(PlayerDrawerNoProducts));

	public static string PlayerDrawerNoSelectedProduct => ResourceManager.GetString(nameof(PlayerDrawerNoSelectedProduct));

	public static string PlayerDrawerUnreacableDefaultSpeakerName => ResourceManager.GetString(nameof(PlayerDrawerUnreacableDefaultSpeakerName));

	public static string PlayerDrawerUnreachablePostfix => ResourceManager.GetString(nameof(PlayerDrawerUnreachablePostfix));

	public static string PlayerHistoryLabel => ResourceManager.GetString(nameof(PlayerHistoryLabel));

	public static string PlaylistDescriptionPageLength => ResourceManager.GetString(nameof(PlaylistDescriptionPageLength));

	public static string PlaylistDetailsViewNoAlbums => ResourceManager.GetString(nameof(PlaylistDetailsViewNoAlbums));

	public static string PlaylistDetailsViewNoTracks => ResourceManager.GetString(nameof(PlaylistDetailsViewNoTracks));

	public static string PlaylistMediaActionDeleteTitle => ResourceManager.GetString(nameof(PlaylistMediaActionDeleteTitle));

	public static string PlaylistMediaActionDeleteWarning => ResourceManager.GetString(nameof(PlaylistMediaActionDeleteWarning));

	public static string PlaylistNameText => ResourceManager.GetString(nameof(PlaylistNameText));

	public static string PlayNoise => ResourceManager.GetString(nameof(PlayNoise));

	public static string PlayQueueEmpty => ResourceManager.GetString(nameof(PlayQueueEmpty));

	public static string PlayQueueHeaderTitle => ResourceManager.GetString(nameof(PlayQueueHeaderTitle));

	public static string PlayQueueNoReorder => ResourceManager.GetString(nameof(PlayQueueNoReorder));

	public static string PlayQueueValidateClearingPlayQueue => ResourceManager.GetString(nameof(PlayQueueValidateClearingPlayQueue));

	public static string PlayQueueValidateClearingPlayQueueSubtitle => ResourceManager.GetString(nameof(PlayQueueValidateClearingPlayQueueSubtitle));

	public static string PleaseSWUpdateFeatureDescription => ResourceManager.GetString(nameof(PleaseSWUpdateFeatureDescription));

	public static string PortableAudioTutorialNextContent => ResourceManager.GetString(nameof(PortableAudioTutorialNextContent));

	public static string PortableAudioTutorialPlayPauseContent => ResourceManager.GetString(nameof(PortableAudioTutorialPlayPauseContent));

	public static string PortableAudioTutorialPreviousContent => ResourceManager.GetString(nameof(PortableAudioTutorialPreviousContent));

	public static string PortableAudioTutorialVolumeContent => ResourceManager.GetString(nameof(PortableAudioTutorialVolumeContent));

	public static string PortableMozartFavouritesTutorialBody => ResourceManager.GetString(nameof(PortableMozartFavouritesTutorialBody));

	public static string PortablsolleDexNotConnectedInstructions => ResourceManager.GetString(nameof(PortablsolleDexNotConnectedInstructions));

	public static string PowerLinkChannelDescription => ResourceManager.GetString(nameof(PowerLinkChannelDescription));

	public static string PowerLinkChannelTitle => ResourceManager.GetString(nameof(PowerLinkChannelTitle));

	public static string PowerLinkConnectDescription => ResourceManager.GetString(nameof(PowerLinkConnectDescription));

	public static string PowerLinkConnectTitle => ResourceManager.GetString(nameof(PowerLinkConnectTitle));

	public static string PowerLinkIdentifyMetaSubHeader => ResourceManager.GetString(nameof(PowerLinkIdentifyMetaSubHeader));

	public static string PowerLinkIdentifySubHeader => ResourceManager.GetString(nameof(PowerLinkIdentifySubHeader));

	public static string PowerLinkLeft => ResourceManager.GetString(nameof(PowerLinkLeft));

	public static string PowerLinkRight => ResourceManager.GetString(nameof(PowerLinkRight));

	public static string PowerLinkThirdPartyAdd => ResourceManager.GetString(nameof(PowerLinkThirdPartyAdd));

	public static string PowerLinkThirdPartyInfo => ResourceManager.GetString(nameof(PowerLinkThirdPartyInfo));

	public static string PowerOnCase => ResourceManager.GetString(nameof(PowerOnCase));

	public static string PowerSetupZaldelioLabelBody => ResourceManager.GetString(nameof(PowerSetupZaldelioLabelBody));

	public static string PowerSetupContourLabelBody => ResourceManager.GetString(nameof(PowerSetupContourLabelBody));

	public static string PowerSetupContourLabelHeader => ResourceManager.GetString(nameof(PowerSetupContourLabelHeader));

	public static string PowerSetupCoreLabelBody => ResourceManager.GetString(nameof(PowerSetupCoreLabelBody));

	public static string PowerSetupDE16LabelBody => ResourceManager.GetString(nameof(PowerSetupDE16LabelBody));

	public static string PowerSetupDE16LabelHeader => ResourceManager.GetString(nameof(PowerSetupDE16LabelHeader));

	public static string PowerSetupE6LabelBody => ResourceManager.GetString(nameof(PowerSetupE6LabelBody));

	public static string PowerSetupEssenceLabelBody => ResourceManager.GetString(nameof(PowerSetupEssenceLabelBody));

	public static string PowerSetupGenericLabelBody => ResourceManager.GetString(nameof(PowerSetupGenericLabelBody));

	public static string PowerSetupGenericLabelHeader => ResourceManager.GetString(nameof(PowerSetupGenericLabelHeader));

	public static string PowerSetupH100BluetoothPairing => ResourceManager.GetString(nameof(PowerSetupH100BluetoothPairing));

	public static string PowerSetupH4H5LabelBody => ResourceManager.GetString(nameof(PowerSetupH4H5LabelBody));

	public static string PowerSetupH8ILabelBody => ResourceManager.GetString(nameof(PowerSetupH8ILabelBody));

	public static string PowerSetupLabelBody => ResourceManager.GetString(nameof(PowerSetupLabelBody));

	public static string PowerSetupLabelBodyBack => ResourceManager.GetString(nameof(PowerSetupLabelBodyBack));

	public static string PowerSetupLabelBodyBold => ResourceManager.GetString(nameof(PowerSetupLabelBodyBold));

	public static string PowerSetupLabelBodyHalo => ResourceManager.GetString(nameof(PowerSetupLabelBodyHalo));

	public static string PowerSetupLabelBodyLevel => ResourceManager.GetString(nameof(PowerSetupLabelBodyLevel));

	public static string PowerSetupLabelHeader => ResourceManager.GetString(nameof(PowerSetupLabelHeader));

	public static string PowerSetupLabelWaitForLight => ResourceManager.GetString(nameof(PowerSetupLabelWaitForLight));

	public static string PowerSetupLabelWaitForLightWithNoTags => ResourceManager.GetString(nameof(PowerSetupLabelWaitForLightWithNoTags));

	public static string PowerSetupMakeSureTurnedOn => ResourceManager.GetString(nameof(PowerSetupMakeSureTurnedOn));

	public static string PowerSetupMomentBodyLabel => ResourceManager.GetString(nameof(PowerSetupMomentBodyLabel));

	public static string PowerSetupPAButtonRightBody => ResourceManager.GetString(nameof(PowerSetupPAButtonRightBody));

	public static string PowerSetupPAE8LabelBody => ResourceManager.GetString(nameof(PowerSetupPAE8LabelBody));
}
